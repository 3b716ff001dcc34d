/*
 * Keeps the hero inside the map rectangle taken from MapGridData, which is stored as four wall
 * segments whose normals point into the playfield. Each check gathers the walls within the
 * fighter's radius. It then bends or stops the move direction against each wall the fighter pushes
 * into and writes the result through ColliderInterface.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColliderScene
{
    private List<ColliderPlane> _sceneList; //the scene's planes
    private List<ColliderPlane> _checkList; //the planes that is ready to checked

    private Vector3 _dir; //move dir
    private bool _isCollider;


    public ColliderScene()
    {
        _sceneList = new List<ColliderPlane>();
        _checkList = new List<ColliderPlane>();
        _dir = Vector3.zero;
    }

    public void Init(MapGridData gridData)
    {
        if (gridData != null)
        {
            // Corners sit half a cell outside the grid, with rows running toward negative Z:
            // startX 0, startZ 0, 10 cols and 8 rows give (-0.5,0.5), (9.5,0.5), (9.5,-7.5) and
            // (-0.5,-7.5). Init only appends, so Clear must run before a second Init.
            float mixX = gridData.m_startX - 0.5f;
            float mixZ = gridData.m_startZ + 0.5f;
            Vector3 leftUp = new Vector3(mixX, 0, mixZ);
            Vector3 rightUp = new Vector3(mixX + gridData.m_cols, 0, mixZ);
            Vector3 rightDown = new Vector3(mixX + gridData.m_cols, 0, mixZ - gridData.m_rows);
            Vector3 leftDown = new Vector3(mixX, 0, mixZ - gridData.m_rows);

            _sceneList.Add(CreatePlane(leftUp, rightUp));
            _sceneList.Add(CreatePlane(rightUp, rightDown));
            _sceneList.Add(CreatePlane(rightDown, leftDown));
            _sceneList.Add(CreatePlane(leftDown, leftUp));
        }
    }

    //calculate the normal
    private ColliderPlane CreatePlane(Vector3 p1, Vector3 p2)
    {
        ColliderPlane plane = new ColliderPlane();
        Vector3 p3 = p1 + Vector3.up;
        // For this clockwise order, Cross(up, edge) faces inward: leftUp to rightUp runs along +X
        // and gives (0,0,-1).
        plane._vecNormal = Vector3.Cross(p3 - p1, p2 - p1).normalized;
        plane._vec_0 = p1;
        plane._vec_1 = p2;

        return plane;
    }

    private bool CheckSceneSide(ColliderPlane plane, Fighter fighter)
    {
        return ColliderMath2D.MinDistance_0(plane._vec_0, plane._vec_1, fighter.Transform.position) < fighter.Radius;
    }


    //test the distance between the fighter and the plane, when (dis < radius), the fighter is collider with the platform
    public bool CheckScene(Fighter fighter)
    {
        if (null == _sceneList || (0 == _sceneList.Count)) { return false; }

        _checkList.Clear();
        for (int i = 0; i < _sceneList.Count; i++)
        {
            if (CheckSceneSide(_sceneList[i], fighter))
            {
                _checkList.Add(_sceneList[i]);
            }
        }

        _dir = fighter.BHTreeData.m_vectNormalMoveDir;
        // With no nearby wall or no input, the fighter's collision data stays untouched.
        if (_checkList.Count == 0 || _dir.Equals(Vector3.zero))
        {
            return false;
        }

        _isCollider = false;
        //collider with every plane
        for (int i = 0; i < _checkList.Count; i++)
        {
            // A positive dot means the move heads into the wall. Within 10 degrees of head-on, as
            // dir (0,0,1) against normal (0,0,-1), the move stops; otherwise MoveVec reshapes it.
            // Each wall starts from the already adjusted _dir, so at a corner both walls apply.
            if (Vector3.Dot(_checkList[i]._vecNormal, -_dir) > 0)
            {
                if (Vector3.Angle(_checkList[i]._vecNormal, -_dir) >= 10.0f)
                {
                    _dir = ColliderMath2D.MoveVec(_dir, _checkList[i]._vecNormal);
                }
                else
                {
                    _dir = Vector3.zero;
                }
                _isCollider = true;
            }
        }
        ColliderInterface.Instance.SetCollider(fighter, _isCollider, _dir);
        return _isCollider;
    }




    public void Clear()
    {
        _sceneList.Clear();
        _checkList.Clear();
        _dir = Vector3.zero;
    }
}
