/*
 * Holds a float range for sampling a random value.
 */
using System;
using UnityEngine;
[Serializable]
public class RandomValue
{
	public float min;
	public float max;
	public float GetValue()
	{
		// The float overload of Random.Range can return both min and max.
		return UnityEngine.Random.Range(this.min, this.max);
	}
}
