using UnityEngine;


/* Something a player can interact with. Its outline shows while a player who may use it looks at it. */
public abstract class Interactable : ManagedBehaviour
{
	public bool objectsCanTrigger = true;
	// The one player number that may use this; -1 lets every player.
	public int usableBy = -1;
	public bool highlighted = false;

	private Renderer outlineRenderer;

	public void Start() {
		outlineRenderer = GetComponent<Renderer>();
	}

	public void FixedUpdate() {
	}

	public bool canUse(int playerNumber) {
		return usableBy == -1 || usableBy == playerNumber;
	}

	public void setShaderOutline(bool isOn) {
		outlineRenderer.material.SetFloat("_Outline", isOn ? 1f : 0f);
	}

	public abstract void Interact(GameObject interactor);

	public virtual void Highlight(int playerNumber, bool isOn, GameObject player) {
		highlighted = isOn && canUse(playerNumber);
		setShaderOutline(highlighted);
	}

}
