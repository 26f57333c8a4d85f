/*
 * Enemy visuals: a health bar drawn by scaling a fill object on x, plus the body, head-light and
 * tail-light sprites. InitFirst records the full bar width once, Init restores it on each spawn,
 * and SetHP scales it by the health ratio.
 */
using UnityEngine;

public class PublicInfoEnemy : MonoBehaviour
{
    [Header("HP")]
    public GameObject fillHP;
    /// <summary>
    /// Full-bar x scale, recorded once in InitFirst.
    /// </summary>
    private float scaleFillHP;
    [SerializeField]
    private SpriteRenderer spEnemy;
    [SerializeField]
    private SpriteRenderer spHeadLight;
    [SerializeField]
    private SpriteRenderer spTailLight;
    public Transform tranPositionEffect;

    /// <summary>
    /// Reused scale vector; only its x changes, so y and z keep the values from InitFirst.
    /// </summary>
    private Vector3 v3ScaleFillHP;
    public virtual void InitFirst()
    {
        if (fillHP == null)
        {
            return;
        }
        scaleFillHP = fillHP.transform.localScale.x;
        v3ScaleFillHP = fillHP.transform.localScale;
    }
    public virtual void Init()
    {
        if (fillHP == null)
        {
            return;
        }
        v3ScaleFillHP.x = scaleFillHP;
        fillHP.transform.localScale = v3ScaleFillHP;
    }
    public virtual void SetHP(float hpMax, float hpCurrent)
    {
        if (fillHP == null)
            return;
        // Example: hpMax 200, hp 50 and full width 2 give a ratio of 0.25 and a width of 0.5.
        // Negative hp is held at 0.
        var currentPercent = hpCurrent / hpMax;
        if (currentPercent < 0)
            currentPercent = 0;
        v3ScaleFillHP.x = currentPercent * scaleFillHP;
        fillHP.transform.localScale = v3ScaleFillHP;
    }

    public virtual void SetSprite(Sprite iEnemy)
    {
        if (spEnemy != null)
        {
            spEnemy.sprite = iEnemy;
        }
    }
    public virtual void SetHeadLight(Sprite iHeadLight)
    {
        // The light renderers are switched on only here, once a sprite is given.
        if (spHeadLight != null)
        {
            spHeadLight.enabled = true;
            spHeadLight.sprite = iHeadLight;
        }
    }

    public virtual void SetTailLight(Sprite iTailLight)
    {
        if (spTailLight != null)
        {
            spTailLight.enabled = true;
            spTailLight.sprite = iTailLight;
        }
    }
    public virtual void ActiveEnemySprite(bool state)
    {
        if (spEnemy != null)
        {
            spEnemy.gameObject.SetActive(state);
        }
    }

    /// <summary>
    /// Height of the body sprite's world bounds.
    /// </summary>
    public virtual float GetHeightVehicle()
    {
        return spEnemy.bounds.size.y;
    }
}
