using Mirror;
using UnityEngine;


/* Example class: A switch target swaps its models once the switches are activated. 
 */
public class SwitchTarget : SwitchListener
{
	public GameObject model1;
	public GameObject model2;

	// Start is called before the first frame update
	void Start()
    {

		base.Start();
		ChangeModel();
	}

	public void ChangeModel() {
		if (model1 != null) {
			model1.SetActive(!activated);
		}
		if (model2 != null) {
			model2.SetActive(activated);
		}
	}

	/* Called when the activation state of the linked switches changes. */
	public override void Trigger() {
		ChangeModel();
	}

	public override void Update() {
		Listen();
		if (activated != activatedLocally) {
			// Unlike the base class, Trigger runs on both edges so the models swap back when a
			// switch turns off.
			Trigger();
			activatedLocally = activated;
		}
	}
}
