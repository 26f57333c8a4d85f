/*
 * Coroutine helpers: a wait measured in unscaled real time, and After, which runs an action once a
 * delay from Yielders has passed.
 */
using System;
using System.Collections;
using UnityEngine;

public static class CoroutineUtil
{
	public static IEnumerator WaitForRealSeconds(float time)
	{
		// realtimeSinceStartup ignores Time.timeScale, so this wait still ends while the time
		// scale is zero.
		float start = Time.realtimeSinceStartup;
		while (Time.realtimeSinceStartup < start + time)
		{
			yield return null;
		}
	}

	public static void After(MonoBehaviour mono, float aDelay, Action aAction)
	{
		// The coroutine belongs to mono, so if mono's GameObject is deactivated or destroyed
		// before the delay ends, aAction never runs.
		mono.StartCoroutine(_RunAfter(aDelay, aAction));
	}

	private static IEnumerator _RunAfter(float aDelay, Action aAction)
	{
		yield return Yielders.Get(aDelay);
		if (aAction != null)
		{
			aAction();
		}
	}
}
