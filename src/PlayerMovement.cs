using Mirror;
using UnityEngine;


/* The player: its number decides which switches it may use and which hazards hurt it. */
public class PlayerMovement : NetworkBehaviour
{
	public int playerNumber;

	private Vector3 startPosition;

	void Start() {
		startPosition = transform.position;
	}

	// Puts the player back where it started.
	public void Respawn() {
		transform.position = startPosition;
	}

}
