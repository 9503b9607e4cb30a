using Mirror;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

// The stand-in's scene is one static scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/* Builds the objects of a scene as the host does, and plays it. */
static class Scene
{
	public static void Play(float seconds) {
		for (int i = 0; i < System.Math.Round(seconds * 10); i++) {
			Engine.Step(0.1f);
		}
	}

	public static PlayerMovement Player(int number, Vector3 position, bool local = true) {
		GameObject o = new GameObject("player " + number);
		o.tag = "Player";
		o.transform.position = position;
		PlayerMovement p = o.AddComponent<PlayerMovement>();
		p.playerNumber = number;
		p.isLocalPlayer = local;
		return p;
	}

	public static Switch Switch() {
		GameObject o = new GameObject("switch");
		o.AddComponent<Renderer>().material = new Material("start");
		o.AddComponent<AudioSource>();
		Switch s = o.AddComponent<Switch>();
		s.activeMaterial = new Material("active");
		return s;
	}

	public static Grabbable Item(int id) {
		GameObject o = new GameObject("item " + id);
		o.AddComponent<Collider>();
		Grabbable g = o.AddComponent<Grabbable>();
		g.itemId = id;
		return g;
	}

	public static Zombie Zombie(params Vector3[] points) {
		GameObject o = new GameObject("zombie");
		o.AddComponent<Animator>();
		o.AddComponent<NetworkAnimator>();
		o.AddComponent<NavMeshAgent>();
		o.AddComponent<AudioSource>();
		Zombie z = o.AddComponent<Zombie>();
		z.patrolPointArray = new PatrolPoint[points.Length];
		for (int i = 0; i < points.Length; i++) {
			GameObject p = new GameObject("point " + i);
			p.transform.position = points[i];
			z.patrolPointArray[i] = p.AddComponent<PatrolPoint>();
		}
		return z;
	}

	public static void Near(Vector3 expected, Vector3 actual) {
		Assert.True((expected - actual).magnitude < 0.15f, "expected " + expected + ", was " + actual);
	}
}
