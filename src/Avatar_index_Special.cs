/*
 * Index into DataResource.listSpecialGemPackAvatar (GemShopController casts it to int).
 */
public enum Avatar_index_Special
{
    INDEX_0
}
