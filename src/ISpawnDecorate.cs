/*
 * A road-side decoration spawner driven by SpawnDecorateController each frame.
 */
public interface ISpawnDecorate
{
    void Init(ScenePlayController scenePlayController);
    void UpdateFrame();
}
