/*
 * Boss attack asset that maps each pattern type to its InforPattern. Odin's ShowIf hides the loop
 * move type unless isMoveLoop is set, and hides the ellipse settings unless the boss loops with
 * MoveElip.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

[CreateAssetMenu(fileName = "DataAttackBoss", menuName = "Data/DataAttackBoss")]
public class DataInfoAttackBoss : SerializedScriptableObject
{
    public TypeBoss typeBoss;
    public bool isMoveLoop;

    [ShowIf("isMoveLoop",true)]
    public TypeMoveBossH typeMoveLoop;

    [ShowIf("isShowEllipse", true)]
    public MoveEllipse moveEllipse;
    /// <summary>
    /// ShowIf finds this by its name string, so renaming it breaks the condition.
    /// </summary>
    private bool isShowEllipse
    {
        get
        {
            if (!isMoveLoop)
            {
                return false;
            }
            if(typeMoveLoop==TypeMoveBossH.MoveElip)
            {
                return true;
            }
            return false;
        }
    }

    public Dictionary<TypePattern,InforPattern> DataBossAttack = new Dictionary<TypePattern, InforPattern>();
}
