/*
 * A collision rectangle on the XZ plane: m_rect spans world X (x, width) and world Z (y, height),
 * turned by m_fAngle degrees about the Y axis around m_vec3Center, like the obstacle's model.
 */
using UnityEngine;

public class Rectangle
{
    //绕Y轴的旋转角度
    public float m_fAngle;

    //旋转中心
    public Vector3 m_vec3Center;

    //未旋转时的范围
    public Rect m_rect;
}
