using Mirror;
using UnityEngine;


/* Base class of the game's networked scripts. */
public class ManagedBehaviour : NetworkBehaviour
{

	// Plays the object's AudioSource, if it has one.
	public void playDefaultSound() {
		AudioSource source = GetComponent<AudioSource>();
		if (source != null) {
			source.Play();
		}
	}

}
