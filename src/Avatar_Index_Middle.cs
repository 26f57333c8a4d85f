/*
 * Index into DataResource.listMiddleGemPackAvatar (GemShopController casts it to int).
 */
public enum Avatar_Index_Middle
{
    INDEX_0
}
