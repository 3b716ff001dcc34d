/*
 * One collision wall: a segment from _vec_0 to _vec_1 with its surface normal.
 */
using UnityEngine;

public class ColliderPlane
{
    public Vector3 _vecNormal;  //the normal of the surface
    public Vector3 _vec_0;      //the start point of the surface
    public Vector3 _vec_1;      //the end point of the surface
   
    public ColliderPlane() { }
}
