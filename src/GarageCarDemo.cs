/*
 * Displays a car in the garage. InitConstant assigns the car's UI skeleton data and sets up every
 * gun set. InitFirstTimeStateSkin builds the skeleton with a skin, and after that InitStateSkin
 * can switch skins. SetCurrentGunSet activates one gun set, and InitStateGun forwards to that set,
 * so a set must be chosen first.
 */
using UnityEngine;
using Spine.Unity;

public class GarageCarDemo : MonoBehaviour
{
    [SerializeField] private SkeletonGraphic skeletonGraphic;
    [SerializeField] private CarSlotGunSet[] listGunSet;
    [SerializeField] private GameObject objGunPanel;

    private CarSlotGunSet currentGunSet;

    public void InitConstant(int indexCar)
    {
        skeletonGraphic.skeletonDataAsset = DataController.instance.dataResource.listCarUIAnim[indexCar];

        for (int i = 0; i < listGunSet.Length; i++)
        {
            listGunSet[i].InitConstant();
        }
    }

    public void InitFirstTimeStateSkin(int currentSkin)
    {
        skeletonGraphic.initialSkinName = StringHelper.CAR_SKIN_NAME[currentSkin];
        // Initialize(true) rebuilds the graphic from the new data asset and skin; InitStateSkin
        // later changes this rebuilt skeleton directly.
        skeletonGraphic.Initialize(true);
    }

    public void SetStateUnlock(bool isUnlock)
    {
        objGunPanel.SetActive(isUnlock);
    }

    public void SetCurrentGunSet(int index)
    {
        // Only the gun set at index stays active, and index must fall within listGunSet.
        currentGunSet = listGunSet[index];
        for (int i = 0; i < listGunSet.Length; i++)
        {
            listGunSet[i].gameObject.SetActive(i == index);
        }
    }

    public void InitStateSkin(int currentSkin)
    {
        skeletonGraphic.Skeleton.SetSkin(StringHelper.CAR_SKIN_NAME[currentSkin]);
    }

    public void InitStateGun(IdWeapon idMainGun, IdWeapon idSideGun, int levelSideGun, int amountBulletMainGun,
        int amountBulletSideGun, ShowAnimGun anim)
    {
        currentGunSet.InitStateGun(idMainGun, idSideGun, levelSideGun, amountBulletMainGun, amountBulletSideGun, anim);
    }
}
