/*
 * Holds the drone result widgets and sets the opened drone's picture, name and rank sprite as the
 * controller passes them. InitConstant does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultOpenChestView : MonoBehaviour
{
    [SerializeField] private Text txtNameDronerAfterUnlock = null;
    [SerializeField] private Image imgOpennedDronerAfterUnlock = null;
    [SerializeField] private Image imgDroneRank = null;

    public void InitConstant()
    {
    }

    public void SetDroneAvatar(Sprite avatar)
    {
        imgOpennedDronerAfterUnlock.sprite = avatar;
    }

    public void SetDroneName(string namer)
    {
        txtNameDronerAfterUnlock.text = namer;
    }

    public void SetDroneRanking(Sprite ranking)
    {
        imgDroneRank.sprite = ranking;
    }


}
