/*
 * Base FSM state holding its actions and transitions, with start, end, update and init methods
 * that each subclass implements.
 */
using UnityEngine;

public abstract class StateFsm : MonoBehaviour
{
	public ActionFsm[] actions;

	public TransitionFsm[] transitions;

	public bool isInit;

	public bool isStartState;

	public abstract void Init(StateControllerFsm stateController);

	public abstract void StartState();

	public abstract void EndState();

	public abstract void UpdateState();
}
