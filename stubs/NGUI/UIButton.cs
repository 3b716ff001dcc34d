// Stand-in for NGUI's UIButton: its onClick list runs on the OnClick message; normalSprite goes to the sprite beside it.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    private string mNormalSprite;

    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null)
                sprite.spriteName = value;
        }
    }

    void OnClick()
    {
        EventDelegate.Execute(onClick);
    }
}
