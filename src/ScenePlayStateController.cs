/*
 * Builds the play-scene state machine on its own GameObject. Init adds the five state components,
 * initialises each with this controller, then starts the pre-start state. UpdateState forwards
 * each tick to whichever state is current.
 */
using UnityEngine;

public class ScenePlayStateController : StateControllerFsm
{
    public InGameState ingameState;

    public PreStartGameState preStartGameState;

    public PauseGameState pauseState;

    public ResumeGameState resumeState;

    public EndGameState endGameState;

    public ScenePlayController gamePlayController;

    public override void Init()
    {
        // All states are added and initialised before any state starts, because starting the
        // pre-start state immediately transitions to ingameState.
        preStartGameState = gameObject.AddComponent<PreStartGameState>();
        ingameState = gameObject.AddComponent<InGameState>();
        pauseState = gameObject.AddComponent<PauseGameState>();
        resumeState = gameObject.AddComponent<ResumeGameState>();
        endGameState = gameObject.AddComponent<EndGameState>();

        preStartGameState.Init(this);
        ingameState.Init(this);
        pauseState.Init(this);
        resumeState.Init(this);
        endGameState.Init(this);

        // currentState la trang thai dc chay dau tien
        currentState = preStartGameState;

        //chay cac tinh nang bat dau trong trang thai dau tien
        currentState.StartState();

        isInit = true;
    }

    public override void UpdateState()
    {
        // Ticks that arrive before Init has run are ignored, since currentState is only chosen
        // during Init.
        if (!isInit)
        {
            return;
        }

        currentState.UpdateState();
    }
}
