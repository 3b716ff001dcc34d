/*
 * Builds a blade trail by sampling the object's position into timed sections as it moves. Each
 * LateUpdate sub-steps a short time window and calls Itterate for each step. Itterate ignores
 * calls during a warm-up period; after that it prepends a section once the object is beyond
 * minDistance from the newest one. StartTrail, SetTime, FadeOut and ClearTrail adjust the trail
 * length and its transition speed, and Start prepares the mesh and material the trail is drawn
 * with.
 */
using System.Collections.Generic;
using UnityEngine;

public class BladeSwoochShort : MonoBehaviour
{
    private const int m_nStepCount = 600;
    private float m_currTime = 0;
    /// <summary>
    /// Warm-up, measured on m_currTime, before Itterate starts recording sections.
    /// </summary>
    public float m_preTime = 0.5f;
    public int m_ID;
    public string m_sName = string.Empty;
    private List<TronTrailSection> sections = new List<TronTrailSection>();
    public float height = 2;
    public float time = 0.5f;
    public float minDistance = 0.1f;
    public float timeTransitionSpeed = 2;
    public float desiredTime = 2;
    public bool alwaysUp = false;
    public Color startColor = Color.white;
    public Color endColor = new Color(1, 1, 1, 0);
    public Material trailMaterial;
    private Vector3 position;
    private float now;
    private TronTrailSection currentSection;
    private Matrix4x4 localSpaceTransform;

    private Mesh mesh;
    private Vector3[] vertices;
    private Color[] colors;
    private Vector2[] uv;
    private int[] triangles;

    private MeshRenderer meshRenderer;
    public bool m_bIsDead = false;


    /// <summary>
    /// Length of the time window sub-stepped each LateUpdate; nothing is sampled when it is not
    /// positive.
    /// </summary>
    protected float t = 0.01f;
    protected float m = 0.0f;
    private float tempT = 0.0f;

    protected Vector3 vlastEulerAngles = Vector3.zero;
    protected Vector3 vlastPosition = Vector3.zero;
    protected Vector3 veulerAngles = Vector3.zero;
    protected Vector3 vposition = Vector3.zero;
    /// <summary>
    /// Sub-step size; with t at 0.01 this gives about ten Itterate calls per LateUpdate.
    /// </summary>
    protected float animationIncrement = 0.001f;
    public Fighter m_kFighter;

    void Start()
    {
        // The MeshFilter and the MeshRenderer are each added if absent, so both exist after Start.
        MeshFilter meshFilter = GetComponent(typeof(MeshFilter)) as MeshFilter;
        if (meshFilter == null)
        {
            meshFilter = gameObject.AddComponent<MeshFilter>();
        }

        mesh = meshFilter.mesh;
        meshRenderer = GetComponent(typeof(MeshRenderer)) as MeshRenderer;
        if (meshRenderer == null)
        {
            meshRenderer = gameObject.AddComponent<MeshRenderer>();
        }

        // Renderer.material returns the renderer's own material instance, so SetTrailColor tints
        // only this trail.
        trailMaterial = meshRenderer.material;
        mesh.Clear();
        mesh.vertices = vertices;
        mesh.colors = colors;
        mesh.uv = uv;
        mesh.triangles = triangles;
    }

    void Update()
    {
        m_currTime += Time.deltaTime;
    }


    void LateUpdate()
    {
        RunAnimations();
    }

    void Awake() { }

    public void StartTrail(float timeToTweenTo, float fadeInTime)
    {
        desiredTime = timeToTweenTo;
        if (time != desiredTime)
        {
            // Rate needed to reach the new length within fadeInTime; time 0.5, target 2 and fade
            // 0.5 give 3 per second.
            timeTransitionSpeed = Mathf.Abs(desiredTime - time) / fadeInTime;
        }
        // A zero or negative length is raised to 0.01.
        if (time <= 0)
        {
            time = 0.01f;
        }
    }

    public void SetTime(float trailTime, float timeToTweenTo, float tweenSpeed)
    {
        time = trailTime;
        desiredTime = timeToTweenTo;
        timeTransitionSpeed = tweenSpeed;
        if (time <= 0)
        {
            // A non-positive length sets m_bIsDead.
            m_bIsDead = true;
        }
    }

    public void FadeOut(float fadeTime)
    {
        desiredTime = 0;
        if (time > 0)
        {
            // Rate that brings the current length to zero within fadeTime; a length of 0.5 over
            // 0.25 gives 2.
            timeTransitionSpeed = time / fadeTime;
        }
    }

    public void SetTrailColor(Color color)
    {
        trailMaterial.SetColor("_TintColor", color);
    }

    public void Itterate(float itterateTime)
    {
        if (m_currTime < m_preTime)
        {
            return;
        }
        position = transform.position;
        now = itterateTime;
        // Squared distances avoid a square root. The newest section is at index 0, so another is
        // added only after moving beyond minDistance from it.
        if (sections.Count == 0 || (sections[0].point - position).sqrMagnitude > minDistance * minDistance)
        {
            TronTrailSection section = new TronTrailSection();
            section.point = position;
            if (alwaysUp)
            {
                section.upDir = Vector3.up;
            }
            else
            {
                section.upDir = transform.TransformDirection(Vector3.up);
            }

            section.time = now;

            sections.Insert(0, section);
        }
    }

    void OnPreRender()
    {
     
    }

    public void ClearTrail()
    {
        desiredTime = 0;
        time = 0;
        if (mesh != null)
        {
            mesh.Clear();
            sections.Clear();
        }
    }

    private void RunAnimations()
    {
        if (t > 0.0F)
        {
            veulerAngles = gameObject.transform.eulerAngles;
            vposition = gameObject.transform.position;

            // Timestamps spread back over the last t seconds. The transform does not move within
            // this loop, so at most the first sub-step can add a section.
            while (tempT < t)
            {
                tempT += animationIncrement;

                m = tempT / t;

                Itterate(Time.time - t + tempT);

            }

            // The overshoot past t carries into the next frame; tempT of 0.0105 leaves 0.0005.
            tempT -= t;

            vlastPosition = vposition;

            vlastEulerAngles = veulerAngles;
        }
    }


}
