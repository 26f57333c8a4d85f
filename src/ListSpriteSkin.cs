/*
 * Element of DataResource.listCarIndexSprite: the skin icons of one car, by skin index.
 */
using System;
using UnityEngine;

[Serializable]
public class ListSpriteSkin
{
    public Sprite[] listSprite;
}
