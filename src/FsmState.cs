/* The states of the zombie's finite state machine. */
public enum FsmState
{
	Idle,
	Patroling,
	Chasing
}
