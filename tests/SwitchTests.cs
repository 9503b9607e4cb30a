using UnityEngine;
using Xunit;

public class SwitchTests
{
	class CountingListener : SwitchListener
	{
		public int triggered;
		public override void Trigger() { triggered++; }
	}

	static float Outline(Switch s) {
		return s.GetComponent<Renderer>().material.GetFloat("_Outline");
	}

	[Fact]
	public void PlayerTogglesSwitchWithSound() {
		Switch s = Scene.Switch();
		PlayerMovement player = Scene.Player(1, new Vector3(0f, 0f, 0f));
		AudioSource sound = s.GetComponent<AudioSource>();
		Scene.Play(0.1f);
		s.Interact(player.gameObject);
		Assert.True(s.isActive());
		Assert.True(sound.isPlaying);
		sound.Stop();
		s.Interact(player.gameObject);
		Assert.False(s.isActive());
		Assert.True(sound.isPlaying);
	}

	[Fact]
	public void PlayersWhoMayNotUseChangeNothing() {
		Switch s = Scene.Switch();
		s.usableBy = 2;
		Scene.Play(0.1f);
		s.Interact(Scene.Player(1, new Vector3(0f, 0f, 0f)).gameObject);
		s.Interact(Scene.Player(2, new Vector3(0f, 0f, 0f), false).gameObject);
		Assert.False(s.isActive());
		Assert.False(s.GetComponent<AudioSource>().isPlaying);
		s.Interact(Scene.Player(2, new Vector3(0f, 0f, 0f)).gameObject);
		Assert.True(s.isActive());
	}

	[Fact]
	public void HighlightOutlinesOnlyForPlayersWhoMayUseIt() {
		Switch s = Scene.Switch();
		s.usableBy = 1;
		s.itemId = 1;
		Scene.Play(0.1f);
		s.Highlight(1, true, null);
		Assert.Equal(1f, Outline(s));
		s.Highlight(2, true, null);
		Assert.Equal(0f, Outline(s));
		s.gameObject.SendMessage("OnTriggerEnter", Scene.Item(1).GetComponent<Collider>());
		s.Highlight(1, true, null);
		Assert.Equal(0f, Outline(s));
	}

	[Fact]
	public void CarriedItemLocksSwitchOnThroughCommand() {
		Switch s = Scene.Switch();
		s.itemId = 3;
		s.isServer = false;
		s.transform.position = new Vector3(5f, 0f, 0f);
		PlayerMovement player = Scene.Player(1, new Vector3(0f, 0f, 0f));
		Grabbable item = Scene.Item(3);
		Scene.Play(0.1f);
		item.Interact(player.gameObject);
		player.transform.position = new Vector3(5f, 0f, 1f);
		Scene.Play(0.1f);
		Scene.Near(new Vector3(5f, 1f, 1f), item.transform.position);
		s.gameObject.SendMessage("OnTriggerEnter", item.GetComponent<Collider>());
		player.transform.position = new Vector3(0f, 0f, 0f);
		Scene.Play(0.1f);
		Scene.Near(new Vector3(5f, 2f, 0f), item.transform.position);
		Assert.True(s.isActive());
		s.Interact(player.gameObject);
		Assert.True(s.isActive());
	}

	[Theory]
	[InlineData(3, 4, true)]
	[InlineData(-1, -1, true)]
	[InlineData(3, 3, false)]
	public void ItemsThatMayNotTriggerDoNothing(int switchItem, int itemId, bool objectsCanTrigger) {
		Switch s = Scene.Switch();
		s.itemId = switchItem;
		s.objectsCanTrigger = objectsCanTrigger;
		Grabbable item = Scene.Item(itemId);
		Scene.Play(0.1f);
		s.gameObject.SendMessage("OnTriggerEnter", item.GetComponent<Collider>());
		Assert.False(s.isActive());
		Scene.Near(new Vector3(0f, 0f, 0f), item.transform.position);
	}

	[Fact]
	public void SwitchShowsActiveMaterialWhileOn() {
		Switch s = Scene.Switch();
		Renderer rend = s.GetComponent<Renderer>();
		Material start = rend.material;
		Scene.Play(0.1f);
		s.SetActive(true);
		Scene.Play(0.1f);
		Assert.Same(s.activeMaterial, rend.material);
		s.SetActive(false);
		Scene.Play(0.1f);
		Assert.Same(start, rend.material);
	}

	[Fact]
	public void ListenerFollowsSwitchesAndTriggersOnRisingEdge() {
		Switch a = Scene.Switch();
		Switch b = Scene.Switch();
		CountingListener listener = new GameObject("listener").AddComponent<CountingListener>();
		listener.switches = new Switch[] { a, null, b };
		CountingListener empty = new GameObject("empty").AddComponent<CountingListener>();
		empty.switches = new Switch[0];
		empty.activated = true;
		Scene.Play(0.1f);
		a.SetActive(true);
		Scene.Play(0.1f);
		Assert.False(listener.activated);
		b.SetActive(true);
		Scene.Play(0.1f);
		Assert.True(listener.activated);
		a.SetActive(false);
		Scene.Play(0.1f);
		Assert.False(listener.activated);
		Assert.Equal(1, listener.triggered);
		Assert.True(empty.activated);
	}

	[Fact]
	public void TargetSwapsModelsBothWays() {
		Switch a = Scene.Switch();
		Switch b = Scene.Switch();
		SwitchTarget target = new GameObject("target").AddComponent<SwitchTarget>();
		target.switches = new Switch[] { a, b };
		target.model1 = new GameObject("model 1");
		target.model2 = new GameObject("model 2");
		Scene.Play(0.1f);
		Assert.True(target.model1.activeSelf);
		Assert.False(target.model2.activeSelf);
		a.SetActive(true);
		b.SetActive(true);
		Scene.Play(0.1f);
		Assert.False(target.model1.activeSelf);
		Assert.True(target.model2.activeSelf);
		b.SetActive(false);
		Scene.Play(0.1f);
		Assert.True(target.model1.activeSelf);
		Assert.False(target.model2.activeSelf);
	}
}
