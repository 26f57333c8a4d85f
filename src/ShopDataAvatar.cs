/*
 * Shop item asset for avatars that adds an isBaseAvatar flag, true by default.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "DataShop/DataAvatar", fileName = "Avatar_1.asset")]
public class ShopDataAvatar : AbsItemShop
{
	public bool isBaseAvatar = true;
}
