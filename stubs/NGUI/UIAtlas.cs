// Stand-in for NGUI's UIAtlas and UISpriteData: the atlas material and the list of sprite rectangles.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteData
{
    public string name;
    public int x;
    public int y;
    public int width;
    public int height;
}

public class UIAtlas : MonoBehaviour
{
    public Material spriteMaterial;
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        foreach (UISpriteData sprite in spriteList)
        {
            if (sprite.name == name)
                return sprite;
        }
        return null;
    }
}
