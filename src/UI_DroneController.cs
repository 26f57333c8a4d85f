/*
 * Drone HUD controller: each drone event carries a slot index, so a spawn turns that slot on and
 * sets its icon, an update passes the timer to its fill, and the end event hides it.
 */
using UnityEngine;

public class UI_DroneController : AbsSceneGamePlayController, IListenObserver { 
	UI_DroneViewer droneViewer;

	public override void InitConstant() {
		base.InitConstant();
		droneViewer = GetComponent<UI_DroneViewer>();
		droneViewer.InitConstant(this);

		InitListenObserver();
	}

	public void InitListenObserver() {
		scenePlayController.evenGamePlayManager.OnDroneSpawn += OnDroneSpawn;
		scenePlayController.evenGamePlayManager.OnDroneUpdate += OnDroneUpdate;
		scenePlayController.evenGamePlayManager.OnDroneEnd += OnDroneEnd;
	}

	public void OnDroneSpawn(IdDrone idDrone, int index) {
        droneViewer.SetStateDrone(index, true);
        var sprite = GetIconDrone(idDrone);
        droneViewer.SetIcon(index, sprite);
    }

	public void OnDroneUpdate(IdDrone idDrone, int index, float currentTime, float maxTime) {
        droneViewer.FillTime(index, currentTime, maxTime);
	}

	public void OnDroneEnd(IdDrone idDrone, int index) {
        droneViewer.SetStateDrone(index, false);
	}

    public Sprite GetIconDrone(IdDrone idDrone) {
        // The drone id, cast to int, goes through DataConfig.HASH_ID_DRONE to find its position in
        // the big-size icon list.
        return DataController.instance.dataResource.listDroneBigSize[DataConfig.HASH_ID_DRONE[(int)idDrone]];
    }
}
