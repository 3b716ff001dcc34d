/*
 * Trail sections and a blade trail that builds its own mesh. TronTrailSection records a world
 * point, the up direction that sets the trail's width and a timestamp. BladeSwoochGenerater
 * prepends sections through Itterate as the object moves. UpdateTrail, called with the current
 * time, shrinks the trail length, drops expired sections and rebuilds a strip mesh with two
 * vertices per section in the object's local space.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
class TronTrailSection
{
	public Vector3 point;
	public Vector3 upDir;
	public float time;
	
	public TronTrailSection()
	{
		
	}
	
	public TronTrailSection(Vector3 p,float t)
	{
		point = p;
		time = t;
	}
};

public class BladeSwoochGenerater : MonoBehaviour
{
	public int m_ID;
    public string m_sName=string.Empty;
	List<TronTrailSection> sections = new List<TronTrailSection>();
	public float height = 2;
	public float time = 2;
	public float minDistance = 0.1f;
	public float timeTransitionSpeed=1;
	public float desiredTime=2;
	public bool alwaysUp = false;
	public Color startColor = Color.white;
	public Color endColor = new Color(1,1,1,0);
	public Material trailMaterial;
	
	Vector3 position;
	float now;
	TronTrailSection currentSection;
	Matrix4x4 localSpaceTransform;
	Mesh mesh;
	Vector3[] vertices;
	Color[] colors;
	Vector2[] uv;
    MeshRenderer meshRenderer;
    public bool m_bIsDead = false;
    private float m_currTime = 0;
    public float m_preTime = 0.5f;

	void Start ()
	{
	}
	
	void Update ()
	{
	}
	
	void Awake(){
		// Both a MeshFilter and a MeshRenderer must already be on the object; unlike
		// BladeSwoochShort, nothing is added here.
		MeshFilter meshFilter = GetComponent(typeof(MeshFilter)) as MeshFilter;
		mesh = meshFilter.mesh;
		meshRenderer = GetComponent(typeof(MeshRenderer)) as MeshRenderer;
		trailMaterial = meshRenderer.material;
	}
	public void StartTrail( float timeToTweenTo,float fadeInTime)
	{
	
		desiredTime=timeToTweenTo;
		if(time!=desiredTime)
		{
			timeTransitionSpeed=Mathf.Abs(desiredTime-time)/fadeInTime;
		}
		if(time<=0)
		{
			time=0.01f;
		}
	}
    public void SetTime(float trailTime,float timeToTweenTo,float tweenSpeed)
    {
        time = trailTime;
        desiredTime = timeToTweenTo;
        timeTransitionSpeed = tweenSpeed;
        if (time <= 0)
        {
            m_bIsDead = true;
        }
    }
	public void FadeOut(float fadeTime)
	{
		desiredTime=0;
		if(time>0)
		{
			timeTransitionSpeed=time/fadeTime;
		}
	} 
	
	public void SetTrailColor(Color color){
      trailMaterial.SetColor("_TintColor",color);
	}
	
	public void Itterate(float itterateTime )
	{
        if (m_currTime < m_preTime)
        {
            return;
        }
        position = transform.position;
		now = itterateTime;
		// The newest section sits at index 0, so a new one is added only after moving beyond
		// minDistance from it.
		if(sections.Count==0||(sections[0].point-position).sqrMagnitude>minDistance*minDistance)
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
	
	public void UpdateTrail(float currentTime,float deltaTime){
        // Warm-up clock: nothing is built until m_preTime seconds of updates have passed.
        m_currTime += Time.deltaTime;
        if (m_currTime < m_preTime)
        {
            return;
        }
      mesh.Clear();
	  // The length shrinks by timeTransitionSpeed per second; reaching zero clears every section,
	  // so the method then returns at the count check below.
	  time-=Time.deltaTime*timeTransitionSpeed;
	  if (time<=0)
	  {
	  	ClearTrail();
	  }
	   // The oldest sections are at the end, so expired ones are trimmed from the tail while older
	   // than currentTime minus the length.
	   while (sections.Count>0&&currentTime>sections[sections.Count-1].time + time)	
	  {
	  	sections.RemoveAt(sections.Count-1);	
	  }
	  
	  // A strip needs at least two sections to form one quad.
	  if (sections.Count<2)
	  {
	  	return;	
	  }
			
	  vertices = new Vector3[sections.Count * 2];
	  colors = new Color[sections.Count*2];
	  uv = new Vector2[sections.Count*2];
					
	  currentSection = sections[0];
	  // Section points are world positions; they are converted so the mesh, drawn with this
	  // transform, lands back on them.
	  localSpaceTransform = transform.worldToLocalMatrix;
		
	  for (int i=0;i<sections.Count;i++)
	  {
		  currentSection = sections[i]; 
		 float lerp = 0.0f;
		 if (i != 0)
		 {
			 // Age as a fraction of the length, with the newest section pinned at 0; a length of 2
			 // and an age of 0.5 give 0.25 for both the UV x value and the start-to-end colour.
			 lerp = Mathf.Clamp01((currentTime-currentSection.time)/time);	
		 }	 
		 Vector3 side = currentSection.upDir;
		 vertices[i * 2] = localSpaceTransform.MultiplyPoint(currentSection.point);
		 vertices[i*2+1]=localSpaceTransform.MultiplyPoint(currentSection.point+side*height);

		 uv[i*2] = new Vector2(lerp,0);
		 uv[i*2+1] = new Vector2(lerp,1);
		 
		 Color lerpColor = Color.Lerp(startColor,endColor,lerp);
		 
		 colors[i*2] = lerpColor;
		 colors[i*2+1] = lerpColor;
	  }
	  
	  // Two triangles per adjacent pair of sections; 3 sections give 6 vertices and 12 indices,
	  // with the first quad made of 0,1,2 and 2,1,3.
	  int[] triangles = new int[(sections.Count-1)*2*3];
	  for (int i=0;i<triangles.Length/6;i++)
	  {
		triangles[i*6+0] = i*2+0;
		triangles[i*6+1] = i*2+1;
		triangles[i*6+2] = i*2+2;
		triangles[i*6+3] = i*2+2;
		triangles[i*6+4] = i*2+1;
		triangles[i*6+5] = i*2+3;
	  }
	  // Vertices are set before triangles so the indices are within range; the earlier Clear has
	  // already removed the old triangles.
	  mesh.vertices = vertices;
	  mesh.colors = colors;
	  mesh.uv = uv;
	  mesh.triangles = triangles;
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
}
