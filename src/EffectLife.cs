/*
 * Counts m_fLifeTime down each frame and destroys its GameObject once the value drops below zero.
 */
using UnityEngine;

public class EffectLife : MonoBehaviour {

	public float m_fLifeTime;

	void Start () {

	}
	
	void Update () {
        m_fLifeTime -= Time.deltaTime;
        if (m_fLifeTime < 0)
        {
            Destroy(gameObject);
        }
	}

}
