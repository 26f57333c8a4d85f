/*
 * Index into DataResource.listBigGemPackAvatar (GemShopController casts it to int).
 */
public enum Avatar_index_Big
{
    INDEX_0
}
