/// <summary>
/// Skill types MachineGunDFA, RocketStraightDFA and HeliosRocket, numbered 0 to 2 in order.
/// </summary>
public enum TypeSkill
{
    MachineGunDFA,
    RocketStraightDFA,
    HeliosRocket
}
