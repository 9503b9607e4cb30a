using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class ZombieTests
{
	static readonly Vector3 origin = new Vector3(0f, 0f, 0f);

	[Fact]
	public void ZombiePatrolsPointsInALoopAtItsOwnHeight() {
		Zombie z = Scene.Zombie(new Vector3(0f, 3f, 2f), new Vector3(2f, 0f, 0f));
		z.maxPatrolTime = 100;
		List<Vector3> turns = new List<Vector3>();
		List<int> targets = new List<int>();
		for (int i = 0; i < 100; i++) {
			Engine.Step(0.1f);
			if (targets.Count == 0 || z.currPatrolTarget != targets[targets.Count - 1]) {
				targets.Add(z.currPatrolTarget);
				turns.Add(z.transform.position);
			}
		}
		Assert.Equal(new int[] { 1, 0, 1 }, targets);
		Scene.Near(origin, turns[0]);
		Scene.Near(new Vector3(2f, 0f, 0f), turns[1]);
		Scene.Near(new Vector3(0f, 0f, 2f), turns[2]);
		Scene.Near(new Vector3(0f, 0f, 2f), z.transform.position);
	}

	[Fact]
	public void BoredZombieIdlesThenPatrolsAgain() {
		Zombie z = Scene.Zombie(new Vector3(10f, 0f, 0f));
		z.maxPatrolTime = 3;
		Animator animator = z.GetComponent<Animator>();
		Scene.Play(3.5f);
		Assert.False(animator.GetBool("Walking"));
		Vector3 idle = z.transform.position;
		Scene.Play(1.5f);
		Scene.Near(idle, z.transform.position);
		Scene.Play(1f);
		Assert.True(animator.GetBool("Walking"));
		Assert.True(z.transform.position.x > idle.x);
	}

	[Fact]
	public void ZombieChasesAndGivesUpBeyondMaxChaseDist() {
		Zombie z = Scene.Zombie(new Vector3(0f, 0f, -5f));
		PlayerMovement player = Scene.Player(1, new Vector3(6f, 0f, 0f));
		NavMeshAgent agent = z.GetComponent<NavMeshAgent>();
		AudioSource sound = z.GetComponent<AudioSource>();
		Scene.Play(0.1f);
		z.setChaseTarget(player.gameObject);
		Assert.True(sound.isPlaying);
		Scene.Play(1.5f);
		Scene.Near(origin, z.transform.position);
		Scene.Play(2f);
		Assert.Equal(z.runspeed, agent.speed);
		Assert.True(sound.time > 1f);
		Assert.True(z.transform.position.x > 1f);
		player.transform.position = new Vector3(40f, 0f, 0f);
		Scene.Play(0.1f);
		Assert.False(sound.isPlaying);
		Vector3 gaveUp = z.transform.position;
		Scene.Play(4.5f);
		Assert.True(agent.isStopped);
		Scene.Near(gaveUp, z.transform.position);
		Scene.Play(1f);
		Assert.Equal(z.walkspeed, agent.speed);
		Assert.True(z.transform.position.z < gaveUp.z);
	}

	[Fact]
	public void PunchRespawnsPlayerAndZombieLooksAroundStandingStill() {
		Zombie z = Scene.Zombie(new Vector3(0f, 0f, -5f));
		PlayerMovement player = Scene.Player(1, new Vector3(5f, 0f, 5f));
		NavMeshAgent agent = z.GetComponent<NavMeshAgent>();
		Scene.Play(0.1f);
		player.transform.position = new Vector3(3f, 0f, 0f);
		z.setChaseTarget(player.gameObject);
		Scene.Play(4f);
		z.gameObject.SendMessage("OnCollisionEnter", new Collision(player.gameObject));
		Scene.Play(0.3f);
		Scene.Near(new Vector3(5f, 0f, 5f), player.transform.position);
		Scene.Play(1f);
		Vector3 punched = z.transform.position;
		Scene.Play(4.5f);
		Assert.True(agent.isStopped);
		Scene.Near(punched, z.transform.position);
		Scene.Play(3f);
		Assert.True(z.transform.position.z < punched.z);
	}

	[Fact]
	public void PunchLeavesAlonePlayersItMayNotHurt() {
		Zombie z = Scene.Zombie();
		z.hurts = 2;
		PlayerMovement hurtless = Scene.Player(1, new Vector3(5f, 0f, 5f));
		PlayerMovement remote = Scene.Player(2, new Vector3(5f, 0f, 5f), false);
		Scene.Play(0.1f);
		hurtless.transform.position = remote.transform.position = origin;
		z.gameObject.SendMessage("OnCollisionEnter", new Collision(hurtless.gameObject));
		z.gameObject.SendMessage("OnCollisionEnter", new Collision(remote.gameObject));
		Scene.Play(1.5f);
		Scene.Near(origin, hurtless.transform.position);
		Scene.Near(origin, remote.transform.position);
	}

	[Fact]
	public void ZombieWithoutPatrolPointsStaysPut() {
		Zombie z = Scene.Zombie();
		z.transform.position = new Vector3(1f, 0f, 1f);
		Scene.Play(3f);
		Scene.Near(new Vector3(1f, 0f, 1f), z.transform.position);
	}
}
