using Mirror;
using UnityEngine;


/* Parent script for classes that take action based on a number of switches being activated.
 */
public class SwitchListener : ManagedBehaviour
{

	[SyncVar] public bool activated = false;
	public bool activatedLocally = false;
	public Switch[] switches;

	// Start is called before the first frame update
	protected void Start()
	{
		activated = allActive();
	}

	public bool allActive() {
		if (switches == null) {
			return false;
		}
		// With no switches the current value is kept, so a listener configured without switches
		// keeps whatever activated was set to.
		if (switches.Length == 0) {
			return activated;
		}
		foreach (Switch s in switches) {
			// Empty slots in the array are skipped rather than counted as inactive.
			if (s != null && !s.isActive()) {
				return false;
			}
		}
		return true;
	}

	public virtual void Update() {
		Listen();
		// Trigger runs only on the rising edge; activatedLocally records the last state this
		// instance has already acted on.
		if (activated != activatedLocally) {
			if (activated) {
				Trigger();
			}
			activatedLocally = activated;
		}
	}

	public void Listen() {
		bool active = allActive();
		if (activated != active) {
			activated = active;
		}
	}

	public virtual void Trigger() {

	}

}
