// Stand-in for NGUI's UIPanel and UIRoot: they hold what is set on them; nothing is drawn.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}
