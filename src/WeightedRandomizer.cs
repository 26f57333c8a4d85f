/*
 * Picks a dictionary key with probability proportional to its integer weight; From builds a
 * randomizer with the key type inferred.
 */
using System;
using System.Collections.Generic;

public static class WeightedRandomizer
{
	public static WeightedRandomizer<R> From<R>(Dictionary<R, int> spawnRate)
	{
		return new WeightedRandomizer<R>(spawnRate);
	}
}
public class WeightedRandomizer<T>
{
	private static Random _random = new Random();

	private Dictionary<T, int> _weights;

	public WeightedRandomizer(Dictionary<T, int> weights)
	{
		// The dictionary is kept by reference, so later changes the caller makes to it affect
		// later draws.
		_weights = weights;
	}

	public T TakeOne()
	{
		List<KeyValuePair<T, int>> list = Sort(_weights);
		int totalWeight = 0;
		foreach (KeyValuePair<T, int> weight in _weights)
		{
			totalWeight += weight.Value;
		}
		int roll = _random.Next(0, totalWeight);
		// If no entry matches, as when all weights are zero, the heaviest key is returned.
		T key = list[list.Count - 1].Key;
		// Example: weights A 1 and B 3 sort to A, B with a total of 4; roll 0 picks A, while roll
		// 2 becomes 1 after A and picks B, so A wins one time in four.
		foreach (KeyValuePair<T, int> item in list)
		{
			if (roll < item.Value)
			{
				key = item.Key;
				break;
			}
			roll -= item.Value;
		}
		return key;
	}

	private List<KeyValuePair<T, int>> Sort(Dictionary<T, int> weights)
	{
		List<KeyValuePair<T, int>> list = new List<KeyValuePair<T, int>>(weights);
		list.Sort((KeyValuePair<T, int> firstPair, KeyValuePair<T, int> nextPair) => firstPair.Value.CompareTo(nextPair.Value));
		return list;
	}
}
