/*
 * Wraps one effect instance fetched by name from LoaderNpc and attached to a parent with zero
 * local offset and rotation. Time-type nodes mark themselves dead once the scene interface reports
 * their deadline as passed. Dispose destroys the instance at once and resets the flag and the
 * deadline.
 */
using System;
using UnityEngine;

public class EffectNode : IDisposable {
    public EffectType m_EffectType;

    public GameObject m_ObjEffect;
    private float m_fWaitTime;

    public bool m_bIsDead = false;

    public virtual void Set(Transform parent,string effect,EffectType type,float time = 0)
    {
        m_EffectType = type;
        // The deadline is measured on real time since startup, so Time.timeScale does not affect
        // it.
        m_fWaitTime = Time.realtimeSinceStartup + time;

        m_ObjEffect = LoaderNpc.Instance.Get(effect);
        if (m_ObjEffect)
        {
            m_ObjEffect.transform.parent = parent;
            m_ObjEffect.transform.localPosition = Vector3.zero;
            m_ObjEffect.transform.localEulerAngles = Vector3.zero;
        }
    }
    public void Dispose()
    {
        if(m_ObjEffect != null)
        {
            GameObject.DestroyImmediate(m_ObjEffect);
            m_ObjEffect = null;
        }

        m_bIsDead = false;
        m_fWaitTime = 0;
    }

    public virtual void Update()
    {
        if(m_EffectType == EffectType.Time && !m_bIsDead)
        {
            if (Singleton<SceneInterface>.Instance.CheckTimeout(m_fWaitTime))
            {
                m_bIsDead = true;
            }
        }
    }
}
