/*
 * Pairs a DecisionFsm with a state for a true result and one for a false result.
 */
using UnityEngine;

public class TransitionFsm : MonoBehaviour
{
	public DecisionFsm decision;

	public StateFsm trueState;

	public StateFsm falseState;
}
