/*
 * Helios boss asset that adds rocket pattern weights and rocket volleys to the shared boss state.
 * InforRocketBoss holds one rocket attack's settings.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DataBossHelios",menuName = "Data/Boss/DataBossHelios", order = 1)]
public class DataBossHelios : DataBossState
{
    public PatternAndFloatDictionary percentPatternRocket;
    public PatternWithNumberRocket rockShoots;
}
[System.Serializable]
public class InforRocketBoss
{
    [Header("Rocket will spawn when ship's player stand")]
    public bool followingPlayer;
    public float timeDelayShootRocket;
    public float fireRate;
    public float damage;
    public int numberRocketShoot;
}
