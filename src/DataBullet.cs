/*
 * Bullet asset keyed by weapon id; the inspector shows damage only for NORMAL and hides fire rate
 * for DEPENDENCE.
 */
using UnityEngine;
using Sirenix.OdinInspector;

[CreateAssetMenu(menuName = "DataBullet", fileName = "Bullet_.asset")]
public class DataBullet : SerializedScriptableObject
{
    public IdWeapon idBullet;
    public DamageType damageType;
    [ShowIf("damageType", DamageType.NORMAL, true)]
    public int damage;
    [HideIf("damageType", DamageType.DEPENDENCE, true)]
    public int fireRate;


    public virtual void OnValidate()
    {
        // The MAXIMUM damage type must carry ConfigInGame.DAMAGE_BULLET_MAX; any other value is
        // logged and overwritten here.
        if (damageType == DamageType.MAXIMUM && damage != ConfigInGame.DAMAGE_BULLET_MAX)
        {
            Debug.LogErrorFormat(this, "Data Bullet: {0} damage type == MAXIMUM, nhưng damage value khác {1}", idBullet, ConfigInGame.DAMAGE_BULLET_MAX);
            this.damage = ConfigInGame.DAMAGE_BULLET_MAX;
        }
    }
}
