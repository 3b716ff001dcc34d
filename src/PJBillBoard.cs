/*
 * Each frame turns the object toward the main camera while keeping it upright.
 */
using UnityEngine;

public class PJBillBoard : MonoBehaviour {
	
	public Camera m_cam;
	// Use this for initialization
	void Start () {
		m_cam = Camera.main;
	}
	
	// Update is called once per frame
	void Update () {
		m_cam = Camera.main;
		Vector3 v = m_cam.transform.position - transform.position;
		// The target has the camera's x and z at this object's height.
		v.x = v.z = 0;
		transform.LookAt( m_cam.transform.position - v );
	}
	
}
