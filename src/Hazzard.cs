/* Something that can hurt a player. */
public class Hazzard : ManagedBehaviour
{
	// The one player number that this hurts; -1 hurts every player.
	public int hurts = -1;

	public void Start() {
	}

	public void Update() {
	}

	public bool canHurt(int playerNumber) {
		return hurts == -1 || hurts == playerNumber;
	}

}
