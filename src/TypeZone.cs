/*
 * Index into DataResource.listBgItem and the m_objects of trapMapWithZone.
 */
public enum TypeZone
{
    FOREST
}
