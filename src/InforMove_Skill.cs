/*
 * Plain data classes nested inside a boss attack pattern. An InforPattern holds an HP percent, a
 * skill string for each skill type, and numbered states. Each StateInfo has optional movement and
 * a list of skill slots, and ShowIf shows only the settings that match the chosen move or skill
 * type.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
public class InforPattern
{
    public float percentHP;
    public float timeDelayChangeState;
    public bool isRandomState;
    public Dictionary<TypeSkill, string> skillsInPattern = new Dictionary<TypeSkill, string>();

    public Dictionary<int, StateInfo> allStateInPattern = new Dictionary<int, StateInfo>();
}

public class StateInfo
{
    public bool isHasMove;
    [ShowIf("isHasMove", true)]
    public InfoMoveInState movesInState;

    public List<SlotSkill> listSkills;
}
public class InfoMoveInState
{
    public float speedMove;
    public TypeMoveBossH typeMove;

    [ShowIf("typeMove",TypeMoveBossH.MoveToPoint, true)]
    public MoveToPoint moveToPoint;
    [ShowIf("typeMove", TypeMoveBossH.MoveElip,true)]
    public MoveEllipse moveEllipse;
}
public class SlotSkill
{
    public int indexPosGun;
    public TypeSkill typeSkill;
    public float timeDelay;

    /// <summary>
    /// Each info field appears only when typeSkill equals its enum value. ShowIf only hides the
    /// others in the inspector; they still exist and serialize.
    /// </summary>
    [ShowIf("typeSkill",TypeSkill.MachineGunDFA, true)]
    public InfoDFAWaveMachineGun DFA_MachineGun_Info;

    [ShowIf("typeSkill", TypeSkill.RocketStraightDFA,true)]
    public InfoDFAWaveRocket DFA_Rocket_Info;

    [ShowIf("typeSkill", TypeSkill.HeliosRocket,true)]
    public InfoHeliosRocketWave HeliosRocket;
}
