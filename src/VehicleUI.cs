/*
 * Sets up the sprites of a vehicle's main and side guns from its parameters. Init stores the
 * controller and resource data and tints the main-gun sign and both side-gun signs by bullet id.
 * It then calls SetUpGun, which picks head and plinth sprites by advance gun type and bullet
 * count. SetStateVehicleGun shows or hides the gun sprites, keeping the side guns hidden when the
 * ship has none. Init must run first, since the other methods read the stored controller and
 * resources.
 */
using UnityEngine;

public class VehicleUI : MonoBehaviour, IVehicleUI
{
    [SerializeField] private SpriteRenderer mainGunSign;
    [SerializeField] private SpriteRenderer sideGunLeftSign;
    [SerializeField] private SpriteRenderer sideGunRightSign;

    [SerializeField] private SpriteRenderer mainGunHead;
    [SerializeField] private SpriteRenderer mainGunPlinth;
    [SerializeField] private SpriteRenderer sideGunLeftHead;
    [SerializeField] private SpriteRenderer sideGunLeftPlinth;
    [SerializeField] private SpriteRenderer sideGunRightHead;
    [SerializeField] private SpriteRenderer sideGunRightPlinth;

    private AbsVehicleController vehicleController;
    private DataResource dataResource;

    public void Init(AbsVehicleController vehicleController)
    {
        this.vehicleController = vehicleController;
        dataResource = DataController.instance.dataResource;
        // Both ids are read only here, so a later loadout change needs another Init call to
        // recolour the signs.
        IdWeapon mainGunId = vehicleController.infoParameterShip.GetBulletId(ParameterVehicle.MAIN_GUN);
        IdWeapon sideGunId = vehicleController.infoParameterShip.GetBulletId(ParameterVehicle.SUB_GUN);
        
        SetUpColorGun(mainGunId,mainGunSign);
        // Both side signs use the side-gun id, so they always get the same colour.
        SetUpColorGun(sideGunId,sideGunLeftSign);
        SetUpColorGun(sideGunId,sideGunRightSign);
        
        SetUpGun();
    }

    public void SetUpColorGun(IdWeapon idWeapon, SpriteRenderer spriteGun)
    {
        // Ids without a case leave the sprite's colour unchanged.
        switch (idWeapon)
        {
            case (IdWeapon.BULLET_SHIP_BLUE):
            {
                spriteGun.color = DataConfigLobby.COLOR_BLUE;
                break;
            }
            case (IdWeapon.BULLET_SHIP_GREEN):
            {
                spriteGun.color = DataConfigLobby.COLOR_GREEN;
                break;
            }
            case (IdWeapon.BULLET_SHIP_PINK):
            {
                spriteGun.color = DataConfigLobby.COLOR_PINK;
                break;
            }
            case (IdWeapon.BULLET_SHIP_PURPLE):
            {
                spriteGun.color = DataConfigLobby.COLOR_PURPLE;
                break;
            }
            case (IdWeapon.BULLET_SHIP_YELLOW):
            {
                spriteGun.color = DataConfigLobby.COLOR_YELLOW;
                break;
            }
        }
    }

    public void SetUpGun()
    {
        // Sprite tables are indexed first by advance gun type, then by a variant chosen from the
        // bullet count.
        IndexGunSet state = vehicleController.infoParameterShip.idGunAdvance;
        int mainGunNumber = vehicleController.infoParameterShip.GetNumberBullet(ParameterVehicle.MAIN_GUN);

        // Count 1 selects variant 0, count 2 selects variant 1, and any other count, including 0
        // or 3 and above, selects variant 2.
        if (mainGunNumber == 1)
        {
            mainGunPlinth.sprite = dataResource.lsMainGunPlinth[state][0];
            mainGunHead.sprite = dataResource.lsMainGunHeads[state][0];
        }
        else if (mainGunNumber == 2)
        {
            mainGunPlinth.sprite = dataResource.lsMainGunPlinth[state][1];
            mainGunHead.sprite = dataResource.lsMainGunHeads[state][1];
        }
        else
        {
            mainGunPlinth.sprite = dataResource.lsMainGunPlinth[state][2];
            mainGunHead.sprite = dataResource.lsMainGunHeads[state][2];
        }

        int sideGunNumber = vehicleController.infoParameterShip.GetNumberBullet(ParameterVehicle.SUB_GUN);
        // A zero count hides all four side-gun objects. The other branches only swap sprites and
        // do not reactivate them; SetStateVehicleGun(true) does that.
        if (sideGunNumber == 0)
        {
            sideGunLeftHead.gameObject.SetActive(false);
            sideGunLeftPlinth.gameObject.SetActive(false);
            sideGunRightHead.gameObject.SetActive(false);
            sideGunRightPlinth.gameObject.SetActive(false);
        }
        else if (sideGunNumber == 1)
        {
            // Left and right always share one variant, mapped from the count in the same way as
            // the main gun's.
            sideGunLeftHead.sprite = dataResource.lsSideGunHeads[state][0];
            sideGunLeftPlinth.sprite = dataResource.lsSideGunPlinth[state][0];
            sideGunRightHead.sprite = dataResource.lsSideGunHeads[state][0];
            sideGunRightPlinth.sprite = dataResource.lsSideGunPlinth[state][0];
        }
        else if (sideGunNumber == 2)
        {
            sideGunLeftHead.sprite = dataResource.lsSideGunHeads[state][1];
            sideGunLeftPlinth.sprite = dataResource.lsSideGunPlinth[state][1];
            sideGunRightHead.sprite = dataResource.lsSideGunHeads[state][1];
            sideGunRightPlinth.sprite = dataResource.lsSideGunPlinth[state][1];
        }
        else
        {
            sideGunLeftHead.sprite = dataResource.lsSideGunHeads[state][2];
            sideGunLeftPlinth.sprite = dataResource.lsSideGunPlinth[state][2];
            sideGunRightHead.sprite = dataResource.lsSideGunHeads[state][2];
            sideGunRightPlinth.sprite = dataResource.lsSideGunPlinth[state][2];
        }
    }

    public void SetStateVehicleGun(bool state)
    {
        mainGunHead.gameObject.SetActive(state);
        mainGunPlinth.gameObject.SetActive(state);
        // Side guns show only when requested and the ship has side bullets; the sign sprites are
        // not touched here.
        bool sideGunState = state && vehicleController.infoParameterShip.GetNumberBullet(ParameterVehicle.SUB_GUN) != 0;
        sideGunLeftHead.gameObject.SetActive(sideGunState);
        sideGunLeftPlinth.gameObject.SetActive(sideGunState);
        sideGunRightHead.gameObject.SetActive(sideGunState);
        sideGunRightPlinth.gameObject.SetActive(sideGunState);
    }
}
