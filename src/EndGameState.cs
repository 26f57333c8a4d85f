/*
 * Placeholder end-of-game state: Init caches the owning ScenePlayStateController and its
 * ScenePlayController and sets isInit, while StartState, UpdateState and EndState do nothing.
 */
using UnityEngine;

public class EndGameState : StateFsm
{
    ScenePlayStateController stateController;

    ScenePlayController sceneController;

    public override void EndState()
    {
    }

    public override void Init(StateControllerFsm stateController)
    {
        this.stateController = (ScenePlayStateController)stateController;

        this.sceneController = this.stateController.gamePlayController;

        isInit = true;
    }

    public override void StartState()
    {
    }

    public override void UpdateState()
    {
    }
}
