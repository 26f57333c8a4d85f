/*
 * Attack numbers of each boss pattern (DataBossState.listPattern).
 */
using System;

[Serializable]
public class PatternWithInfoDictinary : SerializableDictionary<TypePattern, InfoPattern> { }
