/*
 * Boss animation driver whose track 1 shot is disabled, leaving only the indexed Shoot and
 * AddShoot overloads to play shots.
 */
using UnityEngine;
using Spine.Unity;

public class BossHeliosAniController : AniController
{
    public const int INDEX_SHOOT_START = 0;
    public const int INDEX_SHOOT = 1;
    public const int INDEX_SHOOT_END = 2;

    public override void Shoot(bool loop = false)
    {
    }
}
