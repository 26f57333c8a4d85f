/*
 * Rocket settings of each Helios boss pattern (DataBossHelios.rockShoots).
 */
using System;

[Serializable]
public class PatternWithNumberRocket : SerializableDictionary<TypePattern, InforRocketBoss> { }
