/*
 * Short-lived decoration that plays its Animation at a random height and hides itself four seconds
 * later.
 */
using UnityEngine;

public class DecoGhost : AbsDecorateController
{
    [SerializeField]
    Animation animGhost = null;
    Vector3 tempPos;
    public override void Init(ScenePlayController scenePlayController, Vector3 v3PosSpawn)
    {
        CoroutineUtil.After(this, 4f, () => { gameObject.SetActive(false); });
        tempPos = Vector3.zero;
        // The passed spawn point is ignored; only y is chosen, between 0 and 3.
        tempPos.y = UnityEngine.Random.Range(0f, 3f);

        InitPosition(tempPos);
        animGhost.Play();
    }

    /// <summary>
    /// Left empty, so the ghost never scrolls.
    /// </summary>
    public override void UpdateFrame()
    {
    }
}
