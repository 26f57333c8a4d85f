/*
 * Asset holding two bonus fuel settings: a float distTimeBonus and an int quantityBonus.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "DataShop/DataBonusFuel", fileName = "DataBonusFuel.asset")]
public class BonusFuelData : ScriptableObject
{
	public float distTimeBonus;

	public int quantityBonus;
}
