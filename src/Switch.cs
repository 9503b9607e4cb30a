using Mirror;
using UnityEngine;


/* A Switch may be used to toggle the active state.
 * Other scripts can read this state, the switch itself acts like a sensor. 
 */
public class Switch : Interactable
{
	[SyncVar] public bool active = false;
	public int itemId = -1;
	public Material highlightedMaterial;
	public Material activeMaterial;
	private Material startMaterial;
	private bool grabbableActivated = false;

	private Renderer rend;

	/* Store the material assigned to this object in the editor, for retrieval while the switch is not active. */
	public new void Start() {
		base.Start();
		rend = GetComponent<Renderer>();
		// Reading rend.material gives this renderer its own material instance, so startMaterial is
		// restored later without touching other objects sharing it.
		startMaterial = rend.material;
	}


	// Public method to change the state of the switch
	public void SetActive(bool isActive) {
		if (active != isActive) {
			active = isActive;
			playDefaultSound();
		}
	}



	/* Inherited from Interactable */
	/// <summary>
	/// On client, ask server to activate the switch. 
	/// On server, change the state of the switch.
	/// </summary>
	/// <param name="interactor">The player who is interacting with this switch  </param>
	public override void Interact(GameObject interactor) {
		if (grabbableActivated) {
			return;
		}
		PlayerMovement p = interactor.GetComponent<PlayerMovement>();
		if (p != null) {
			if (!p.isLocalPlayer) {
				return;
			}
			int playerNumber = p.playerNumber;
			if (canUse(playerNumber)) {
				// Interact returns early once an item has activated the switch, so
				// grabbableActivated is always false here and a player can only toggle the state.
				if (isServer) {
					SetActive(!active || grabbableActivated);
				} else {
					CmdSetActive(!active || grabbableActivated);
				}
			}
		}
	}

	// Needs no authority: the client's player does not own the switch.
	[Command(requiresAuthority = false)]
	public void CmdSetActive(bool isActive) {
		SetActive(isActive);
	}
			

	void OnTriggerEnter(Collider col) {
		if (active) {
			return;
		}
		// An active switch ignores items, so dropping a second matching item has no effect.
		Grabbable item = col.gameObject.GetComponent<Grabbable>();
		if (item != null && canUseGrabbable(item)) {
			// The server calls the Rpc directly; a client goes through the command, which needs no
			// authority because any player can carry the item here.
			if(isServer) {
				RpcTrigger(col.gameObject);
			} else {
				CmdTrigger(col.gameObject);
			}
		}
	}

	[Command(requiresAuthority = false)]
	public void CmdTrigger(GameObject gameObj) {
		RpcTrigger(gameObj);
	}

	[ClientRpc]
	public void RpcTrigger(GameObject gameObj) {
		Grabbable item = gameObj.GetComponent<Grabbable>();
		item.ungrab();
		// The item is placed 2 units above the switch, so it no longer overlaps the trigger after
		// being released.
		item.transform.position = transform.position;
		item.transform.position += new Vector3(0f, 2f, 0f);
		SetActive(true);
		// Once an item has activated the switch, players can no longer toggle it or see the
		// outline.
		grabbableActivated = true;
	}

	private bool canUseGrabbable(Grabbable item) {
		if (item == null || !objectsCanTrigger) {
			return false;
		}
		// The default itemId of -1 means no item can activate this switch.
		if (itemId > -1 && itemId == item.getItemId()) {
			return true;
		}
		return false;
	}

	public void SetMaterial() {
		Material m;
		if (active && activeMaterial != null) {
			m = activeMaterial;
        }else {
			m = startMaterial;
        }
		rend.material = m;
	}

	/* Called when the player's camera ray hits this switch. 
	 * Player number is send as a parameter. 
	 * The outline is shown if the player is allowed to use it. 
	 */
	public override void Highlight(int playerNumber, bool isOn, GameObject player) {
		highlighted = isOn && canUse(playerNumber) && !grabbableActivated;
		setShaderOutline(highlighted);
	}

	public bool isActive() {
		return active;
	}

	public new void FixedUpdate() {
		base.FixedUpdate();
		// The material is refreshed every physics step so it follows the synced active value on
		// every client.
		SetMaterial();
	}

}
