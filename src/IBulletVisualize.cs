/*
 * A bullet whose sprite is set from the data (ShipBullet: DataResource.spriteGuns).
 */
using UnityEngine;

public interface IBulletVisualize
{
    void SetSprite(Sprite mSprite);
}
