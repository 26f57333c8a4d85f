/*
 * Each time the object is enabled, it schedules its own deactivation after timeDelay.
 */
using UnityEngine;

public class AutoDisableGO : MonoBehaviour
{
	public float timeDelay;

	public void OnEnable()
	{
		CoroutineUtil.After(this, timeDelay, delegate
		{
			base.gameObject.SetActive(false);
		});
	}
}
