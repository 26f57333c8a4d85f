/*
 * Entry state of the play-scene machine: it never acts per frame, and entering it hands control
 * straight to the in-game state.
 */
using UnityEngine;


public class PreStartGameState : StateFsm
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
        // This runs inside the controller's Init, after every state was created and initialised,
        // so ingameState is ready here.
        stateController.TransitionToState(stateController.ingameState);
    }

    public override void UpdateState()
    {
    }
}
