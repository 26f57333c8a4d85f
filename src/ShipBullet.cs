/*
 * Player bullet whose sprite follows the ship that fires it: Init casts the character to
 * AbsVehicleController and picks a sprite by that ship's advanced gun set, then by this bullet's
 * idWeapon.
 */
using UnityEngine;

public class ShipBullet : UbhBullet, IBulletVisualize {
	public SpriteRenderer mSpriteBullet;
	public IdWeapon idWeapon;

	public AbsVehicleController shipController {get; set;}

	public override void Init(UnityEngine.Object character) {
		base.Init (character);
		shipController = (AbsVehicleController) character;

		IndexGunSet indexGun = shipController.infoParameterShip.idGunAdvance;
		SetSprite(DataController.instance.dataResource.spriteGuns[indexGun][idWeapon]);
	}

	public void SetSprite(Sprite mSprite) {
		mSpriteBullet.sprite = mSprite;
	}

}
