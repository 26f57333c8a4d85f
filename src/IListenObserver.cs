/*
 * A HUD controller that subscribes to the gameplay events when it starts.
 */
public interface IListenObserver
{
    void InitListenObserver();
}
