using Mirror;
using System;
using UnityEngine;
using UnityEngine.AI;


/* The start: builds one scene in code and plays it with Engine.Step, doing the host's part as the
 * engine would, and prints what the game's code did, read back from the objects. It stops with an
 * error when something did not happen, so a broken job stops CI.
 */
public static class Program
{
	static GameObject Thing(string name, Vector3 position) {
		GameObject o = new GameObject(name);
		o.transform.position = position;
		return o;
	}

	static Switch MakeSwitch(string name, Vector3 position) {
		GameObject o = Thing(name, position);
		o.AddComponent<Renderer>().material = new Material(name + " material");
		o.AddComponent<AudioSource>();
		Switch s = o.AddComponent<Switch>();
		s.activeMaterial = new Material("lit");
		return s;
	}

	static void Say(bool happened, string line) {
		if (!happened) {
			throw new Exception("did not happen: " + line);
		}
		Console.WriteLine(line);
	}

	static bool PlayUntil(Func<bool> done, float seconds) {
		for (float t = 0f; t < seconds; t += 0.1f) {
			Engine.Step(0.1f);
			if (done()) {
				return true;
			}
		}
		return false;
	}

	public static void Main() {
		GameObject player = Thing("player 1", new Vector3(0f, 0f, 0f));
		player.tag = "Player";
		PlayerMovement movement = player.AddComponent<PlayerMovement>();
		movement.playerNumber = 1;
		movement.isLocalPlayer = true;

		Switch first = MakeSwitch("switch A", new Vector3(2f, 0f, 0f));
		first.usableBy = 1;
		Switch second = MakeSwitch("switch B", new Vector3(6f, 0f, 0f));
		second.itemId = 1;
		GameObject item = Thing("item 1", new Vector3(0f, 0f, 2f));
		item.AddComponent<Collider>();
		item.AddComponent<Grabbable>().itemId = 1;

		SwitchTarget target = Thing("door", new Vector3(4f, 0f, 4f)).AddComponent<SwitchTarget>();
		target.switches = new Switch[] { first, second };
		target.model1 = Thing("closed door", target.transform.position);
		target.model2 = Thing("open door", target.transform.position);

		GameObject zombieObject = Thing("zombie", new Vector3(0f, 0f, -10f));
		Animator animator = zombieObject.AddComponent<Animator>();
		zombieObject.AddComponent<NetworkAnimator>();
		zombieObject.AddComponent<NavMeshAgent>();
		AudioSource growl = zombieObject.AddComponent<AudioSource>();
		Zombie zombie = zombieObject.AddComponent<Zombie>();
		zombie.maxPatrolTime = 16;
		zombie.patrolPointArray = new PatrolPoint[3];
		for (int i = 0; i < 3; i++) {
			zombie.patrolPointArray[i] = Thing("point " + i, new Vector3(2f * i, 1f, -10f - (i % 2) * 2f)).AddComponent<PatrolPoint>();
		}
		Engine.Step(0.1f);

		// The player's camera ray makes the Highlight call, and the player's key the Interact calls.
		first.Highlight(1, true, player);
		Say(first.GetComponent<Renderer>().material.GetFloat("_Outline") == 1f, "switch A shows its outline to player 1");
		first.Interact(player);
		Engine.Step(0.1f);
		Say(first.isActive() && first.GetComponent<Renderer>().material == first.activeMaterial, "player 1 turns switch A on");
		item.GetComponent<Grabbable>().Interact(player);
		player.transform.position = second.transform.position;
		Engine.Step(0.1f);
		Say(item.transform.position.y == 1f, "player 1 carries item 1 to switch B, at " + item.transform.position);
		// The engine's physics reports the item reaching the switch's trigger.
		second.gameObject.SendMessage("OnTriggerEnter", item.GetComponent<Collider>());
		Say(second.isActive() && item.transform.position.y == 2f, "item 1 turns switch B on and rests above it, at " + item.transform.position);
		Engine.Step(0.1f);
		Say(!target.model1.activeSelf && target.model2.activeSelf, "the door swaps its closed model for its open one");

		int reached = zombie.currPatrolTarget;
		Say(PlayUntil(() => {
			if (zombie.currPatrolTarget != reached) {
				reached = zombie.currPatrolTarget;
				Console.WriteLine("the zombie turns at " + zombieObject.transform.position + " towards point " + reached);
			}
			return !animator.GetBool("Walking");
		}, 30f), "the zombie gets bored of patrolling and idles at " + zombieObject.transform.position);

		// The zombie's sight makes the setChaseTarget call.
		zombie.setChaseTarget(player);
		Say(growl.isPlaying, "the zombie spots player 1 and growls");
		Say(PlayUntil(() => (zombieObject.transform.position - player.transform.position).magnitude < 1f, 30f),
			"the zombie runs to player 1, at " + zombieObject.transform.position);
		// The engine's physics reports the zombie touching the player.
		zombieObject.SendMessage("OnCollisionEnter", new Collision(player));
		Say(PlayUntil(() => player.transform.position.x == 0f, 1f), "the zombie punches player 1, who is back at the start, at " + player.transform.position);
		PlayUntil(() => false, 1.5f);
		Vector3 standing = zombieObject.transform.position;
		PlayUntil(() => false, 4f);
		Say((zombieObject.transform.position - standing).magnitude == 0f, "the zombie stands still and looks around");
		Say(PlayUntil(() => (zombieObject.transform.position - standing).magnitude > 0f, 5f), "the zombie patrols again, at " + zombieObject.transform.position);
	}
}
