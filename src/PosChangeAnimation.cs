/*
 * Bobs the object's y between about 0.01 and m_flTopY, moving a fixed 0.013 per frame and
 * reversing only at those bounds; going from 0 to 0.5 takes about 39 frames.
 */
using UnityEngine;

public class PosChangeAnimation : MonoBehaviour {
    private Transform _tranform;
    private Vector3 _pos;
    public float m_flTopY = 0.5f;
    private float _ratio = 1;

    void Awake()
    {
        _tranform = transform;
    }
	
	public void Update () {
        if (_tranform == null)
        {
            return;
        }

        _pos = _tranform.position;
        float value = _tranform.position.y;

        if (value <= 0.01f)
        {
            _ratio = 1;
        }
        else if (value >= m_flTopY)
        {
            _ratio = -1;
        }

        value += _ratio*0.013f;

        _pos.y = value;

        _tranform.position = _pos;
	}
}
