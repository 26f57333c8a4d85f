/*
 * Holds three UI text fields for showing log, play time and rival spawn information.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogGameController : MonoBehaviour 
{
	public Text logGame;
	public Text logTimePlay;
	public Text logRivalSpawn;
}
