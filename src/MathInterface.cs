/*
 * Lazily created singleton offering two geometric tests.
 */
using UnityEngine;

public class MathInterface
{
   static MathInterface m_instance=null;
   public static MathInterface Instance
   {
	  get{
	  	 if(m_instance==null)
		 {
		 	m_instance=new MathInterface();
		 }
		 return m_instance;
	  }
   }
   
   /// <summary>
   /// 判断2个圆是否在r0的范围内
   /// </summary>
   public bool IsInRangeCircle(Circle circle1,Circle circle2,float r0)
   {
		float distance=Vector3.Distance(circle1.m_vec3Center,circle2.m_vec3Center);
		float distance1=circle1.m_fRadius+circle2.m_fRadius+r0;
		// True when the centre distance is under both radii plus r0 but over 0.5; radii 1 and 2
		// with an r0 of 0.5 accept distances strictly between 0.5 and 3.5.
		if(distance<distance1&&distance>0.5f)
		{
			return true;
		}
		return false;
   }
   /// <summary>
   /// 目标点是否在角色前面
   /// </summary>
   public bool IsInAngleForward(float angle,Vector3 forward,Vector3 pos, Circle circle)
   {
        Vector3 posA = (circle.m_vec3Center - pos);
        // Vector3.Angle is unsigned, so the test is a cone of half-width angle/2 around forward;
        // only the circle's centre is used.
        float result=Vector3.Angle(posA, forward);
        float tempAngle=angle/2;
        if(result<tempAngle)
        {
          return true;
        }
        return false;
    }		
}
