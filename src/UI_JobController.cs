/*
 * Shows the job panel only between swipes: it hides on init and when a swipe starts, and on swipe
 * end shows again and resets its state through InitState, unless the ship has won or died. Death
 * also hides it.
 */
using UnityEngine;
public class UI_JobController : JobController, IListenObserver
{
    protected ScenePlayController scenePlayController;
    
    public override void InitConstant()
    {
        base.InitConstant();
        // Must be set before InitListenObserver, which subscribes through it.
        scenePlayController = ScenePlayController.instance;
        InitListenObserver();
        SetActivePanel(false);
    }
    public void InitListenObserver()
    {
        scenePlayController.playerInput.OnSwipeStarted += OnSwipeStarted;
        scenePlayController.playerInput.OnSwipeEnded += OnSwipeEnded;
        scenePlayController.evenGamePlayManager.OnDie += OnDie;
    }
    void OnSwipeStarted(Vector3 pos)
    {
        if (scenePlayController.shipController.stateParameterShip.isWin || scenePlayController.shipController.stateParameterShip.isDie) return;
        SetActivePanel(false);
    }
    void OnSwipeEnded(Vector3 pos)
    {
        if (scenePlayController.shipController.stateParameterShip.isWin || scenePlayController.shipController.stateParameterShip.isDie) return;
        SetActivePanel(true);
        InitState();
    }
    void OnDie()
    {
        SetActivePanel(false);
    }
}
