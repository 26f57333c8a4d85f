/*
 * Settings of the Helios rocket-rain skill (SlotSkill.HeliosRocket): one rocket for each lane of
 * laneWarning (random lanes when isRandomLand), fired fireRate seconds apart from totalGun heads in
 * turn, each warned timeWarning seconds before it lands timeDelayWaiting seconds after firing.
 */
using System.Collections.Generic;

public class InfoHeliosRocketWave
{
    public List<Lane> laneWarning;
    public bool isRandomLand;
    public int totalGun;
    public float fireRate;
    public float timeDelayWaiting;
    public float timeWarning;
    public float Damage;
}
