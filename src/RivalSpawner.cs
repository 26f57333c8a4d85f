/*
 * Keeps the player's rival list for a run and spawns rival enemies. It picks the next rival to
 * beat by score, records rivals passed this run and those already played, and writes the list back
 * to the profile on SaveRival. An empty list means endless play.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
public class RivalSpawner : AbsSpawnEnemy
{
    protected static RivalSpawner instance = null;
    public static RivalSpawner Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RivalSpawner();
            }
            return instance;
        }
    }
    public List<RivalData> listRival = new List<RivalData>();
    /// <summary>
    /// Rivals passed during this run, filled by PastRival.
    /// </summary>
    public List<RivalData> listRivalPass = new List<RivalData>();
    /// <summary>
    /// Rivals already marked played when the list was loaded.
    /// </summary>
    public List<RivalData> listRialPlayed = new List<RivalData>();

    public override void Init(ScenePlayController scenePlayController)
    {
        base.Init(scenePlayController);
        InitListRival();
        InitRivalPlayed();
        listRivalPass = new List<RivalData>(listRival.Count);
    }
    public virtual void InitListRival()
    {
        DataController dataController = DataController.instance;
        listRival = dataController.UserProfile.dataPlayer.listRivalData;
    }



    /// <summary>
    /// Scans from the last index down and returns the first unplayed rival whose score is above the
    /// given score; if there is none it returns 0, and -1 when the list is empty. Example: [300,
    /// 200, 100] with 150 gives index 1.
    /// </summary>
    public virtual int GetRivalNext(int score)
    {
        int idRival = -1;
        if (listRival.Count == 0)
        {
            return idRival;
        }


        idRival = 0;
        for (int i = listRival.Count - 1; i >= 0; i--)
        {
            if (!listRival[i].played)
            {
                if (listRival[i].Score > score)
                {
                    idRival = i;
                    break;
                }
            }
        }
        return idRival;
    }
    /// <summary>
    /// Rebuilds all three lists from the profile, like Init.
    /// </summary>
    public virtual void ResetData()
    {
        listRival = new List<RivalData>();
        listRivalPass.Clear();
        listRialPlayed.Clear();
        InitListRival();
        InitRivalPlayed();
        listRivalPass = new List<RivalData>(listRival.Count);
    }
    public virtual bool IsPlayEndless()
    {
        if (listRival.Count == 0)
        {
            return true;
        }
        return false;
    }
    public virtual void InitRivalPlayed()
    {
        listRialPlayed = new List<RivalData>();
        for(int i = 0; i < listRival.Count; i++)
        {
            if(listRival[i].played)
            {
                listRialPlayed.Add(listRival[i]);
            }
        }
    }

    public virtual void PastRival(RivalData rivalData)
    {
        listRivalPass.Add(rivalData);
    }

    public virtual int GetNumberRivalPass()
    {
        return listRivalPass.Count;
    }

    /// <summary>
    /// Writes the current list, with any played flags changed during the run, back to the profile.
    /// </summary>
    public virtual void SaveRival()
    {
        DataController.instance.UserProfile.UpdateRivalData(listRival);
    }

    public RivalData GetRival(int index)
    {
        return listRival[index];
    }
    public override AbsEnemyController Spawn()
    {
        return scenePlayController.poolManager.SpawnEnemy((int)IdEnemy.RIVAL);
    }
    /// <summary>
    /// The pool's RIVAL object has to be a RivalEnemy with an AvatarEnemy component, or the calls
    /// below fail.
    /// </summary>
    public virtual AbsEnemyController Spawn(RivalData rivalData)
    {
        AbsEnemyController absEnemyController = scenePlayController.poolManager.SpawnEnemy((int)IdEnemy.RIVAL);
        Sprite sprite = DataController.instance.dataResource.GetAvatarRival(rivalData.IdSprite);
        absEnemyController.GetComponent<AvatarEnemy>().SetupAvatar(sprite);
        ((RivalEnemy)absEnemyController).rivalData = rivalData;
        return absEnemyController;
    }
    /// <summary>
    /// Same as Spawn(rivalData) but for XP_RIVAL, and with no avatar set.
    /// </summary>
    public virtual AbsEnemyController SpawnXP_RIVAL(RivalData rivalData)
    {
        AbsEnemyController absEnemyController = scenePlayController.poolManager.SpawnEnemy((int)IdEnemy.XP_RIVAL);
        ((XP_RivalEnemy)absEnemyController).rivalData = rivalData;
        return absEnemyController;
    }


}
