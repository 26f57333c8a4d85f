/*
 * Settings of the DFA boss rocket skill (SlotSkill.DFA_Rocket_Info): the rocket colour and how
 * many rockets one shark launches (0 counts as 1).
 */
using static VSCFG;

public class InfoDFAWaveRocket
{
    public TypeRocketDFA typeRocket;
    public int numSpawn;
}
