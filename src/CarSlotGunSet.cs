/*
 * Shows a car's gun loadout: a main gun and a matching pair of left and right side guns.
 * InitConstant records each panel's starting scale. InitStateGun shows the side slots only when
 * the side gun has a level, turns on the one gun object that matches each bullet count, and tints
 * the guns by weapon id. It can also play a pop-in tween on the upgraded panel. InitConstant must
 * run first, because the tweens scale back to the recorded values.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CarSlotGunSet : MonoBehaviour
{
    [SerializeField] private GameObject[] objMainGun;
    [SerializeField] private GameObject[] objLeftSideGun;
    [SerializeField] private GameObject[] objRightSideGun;

    [SerializeField] private Image imgMainGunColor;
    [SerializeField] private GameObject objMainGunPanel;

    [SerializeField] private Image imgLeftSideGunColor;
    [SerializeField] private GameObject objLeftSideSlot;

    [SerializeField] private Image imgRightSideGunColor;
    [SerializeField] private GameObject objRightSideSlot;

    /// <summary>
    /// These scales are taken once in InitConstant and are the targets of the upgrade tweens. If
    /// they were taken during a tween, the enlarged scale would become the new target.
    /// </summary>
    private Vector3 originalMainGunVector;
    private Vector3 originalLeftSideGunVector;
    private Vector3 originalRightSideGunVector;

    private Tweener animUpgradeMainGunTween;
    private Tweener animUpgradeLeftSideTween;
    private Tweener animUpgradeRightSideTween;

    public void InitConstant()
    {
        originalMainGunVector = objMainGunPanel.transform.localScale;
        originalLeftSideGunVector = objLeftSideSlot.transform.localScale;
        originalRightSideGunVector = objRightSideSlot.transform.localScale;
    }

    public void InitStateGun(IdWeapon idMainGun, IdWeapon idSideGun, int levelSideGun, int amountBulletMainGun,
        int amountBulletSideGun, ShowAnimGun anim)
    {
        // Side gun level 0 means there is no side gun, so both side slots are hidden.
        bool isHasSideGun = levelSideGun != 0;
        objLeftSideSlot.SetActive(isHasSideGun);
        objRightSideSlot.SetActive(isHasSideGun);

        //bullet
        for (int i = 0; i < objLeftSideGun.Length; i++)
        {
            // Only the object at index amount - 1 stays active, so an amount of 3 shows element 2.
            // An amount of 0, or one above the array length, hides them all.
            objLeftSideGun[i].SetActive(i == (amountBulletSideGun - 1));
        }

        for (int i = 0; i < objRightSideGun.Length; i++)
        {
            objRightSideGun[i].SetActive(i == (amountBulletSideGun - 1));
        }

        for (int i = 0; i < objMainGun.Length; i++)
        {
            objMainGun[i].SetActive(i == (amountBulletMainGun - 1));
        }

        //color
        switch (idMainGun)
        {
            // A main-gun id that is not one of these five cases leaves the previous color in
            // place.
            case IdWeapon.BULLET_SHIP_BLUE:
                imgMainGunColor.color = DataConfigLobby.COLOR_BLUE;
                break;
            case IdWeapon.BULLET_SHIP_GREEN:
                imgMainGunColor.color = DataConfigLobby.COLOR_GREEN;
                break;
            case IdWeapon.BULLET_SHIP_PINK:
                imgMainGunColor.color = DataConfigLobby.COLOR_PINK;
                break;
            case IdWeapon.BULLET_SHIP_PURPLE:
                imgMainGunColor.color = DataConfigLobby.COLOR_PURPLE;
                break;
            case IdWeapon.BULLET_SHIP_YELLOW:
                imgMainGunColor.color = DataConfigLobby.COLOR_YELLOW;
                break;
        }

        // Both side slots always get the same color.
        switch (idSideGun)
        {
            case IdWeapon.BULLET_SHIP_BLUE:
                imgLeftSideGunColor.color = DataConfigLobby.COLOR_BLUE;
                imgRightSideGunColor.color = DataConfigLobby.COLOR_BLUE;
                break;
            case IdWeapon.BULLET_SHIP_GREEN:
                imgLeftSideGunColor.color = DataConfigLobby.COLOR_GREEN;
                imgRightSideGunColor.color = DataConfigLobby.COLOR_GREEN;
                break;
            case IdWeapon.BULLET_SHIP_PINK:
                imgLeftSideGunColor.color = DataConfigLobby.COLOR_PINK;
                imgRightSideGunColor.color = DataConfigLobby.COLOR_PINK;
                break;
            case IdWeapon.BULLET_SHIP_PURPLE:
                imgLeftSideGunColor.color = DataConfigLobby.COLOR_PURPLE;
                imgRightSideGunColor.color = DataConfigLobby.COLOR_PURPLE;
                break;
            case IdWeapon.BULLET_SHIP_YELLOW:
                imgLeftSideGunColor.color = DataConfigLobby.COLOR_YELLOW;
                imgRightSideGunColor.color = DataConfigLobby.COLOR_YELLOW;
                break;
        }

        switch (anim)
        {
            case ShowAnimGun.MAIN_GUN:
                // The running tween is killed before the scale is reset, so a repeated upgrade
                // restarts cleanly from 1.8x.
                animUpgradeMainGunTween.Kill();
                // For example, an original scale of (1,1,1) jumps to (1.8,1.8,1.8) and then tweens
                // back to (1,1,1) over 0.5 seconds.
                objMainGunPanel.transform.localScale = originalMainGunVector * 1.8f;
                animUpgradeMainGunTween = objMainGunPanel.transform.DOScale(originalMainGunVector, 0.5f);
                break;
            case ShowAnimGun.SIDE_GUN:
                // Both side slots animate together; any other anim value plays no tween.
                animUpgradeRightSideTween.Kill();
                objRightSideSlot.transform.localScale = originalRightSideGunVector * 1.8f;
                animUpgradeRightSideTween = objRightSideSlot.transform.DOScale(originalRightSideGunVector, 0.5f);
                animUpgradeLeftSideTween.Kill();
                objLeftSideSlot.transform.localScale = originalLeftSideGunVector * 1.8f;
                animUpgradeLeftSideTween = objLeftSideSlot.transform.DOScale(originalLeftSideGunVector, 0.5f);
                break;
        }
    }
}
