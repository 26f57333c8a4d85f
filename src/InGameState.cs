using UnityEngine;

public class InGameState : StateFsm
{
    ScenePlayStateController stateController;

    ScenePlayController sceneController;

    public override void EndState()
    {
        isStartState = false;
    }

    public override void Init(StateControllerFsm stateController)
    {
        this.stateController = (ScenePlayStateController)stateController;

        this.sceneController = this.stateController.gamePlayController;

        isInit = true;
    }

    public override void StartState()
    {
        isStartState = true;
    }

    /// <summary>
    /// One frame of the run. The speed tables come first because the road, enemies, items and
    /// decorations all move by the steps they hold; the ship moves before input is read (inside
    /// UpdatePlayer); new enemies are spawned before the enemy list moves, and the HUD goes last.
    /// </summary>
    public override void UpdateState()
    {
        if (!isStartState)
        {
            return;
        }

        sceneController.UpdateDistanceMove();
        sceneController.UpdateBackground();
        sceneController.UpdatePlayer();
        sceneController.SpawnEnemy();
        sceneController.UpdateEnemy();
        sceneController.UpdateDrone();
        sceneController.UpdateItem();
        sceneController.UpdateObject();
        sceneController.UpdateBonus();
        sceneController.UpdateDecorate();
        sceneController.UpdateViewController();
    }
}
