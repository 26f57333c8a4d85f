/*
 * Lobby UI asset holding prefab references for the plane, map and card views, plus arrays of
 * diamond and gold icon sprites.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/DataResourceUI", fileName = "DataResourceUILobbys.asset")]
public class DataResourceSceneUI : ScriptableObject
{
    public GameObject objViewPlaneMain;

    public GameObject objViewPlaneChild;

    public GameObject objViewChoseMap;

    public GameObject objElementCards;

    public Sprite[] listIconDiamond;

    public Sprite[] listIconGold;
}
