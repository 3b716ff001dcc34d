/*
 * Marks an effect template. EffectMgr reads m_PreTime as the creation delay and m_DummyArray as
 * attach-point names. Each instance counts its own age to switch IsFade on.
 */
using UnityEngine;


public class EffectTag : MonoBehaviour
{
    public int m_EffectID = -1;

    public float m_PreTime = 1.0f;

    public string m_strGfxName = string.Empty;
    public string[] m_DummyArray = new string[8];

    public bool m_bFollow = false;

    public bool m_bFade = true;

    private int m_MinLevel = 0;

    private int m_MaxLevel = 1;

    private float m_FadeCutTime = 0;
    private float m_fStartTime = 0;
    private bool m_bMyFade = false;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        m_fStartTime += Time.deltaTime;
        // m_FadeCutTime is 0, so IsFade reports m_bFade once any time has passed.
        if (m_fStartTime > m_FadeCutTime)
        {
            m_bMyFade = m_bFade;
        }
    }

    public bool IsFade()
    {
        return m_bMyFade;
    }
}
