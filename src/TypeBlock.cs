/*
 * Names are the tokens of LevelBossData.GetPattern().
 */
public enum TypeBlock
{
    BLOCK_0
}
