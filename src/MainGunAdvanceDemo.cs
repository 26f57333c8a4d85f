/*
 * Advance main gun for the demo; each homing rocket gets a random transform from the targets array
 * set in the inspector.
 */
using UnityEngine;
using System;

public class MainGunAdvanceDemo : MainGunAdvanceWave
{
    public Transform[] targets;
    public override void Init(UnityEngine.Object character, int index)
    {
        base.Init(character, index);
    }

    public override Transform GetTargetHomingRocket()
    {
        return Utils.GetRandom(targets);
    }
}
