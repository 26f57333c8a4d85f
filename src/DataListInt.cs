/*
 * Asset wrapping a plain int array as a ScriptableObject.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "DataShop/ListInt", fileName = "List_Data_Int.asset")]
public class DataListInt : ScriptableObject
{
	public int[] listData;
}
