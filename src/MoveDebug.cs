/*
 * Debug toggle: each click flips MainEntry.MoveByServer and labels the mode as networked or local
 * movement.
 */
using UnityEngine;

public class MoveDebug : MonoBehaviour 
{
    public UILabel _label;
    public GameObject _button;
    public bool _isNetOn = true;

	// Use this for initialization
	void Start () 
    {
        UIEventListener.Get(_button).onClick = OnClicked;
	}

    private void OnClicked( GameObject go )
    {
        _isNetOn = !_isNetOn;

        MainEntry.MoveByServer = _isNetOn;
        _label.text = _isNetOn ? "联网移动" : "单机移动";
    }
}
