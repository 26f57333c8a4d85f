/*
 * Base component for FSM actions; each subclass implements Act, which receives a
 * StateControllerFsm.
 */
using UnityEngine;

public abstract class ActionFsm : MonoBehaviour
{
	public abstract void Act(StateControllerFsm controller);
}
