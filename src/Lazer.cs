/*
 * Vertical beam that grows upward, damages whatever it hits on the chosen layer at a fixed rate,
 * and loops its sound. InitFirst collapses the beam and caches clip lengths. Init starts the
 * growth and enables per-frame work. UpdateFrame scrolls the texture, places the line, raycasts
 * and plays sound, in that order. EndFrame hides it.
 */
using UnityEngine;
using System.Collections;

public class Lazer : MonoBehaviour
{
    public float m_Speed;
    public float m_Damage;
    public float m_FireRate;
    private float textureOffset;
    [SerializeField]
    private LayerMask plasaLayer;
    [SerializeField]
    private LineRenderer lineRen;
    private Vector3 direction;

    private readonly string CACHE_NAME_MAIN_TEXTURE_LAZER = "_MainTex";
    public readonly float MAX_DISTANCE_LAZER = 12f;
    public readonly float TIME_PLAY_SOUND_LAZER = 0.5f;

    private Vector3 v3_PositionStart = Vector3.zero;
    private Vector3 v3_PositionEnd = Vector3.zero;
    private Vector2 v2_TextureOffset = Vector2.zero;

    /// <summary>
    /// World y of the beam tip; the StartLazer coroutine raises it.
    /// </summary>
    private float f_PositionEndY;
    private float f_PositionStartY;
    private float f_LengthSoundLazer;

    IEnumerator startLazer;
    IEnumerator endLazer;
    private GameObject hitEnemy;
    private RaycastHit2D hit;

    private float timePlaySoundLazerStart;
    private float timePlaySoundLazerLoop;
    private float timePlaySoundLazerEnd;

    public bool isInit;

    private float f_TempTimeLoopSound;
    private float f_TempTimeDelay;
    private float f_TempTimeCountDown;

    public void InitFirst()
    {
        // Start and end are equal, so the beam begins with zero length at the object's position.
        f_PositionEndY = transform.position.y;
        f_PositionStartY = transform.position.y;

        v3_PositionStart.x = transform.position.x;
        v3_PositionStart.y = f_PositionStartY;

        v3_PositionEnd.x = transform.position.x;
        v3_PositionEnd.y = f_PositionEndY;

        lineRen.SetPosition(0, v3_PositionStart);
        lineRen.SetPosition(1, v3_PositionEnd);

        InitTimeLazer();

        gameObject.SetActive(true);
    }

    public void Init()
    {
        startLazer = StartLazer();
        StartCoroutine(startLazer);
        AudioAssistant.Shot("Dragonlaser_start");
        isInit = true;
    }

    public void InitTimeLazer()
    {
        // Clip lengths are read once; the loop length sets how often the loop sound is restarted.
        timePlaySoundLazerStart = AudioAssistant.instance.GetSoundByName("Dragonlaser_start").clips[0].length;
        timePlaySoundLazerLoop = AudioAssistant.instance.GetSoundByName("Dragonlaser_loop").clips[0].length;
        timePlaySoundLazerEnd = AudioAssistant.instance.GetSoundByName("Dragonlaser_end").clips[0].length;
    }

    public void UpdateFrame()
    {
        if (!isInit) return;

        UpdateLineRender();
        // Runs before UpdateCollider, so the line ends at the hit found on the previous frame.
        UpdatePositionLazer();
        UpdateCollider();
        UpdateSound();
    }

    public void EndFrame()
    {
        AudioAssistant.Shot("Dragonlaser_end");
        gameObject.SetActive(false);
        isInit = false;
    }

    void UpdateCollider()
    {
        direction =  v3_PositionEnd - v3_PositionStart;

        // The ray runs from the beam start toward the tip, up to 12 units, and only on plasaLayer.
        hit = Physics2D.Raycast(v3_PositionStart, direction, MAX_DISTANCE_LAZER, plasaLayer);
        if (hit.collider != null)
        {
            if (hitEnemy != hit.collider.gameObject)
            {
                hitEnemy = hit.collider.gameObject;
            }

            EnemyHPMinus(hit.collider.gameObject);
        }
        else
        {
            return;
        }
    }

    void UpdateLineRender()
    {
        textureOffset -= Time.deltaTime * m_Speed;
        // The offset scrolls downward and wraps by adding 10, so it stays between 0 and 10.
        if (textureOffset < 0f)
        {
            textureOffset += 10f;
        }

        v2_TextureOffset.x = textureOffset;
        lineRen.sharedMaterials[0].SetTextureOffset(CACHE_NAME_MAIN_TEXTURE_LAZER, v2_TextureOffset);
    }

    void UpdatePositionLazer()
    {
        v3_PositionStart.x = transform.position.x;
        v3_PositionStart.y = f_PositionStartY;

        v3_PositionEnd.x = transform.position.x;
        v3_PositionEnd.y = f_PositionEndY;

        lineRen.SetPosition(0, v3_PositionStart);
        if(hit.collider != null) 
        {
            lineRen.SetPosition(1, hit.point);
        }
        else
        {
            lineRen.SetPosition(1, v3_PositionEnd);
        }
    }

    void UpdateSound()
    {
        // Counts down a delay before any loop sound; nothing in this class sets it above zero.
        if(f_TempTimeDelay > 0)
        {
            f_TempTimeDelay -= Time.deltaTime;
            return;
        }

        f_TempTimeLoopSound += Time.deltaTime;

        // The loop sound is replayed each time more than one clip length has passed.
        if (f_TempTimeLoopSound > timePlaySoundLazerLoop)
        {
            AudioAssistant.Shot("Dragonlaser_loop");
            f_TempTimeLoopSound = 0;
        }
       
    }

    void EnemyHPMinus(GameObject enemy)
    {
        // Time only builds up while something is hit. Example: a fire rate of 0.2 at 60 fps needs
        // 13 frames, since 12 frames give exactly 0.2 and the check is strict.
        f_TempTimeCountDown += Time.deltaTime;
        if(f_TempTimeCountDown > m_FireRate )
        {
            f_TempTimeCountDown = 0;
            enemy.GetComponent<AbsEnemyController>().HP(m_Damage, true);
        }
    }
    
    IEnumerator StartLazer()
    {
        // The tip rises 0.5 per frame until it is 12 units above the current y, which takes 24
        // frames from zero length.
        while (f_PositionEndY < transform.position.y + MAX_DISTANCE_LAZER)
        {
            f_PositionEndY += 0.5f;
            yield return null;
        }
    }
}
