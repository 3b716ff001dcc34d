// Stand-in for NGUI's UICamera: the last touch position and the message delivery the player uses for clicks.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    // A field, as in NGUI: the code writes UICamera.lastWorldPosition.z.
    public static Vector3 lastWorldPosition = Vector3.zero;

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}
