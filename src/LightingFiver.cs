/*
 * Lightning effect on a tempest gun body in fever 1 (TempestGunBullet). Init turns the effect to
 * the side it is given, by the sign of its x scale.
 */
using UnityEngine;

public class LightingFiver : MonoBehaviour
{
    public void Init(POSITION_FX_LIGHTING_FIVER position)
    {
        Vector3 scale = transform.localScale;
        switch (position)
        {
            case POSITION_FX_LIGHTING_FIVER.RIGHT:
                scale.x = Mathf.Abs(scale.x);
                break;
        }
        transform.localScale = scale;
    }
}
