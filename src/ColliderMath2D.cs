/*
 * Collision maths on the XZ plane (y is ignored): point to segment distance, sliding a move along
 * a wall, a circle against a turned rectangle, and the wall normal a move pushes into.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColliderMath2D
{
    //点到线段的最短距离
    public static float MinDistance_0(Vector3 p0, Vector3 p1, Vector3 point)
    {
        Vector3 a = new Vector3(p0.x, 0, p0.z);
        Vector3 ab = new Vector3(p1.x, 0, p1.z) - a;
        Vector3 p = new Vector3(point.x, 0, point.z);
        float t = ab.sqrMagnitude > 0 ? Mathf.Clamp01(Vector3.Dot(p - a, ab) / ab.sqrMagnitude) : 0;
        return Vector3.Distance(p, a + ab * t);
    }

    //沿墙滑动:去掉移动方向中垂直于墙的部分
    public static Vector3 MoveVec(Vector3 dir, Vector3 normal)
    {
        Vector3 slide = dir - Vector3.Dot(dir, normal) * normal;
        slide.y = 0;
        return slide;
    }

    //圆和绕中心旋转m_fAngle度的矩形是否相交
    public static bool CirToRectangleCollider(Circle cir, Rectangle rect)
    {
        // Turn the circle's centre back by the angle into the rectangle's own frame (a model turned
        // by a about Y sends local (x,z) to (x*cos+z*sin, -x*sin+z*cos)), then clamp it to the rect.
        float rad = rect.m_fAngle * Mathf.Deg2Rad;
        float cos = Mathf.Cos(rad);
        float sin = Mathf.Sin(rad);
        float dx = cir.m_vec3Center.x - rect.m_vec3Center.x;
        float dz = cir.m_vec3Center.z - rect.m_vec3Center.z;
        float x = rect.m_vec3Center.x + dx * cos - dz * sin;
        float z = rect.m_vec3Center.z + dx * sin + dz * cos;
        float nearX = Mathf.Clamp(x, rect.m_rect.x, rect.m_rect.x + rect.m_rect.width);
        float nearZ = Mathf.Clamp(z, rect.m_rect.y, rect.m_rect.y + rect.m_rect.height);
        return (x - nearX) * (x - nearX) + (z - nearZ) * (z - nearZ) < cir.m_fRadius * cir.m_fRadius;
    }

    // The normal of the wall nearest the circle's centre when moveDir pushes into that wall;
    // Vector3.zero otherwise. Plane points are world positions, so the rectangle's centre is not
    // needed.
    public static Vector3 NearestNormal(List<ColliderPlane> planes, Vector3 moveDir, Vector3 cirCenter, Vector3 rectCenter)
    {
        ColliderPlane nearest = null;
        float minDis = float.MaxValue;
        foreach (ColliderPlane plane in planes)
        {
            float dis = MinDistance_0(plane._vec_0, plane._vec_1, cirCenter);
            if (dis < minDis)
            {
                minDis = dis;
                nearest = plane;
            }
        }
        if (nearest == null || Vector3.Dot(nearest._vecNormal, moveDir) >= 0)
        {
            return Vector3.zero;
        }
        return nearest._vecNormal;
    }
}
