/*
 * Instantiates the UI/NameBar prefab with a given name under a player, raised by upnumber local
 * units, and each frame copies the main camera's rotation so the bar faces the same way as the
 * view.
 */
using UnityEngine;

public class NamebarTool : MonoBehaviour {

    public UILabel label;
    public static GameObject CreateNameBar(string name,Transform player,float upnumber = 0)
    {
        GameObject go = Object.Instantiate(Resources.Load("UI/NameBar") as GameObject);
        go.GetComponent<NamebarTool>().label.text = name;
        go.transform.parent = player;
        go.transform.localPosition = Vector3.up * upnumber;
        return go;
    }

    private Transform _cameraTF;
    private Transform _selfTF;

    void Awake()
    {
        _selfTF = transform;
    }

    void Start()
    {
        _cameraTF = Camera.main.transform;
    }

    void LateUpdate()
    {
        // The camera is looked up again when the cached one is gone.
        if (_cameraTF == null)
        {
            _cameraTF = Camera.main.transform;
        }
        _selfTF.rotation = _cameraTF.rotation;
    }
}
