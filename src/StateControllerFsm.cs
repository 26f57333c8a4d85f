/*
 * Base FSM controller holding currentState; each subclass implements Init and UpdateState.
 */
using UnityEngine;

public abstract class StateControllerFsm : MonoBehaviour
{
	public StateFsm currentState;

	public StateFsm remainState;

	public bool isInit;

	public abstract void Init();

	public abstract void UpdateState();

	public virtual void TransitionToState(StateFsm nextState)
	{
		// remainState means stay; otherwise the old state ends before the swap and the new one
		// starts after it, so currentState must already be set.
		if (nextState != remainState)
		{
			currentState.EndState();
			currentState = nextState;
			currentState.StartState();
		}
	}
}
