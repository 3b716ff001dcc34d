/*
 * Pulses the object's x and z scale by 0.01 per frame between 0.8 and 1.1, leaving y untouched.
 * The direction reverses only when both axes pass a bound; going from 1.0 to 1.1 takes 10 frames.
 */
using UnityEngine;

public class ScaleChangeAnimation : MonoBehaviour {
    private Transform _tranform;
    private float _ratio = 1;
    private Vector3 _scale = Vector3.zero;

    void Awake()
    {
        _tranform = transform;
    }
	
	public void Update () {
        if (_tranform == null)
        {
            return;
        }

        _scale = _tranform.localScale;

        if (_scale.x <= 0.8f && _scale.z <=0.8f)
        {
            _ratio = 1;
        }
        else if (_scale.x >= 1.1f && _scale.z >=1.1f)
        {
            _ratio = -1;
        }

        _scale.x += _ratio * 0.01f;
        _scale.z += _ratio * 0.01f;

        _tranform.localScale = _scale;
	}
}
