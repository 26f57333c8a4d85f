/*
 * Empty component: Start and Update are defined but do nothing.
 */
using UnityEngine;

public class InfoProgressViewer : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
