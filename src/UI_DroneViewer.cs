/*
 * Drone HUD view that works per slot: each call indexes droneElements directly, so an index
 * outside the inspector array throws IndexOutOfRangeException.
 */
using UnityEngine;
using DG.Tweening;

public class UI_DroneViewer : MonoBehaviour {
    [SerializeField] DroneElement[] droneElements;


	UI_DroneController uiDroneController;

	public void InitConstant(UI_DroneController uiDroneController) {
		this.uiDroneController = uiDroneController;
	}

	public void SetStateDrone(int index, bool state) {
        droneElements[index].gameObject.SetActive(state);
	}

	public void SetIcon(int index, Sprite icon) {
        droneElements[index].SetIcon(icon);
	}

	public void FillTime(int index, float currentTime, float maxTime) {
        droneElements[index].SetFillTime(currentTime, maxTime);
	}
}
