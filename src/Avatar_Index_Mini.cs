/*
 * Index into DataResource.listMiniGemPackAvatar (GemShopController casts it to int).
 */
public enum Avatar_Index_Mini
{
    INDEX_0
}
