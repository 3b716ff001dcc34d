/*
 * A collision circle on the XZ plane: its centre, its radius and the way its owner moves.
 */
using UnityEngine;

public class Circle
{
    //圆心
    public Vector3 m_vec3Center;

    //半径
    public float m_fRadius;

    //移动方向
    public Vector3 way;
}
