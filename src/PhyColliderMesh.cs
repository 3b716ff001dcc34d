/*
 * Plain data for one obstacle collider as ColliderData reads it: name, type, position, angle and
 * wall planes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// all the data of a collider
/// </summary>
public class PhyColliderMesh
{
    public int _dType;
    public string _strName;
    public Vector3 _vecPoint;
    public Vector3 _vecAngle;
    public List<ColliderPlane> _listTotalPlanes; //all the planes
}
