/*
 * Asset wrapping one FxBossDictionary, created from the DataShop/DataBossEffect asset menu.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "DataShop/DataBossEffect", fileName = "EffectBoss.asset")]
public class DataEffectBoss : ScriptableObject
{
	public FxBossDictionary fxBoss;
}
