/*
 * Shop item asset that adds nothing to AbsItemShop and only gives it a create-asset menu entry.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "DataShop/DataItemInGame", fileName = "Item.asset")]
public class ItemInGameData : AbsItemShop
{
}
