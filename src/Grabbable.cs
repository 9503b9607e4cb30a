using UnityEngine;


/* An item that a player carries, e.g. onto a switch that its id activates. */
public class Grabbable : Interactable
{
	public int itemId = -1;

	private Transform holder;

	public int getItemId() {
		return itemId;
	}

	/* Inherited from Interactable: the player picks the item up. */
	public override void Interact(GameObject interactor) {
		PlayerMovement p = interactor.GetComponent<PlayerMovement>();
		if (p != null && canUse(p.playerNumber)) {
			holder = interactor.transform;
		}
	}

	public void ungrab() {
		holder = null;
	}

	// While held, the item is carried 1 unit above its holder.
	void Update() {
		if (holder != null) {
			transform.position = holder.position + new Vector3(0f, 1f, 0f);
		}
	}

}
