/*
 * Top-layer scrolling background that draws in front and is pushed back to z = 0 during any bonus
 * level.
 */
using UnityEngine;

public class ExtraBackgroudTop : ScrollBackground
{
    private const float POSITION_FORWARD_EXTRA_Z = -0.5f;
    private const float POSITION_BACKWARD_EXTRA_Z = 0f;
    Vector3 tempPosExtraBg;

    public override void Init(ScenePlayController scenePlayController)
    {
        base.Init(scenePlayController);
        // No bonus id is checked, so every bonus level start and end moves this layer.
        scenePlayController.evenGamePlayManager.OnStartBonusLevel += StartBonusLevel;
        scenePlayController.evenGamePlayManager.OnEndBonusLevel += EndBonusLevel;
    }

    public override void InitLayerBackground()
    {
        // The Top layer at order 300 draws over the Background layer set by the base class.
        renderBg.sortingLayerName = "Top";
        renderBg.sortingOrder = 300;
        tempPosExtraBg = transform.position;
        tempPosExtraBg.z = POSITION_FORWARD_EXTRA_Z;
        transform.position = tempPosExtraBg;

    }

    public override void InitBackground()
    {
        // Keeps the material already on the renderer instead of building one per zone as the base
        // class does.
        mainTexture = renderBg.material;

    }

    public virtual void StartBonusLevel(IdBonusLevel idBonusLevel)
    {
            tempPosExtraBg = transform.position;
            tempPosExtraBg.z = POSITION_BACKWARD_EXTRA_Z;
            transform.position = tempPosExtraBg;
    }

    public virtual void EndBonusLevel(IdBonusLevel idBonusLevel)
    {
            tempPosExtraBg = transform.position;
            tempPosExtraBg.z = POSITION_FORWARD_EXTRA_Z;
            transform.position = tempPosExtraBg;
    }


}
