/*
 * Shows a face on an enemy car: the rival's avatar (RivalSpawner) or the boss's (BossSpawner).
 */
using UnityEngine;

public class AvatarEnemy : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer spAvatar;

    public void SetupAvatar(Sprite avatar)
    {
        if (spAvatar != null)
        {
            spAvatar.sprite = avatar;
        }
    }
}
