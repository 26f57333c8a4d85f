/*
 * Holds the attack point transforms that drone shot waves read as their firing positions.
 */
using System.Collections.Generic;
using UnityEngine;

public class PublicInforDrone : MonoBehaviour
{
	public List<Transform> listTransPointAttack = new List<Transform>();

	public void Init(BaseDroneController droneController)
	{

	}
}
