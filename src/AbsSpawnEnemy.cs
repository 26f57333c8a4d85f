/*
 * Base for the spawners: it holds the scene controller given to Init, and Spawn returns null
 * unless a subclass overrides it.
 */
using UnityEngine;
public class AbsSpawnEnemy
{
    public ScenePlayController scenePlayController;

    /// <summary>
    /// Protected, so only subclasses create instances, through their own static Instance.
    /// </summary>
    protected AbsSpawnEnemy()
    {
    }

    public virtual void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
    }
    public virtual AbsEnemyController Spawn()
    {
        return null;
    }
}
