using UnityEngine;
using Sirenix.OdinInspector;

/// <summary>
/// đây là class chứa data của chế độ chơi bình thường(gọi tắt là normal)
/// </summary>
[CreateAssetMenu(fileName = "DataInGame", menuName = "Data/DataResourceInGame", order = 2)]
public class DataResourceInGame : SerializedScriptableObject
{
    [Header("Ship")]
    public GameObject[] listObjShip;

    [Header("Enemy")]
    public GameObject[] listObjEnemy;

    // chiếc máy bay nổ cuối màn boss
    public GameObject[] listObjEnemyBoss;

    [Header("Weapon")]
    public GameObject[] listObjWeapon;
    [Header("Item")]
    public GameObject[] listObjItemInGame;

    [Header("Drone")]
    public GameObject[] listObjDrone;

    [Header("Other")]
    public GameObject[] listObjInGame;

    [Header("Decorate")]
    public ZoneWithDecorateDictionary lisDecorates;

    public ZoneWithDecorateDictionary listLights;

    [Header("FX Background")]
    public ZoneWithDecorateDictionary listFxBg;

    [Header("Data Enemy And Boss")]
    public DataEnemy[] listDataEnemies;

    public DataEnemy[] listDataBoss;

    public DataBossState[] listDataBossMove;

    [Header("Trap")]
    public EnemyWithZoneDictionary trapMapWithZone;
}
