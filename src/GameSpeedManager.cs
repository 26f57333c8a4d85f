/*
 * Raises the play scene's gameSpeed in steps as distance grows, using the selected vehicle's
 * distance-to-speed table, and can also drag the speed down for a while and then snap back. Init
 * must run first. ChangeSpeed then starts a gradual ramp coroutine. DecreaseGameSpeed and
 * IncreaseGameSpeed(float) stop or replace the running coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class GameSpeedManager : MonoBehaviour
{
	private const float stepIncnreaseSpeed = 0.01f;
	
	private ScenePlayController scenePlayController;
	
	private int indexDistanceCurrent;

	private IntFloatDictionary distanceAndSpeed;
	private List<int> distances;
	private IEnumerator decreaseSpeed;
	private IEnumerator increaseSpeed;
	
	private bool keyChangeSpeed = true;
	
	public void Init(ScenePlayController scenePlayController)
	{
		this.scenePlayController = scenePlayController;
		int idVehicleSelected = DataController.instance.UserProfile.dataPlayer.idVehicleSelect;
		int hashVehicle = DataConfig.HASH_ID_VEHICLE[idVehicleSelected];
		distanceAndSpeed = DataController.instance.dataInput.GetShopDataVehicle(hashVehicle).distanceAndSpeed;
		
		// Keys are copied in the dictionary's enumeration order, and ChangeSpeed only checks the
		// next entry, so the table must enumerate in ascending distance.
		distances = new List<int>(68);
		
		foreach (var pair in distanceAndSpeed)
		{
			distances.Add(pair.Key);
		}

		indexDistanceCurrent = 0;
		
	}
	
	public void ChangeSpeed(float y)
	{
		// Moves at most one step per call: with distances 0, 500, 1200 and y = 1300, one call
		// reaches 500 and the next reaches 1200.
		if (indexDistanceCurrent < distances.Count - 1 && y > distances[indexDistanceCurrent + 1])
		{
			indexDistanceCurrent++;
			IncreaseGameSpeed();
		}
	}

	private void IncreaseGameSpeed()
	{
		if(increaseSpeed != null) StopCoroutine(increaseSpeed);
		increaseSpeed = IIncreaseGameSpeed(distanceAndSpeed[distances[indexDistanceCurrent]]);
		StartCoroutine(increaseSpeed);
	}

	public void IncreaseGameSpeed(float speed)
	{
		scenePlayController.gameSpeed = speed;
		if(increaseSpeed != null) StopCoroutine(increaseSpeed);
		if(decreaseSpeed != null) StopCoroutine(decreaseSpeed);
		decreaseSpeed = null;
	}

	private IEnumerator IIncreaseGameSpeed(float speedChangeTo)
	{
		keyChangeSpeed = false;
		// Adds 0.01 every 0.1 s until within 0.02 of the target, so going from 1.0 to 1.2 takes
		// about 18 steps.
		while (speedChangeTo - scenePlayController.gameSpeed > 0.02f)
		{
			scenePlayController.gameSpeed += stepIncnreaseSpeed;
			yield return Yielders.Get(0.1f);
		}
		keyChangeSpeed = true;
	}

	public void DecreaseGameSpeed(float speedChangeTo)
	{
		// A call is ignored while a slowdown is already running.
		if (decreaseSpeed == null)
		{
			decreaseSpeed = IDecreaseGameSpeed(speedChangeTo);
			StartCoroutine(decreaseSpeed);
		}
	}

	private IEnumerator IDecreaseGameSpeed(float speedChangeTo)
	{
		keyChangeSpeed = false;

		// Drops 0.2 per frame while more than 0.2 above the target, so going from 3.0 toward 1.0
		// it stops at 1.2.
		while (scenePlayController.gameSpeed - speedChangeTo > 0.2f)
		{
			scenePlayController.gameSpeed -= 0.2f;
			yield return null;
		}

		// Snaps to the current step's table speed, not to speedChangeTo.
		scenePlayController.gameSpeed = distanceAndSpeed[distances[indexDistanceCurrent]];
		keyChangeSpeed = true;
		decreaseSpeed = null;
	}
}
