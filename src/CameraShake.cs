/*
 * Shakes the main camera for m_fHoldTime seconds, then restores the camera's local pose and
 * destroys its own GameObject. Start places m_nShakePosints offsets evenly on a circle of radius
 * m_fPara. Once per m_fStepHoldTime, Update shrinks that radius by 10% and recomputes the offsets.
 * On other frames it translates the camera by the next offset in turn. shakepoint is the plain x/y
 * holder for one offset.
 */
using UnityEngine;
using System.Collections;

public class shakepoint
{
    public float m_fx;
    public float m_fy;
}
public class CameraShake : MonoBehaviour
{

    public float m_fHoldTime = 1.0f;
    private float m_fStartTime;

    public int m_nShakePosints = 8;        /// 震动点数
    public float m_fPara;
    public float m_fStepHoldTime = 0.05f;   /// 每次震动衰减抖动幅度
    private float m_fStepStartTime;          /// 衰减
    public Camera m_kCamera;
    private Vector2 m_vCurrLocation = new Vector2(0, 0);
    ArrayList m_containList = new ArrayList();
    private Transform m_vStartLocation;
    private int m_nCurrIndex = 0;
	private Vector3 cambaseVec;
	private Quaternion camRot;

    void Start()
    {
        m_kCamera = Camera.main;
		// The local pose captured here is what the camera returns to when the shake ends, which
		// cancels the accumulated translations.
		cambaseVec = m_kCamera.transform.localPosition;
		camRot = m_kCamera.transform.localRotation;
        for (int i = 0; i < m_nShakePosints; i++)
        {
            /// 震幅的 属性传递
            shakepoint kPoint = new shakepoint();

            // The degree step uses integer division: 8 points give -45° steps, while 7 points give
            // -51° steps.
            kPoint.m_fx = m_fPara * Mathf.Cos(-i * 360 / m_nShakePosints * Mathf.PI / 180.0f);
            kPoint.m_fy = m_fPara * Mathf.Sin(-i * 360 / m_nShakePosints * Mathf.PI / 180.0f);
            m_containList.Add(kPoint);
        }
    }

    void Update()
    {
        m_fStartTime += Time.deltaTime;
        if (m_fStartTime > m_fHoldTime)
        {
			Camera.main.transform.localPosition = cambaseVec;
			Camera.main.transform.localRotation = camRot;
            Destroy(gameObject);
        }
        else
        {

            m_fStepStartTime += Time.deltaTime;

            if (m_fStepStartTime > m_fStepHoldTime)
            {
                m_fStepStartTime = 0;
                // The camera is not moved on this frame; an m_fPara of 1 falls to 0.9, then to
                // 0.81.
                m_fPara = m_fPara * 0.9f;
                for (int i = 0; i < m_nShakePosints; i++)
                {
                    shakepoint kPoint = m_containList[i] as shakepoint;
                    kPoint.m_fx = m_fPara * Mathf.Cos(-i * 360 / m_nShakePosints * Mathf.PI / 180.0f);
                    kPoint.m_fy = m_fPara * Mathf.Sin(-i * 360 / m_nShakePosints * Mathf.PI / 180.0f);
                }
            }
            else
            {
                /// 执行震动逻辑
                if (m_nCurrIndex < m_containList.Count - 1)
                {
                    // The index advances before use, so the first shake frame uses offset 1 and
                    // wraps around after the last offset.
                    m_nCurrIndex++;
                }
                else
                {
                    m_nCurrIndex = 0;
                }
                if (m_containList.Count > 0)
                {
                    shakepoint kPoint = m_containList[m_nCurrIndex] as shakepoint;

					// Translate is relative, so offsets accumulate on the camera's position until
					// the final restore.
					m_kCamera.transform.Translate(kPoint.m_fx, 0, 0);
					m_kCamera.transform.Translate(0, kPoint.m_fy, 0);
                }
            }
        }
    }
}
