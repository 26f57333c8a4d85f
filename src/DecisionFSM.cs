/*
 * Base component for FSM decisions; each subclass returns a bool from Decide, given a
 * StateControllerFsm.
 */
using UnityEngine;

public abstract class DecisionFsm : MonoBehaviour
{
	public abstract bool Decide(StateControllerFsm controller);
}
