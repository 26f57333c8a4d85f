/*
 * Schedules a recurring regeneration tick that persists across app restarts. The next due time is
 * saved in PlayerPrefs under a caller-given key as DateTime binary text. A coroutine waits for
 * that time and reports through delegateOnDone how many ticks are due. InitCounter must run first
 * to load or create that time and start the coroutine. Resuming from pause and both ResetTimeSpan
 * overloads restart the coroutine so it re-measures against the current clock.
 */
using UnityEngine;
using System;
using System.Collections;

public class CounterRegen : MonoBehaviour
{
	private string stringNextKey = "cdfgvdfd";

	public DateTime nextTime;

	private TimeSpan defaultSpan = new TimeSpan(0, 0, 1);

	public DelegateOnDoneCount delegateOnDone;
	public DelegateShowTime delegateShowTime;

	Coroutine coRegen;

	public void InitCounter(string key, TimeSpan theTimeSpan, DelegateOnDoneCount onDone)
	{
		this.stringNextKey = key;
		this.defaultSpan = theTimeSpan;
		if (onDone != null)
		{
			this.delegateOnDone = onDone;
		}

		if (!PlayerPrefs.HasKey(this.stringNextKey))
		{
			// first time, always regen
			CreateNewTime(new TimeSpan(0, 0, 0));
		}
		else
		{
			// long.Parse throws if the stored text under this key is not a number.
			this.nextTime = DateTime.FromBinary(
				long.Parse(
					PlayerPrefs.GetString(this.stringNextKey)
				)
			);
		}

		this.coRegen = StartCoroutine(IRegen());
	}

	void OnApplicationPause(bool pause)
	{
		if (pause) return;
		if (this.coRegen != null)
		{
			StopCoroutine(this.coRegen);
			this.coRegen = StartCoroutine(IRegen());
		}
	}

	public void ChangeDefaultSpan(TimeSpan newTimeSpan)
	{
		this.defaultSpan = newTimeSpan;
	}

	public void ResetTimeSpan(TimeSpan countedSpan)
	{
		CreateNewTime(countedSpan);

		if (this.coRegen != null)
		{
			StopCoroutine(this.coRegen);
			this.coRegen = StartCoroutine(IRegen());
		}
	}

	public void ResetTimeSpan()
	{
		CreateNewTime(new TimeSpan(0, 0, 0));

		if (this.coRegen != null)
		{
			StopCoroutine(this.coRegen);
			this.coRegen = StartCoroutine(IRegen());
		}
	}

	public TimeSpan DeltaTimeSpan()
	{
		return this.nextTime - DateTime.Now;
	}

	IEnumerator IRegen()
	{
		yield return null;

		while ( true )
		{
			var amountPlus = 0;

			TimeSpan deltaTime = DeltaTimeSpan();
			if (deltaTime.TotalSeconds < 0)
			{
				float abs = Mathf.Abs((int) deltaTime.TotalSeconds);
				// Catch-up after time away: with a 60 s span and nextTime 150 s past, abs is 150,
				// amountPlus is 1 + 150/60 = 3, and the next tick is set 60 − 30 = 30 s ahead. The
				// span must be at least one whole second, because its truncated seconds are the
				// divisor.
				amountPlus = 1 + (int)(abs / (int)this.defaultSpan.TotalSeconds);
				CreateNewTime(TimeSpan.FromSeconds(abs % this.defaultSpan.TotalSeconds));

				if (delegateOnDone != null)
				{
					delegateOnDone(amountPlus, false);
				}
			}
			else
			{
				amountPlus = 1;
				// Waits the whole seconds left, truncated, then reports one tick with doneInGame
				// true and schedules a full span.
				yield return Yielders.Get((int) deltaTime.TotalSeconds);

				if (delegateOnDone != null)
				{
					delegateOnDone(amountPlus, true);
				}

				CreateNewTime(new TimeSpan(0, 0, 0));
			}
		}


	}

	void CreateNewTime(TimeSpan countingSpan)
	{
		// countingSpan is time already used up: with a 60 s span and 20 s counted, the next tick
		// is due in 40 s.
		this.nextTime = DateTime.Now + (this.defaultSpan - countingSpan);
		PlayerPrefs.SetString(this.stringNextKey, this.nextTime.ToBinary().ToString());
	}

	public static CounterRegen CreateACounter(string key, TimeSpan theTimeSpan, DelegateOnDoneCount onDone, Transform parent = null)
	{
		CounterRegen counter = DataController.instance.GetCounter();
		counter.InitCounter(key, theTimeSpan, onDone);

		if (parent != null)
		{
			counter.transform.SetParent(parent, false);
		}

		return counter;
	}

	public delegate void DelegateOnDoneCount(int amountRegen, bool doneInGame);
	public delegate void DelegateShowTime(TimeSpan timeGiving);
}
