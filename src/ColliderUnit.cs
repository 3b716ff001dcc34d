/*
 * Checks the hero against obstacle meshes in nearby grid nodes. Each mesh is a 1x1 square at its
 * point, rotated by the angle configured for the NPC at that node. Nodes are checked in order, and
 * each one adjusts the direction left by the one before. Vector3.one passes between the helpers as
 * the "no hit" result, and the final direction reaches the fighter through ColliderInterface.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColliderUnit : Singleton<ColliderUnit> 
{
    public ColliderData m_ColliderData;

    public ColliderUnit()
    {
        m_ColliderData = new ColliderData();
    }




    public bool CheckCollider(List<int> nodeIndexs, Fighter fighter, bool isColliderScene)
    {
        if (fighter == null) { return false; }
        // When isColliderScene is true, these exits leave the border result from ColliderScene in
        // place.
        if (nodeIndexs == null || nodeIndexs.Count == 0|| 0 == m_ColliderData.DicMsg.Count || Vector3.zero == fighter.BHTreeData.m_vectCollisionMoveDir)
        {
            if (!isColliderScene)
            {
                ColliderInterface.Instance.SetCollider(fighter, false, Vector3.zero);
            }
            return false;
        }

        // Starts from the collision direction the border check may already have bent, so obstacles
        // refine that result.
        Vector3 realColliderVec = fighter.BHTreeData.m_vectCollisionMoveDir;
        Vector3 rtn = Vector3.zero;
        bool isCollider = false;

        foreach (int index in nodeIndexs)
        {
            rtn = CheckAstarCollider(index, fighter, realColliderVec);
            // Any value other than Vector3.one, zero included, counts as a hit and becomes the
            // input for the next node.
            if (!rtn.Equals(Vector3.one))
            {
                realColliderVec = rtn;
                if (!isCollider)
                {
                    isCollider = true;
                }
            }
        }

        if (isCollider)
        {
            // A zero direction stays zero when normalized, so a full stop survives.
            ColliderInterface.Instance.SetCollider(fighter, isCollider, realColliderVec.normalized);
        }
        else
        {
            if (!isColliderScene)
            {
                ColliderInterface.Instance.SetCollider(fighter, false, Vector3.zero);
            }
        }
        return isCollider;
    }



    //对于每一个AStar格子，检测它和主角的碰撞
    private Vector3 CheckAstarCollider(int index, Fighter fighter, Vector3 dir)
    {
        Vector3 tpVec = Vector3.zero;
        Vector3 rtnVec = Vector3.one;

        // A node counts only when it has both a mesh and an NPC, because the NPC supplies the
        // rotation.
        if (!m_ColliderData.DicMsg.ContainsKey(index) || !SceneManager.Instance.NPCDic.ContainsKey(index))
        {
            return rtnVec;
        }

        Circle cir = new Circle();
        cir.m_fRadius = fighter.Radius;
        cir.m_vec3Center = fighter.Transform.position;
        cir.way = fighter.BHTreeData.m_vectNormalMoveDir;

        Npc npc = SceneManager.Instance.NPCDic[index];
        Rectangle rect = new Rectangle();
        rect.m_fAngle = npc._Info._npcConfig.RotAngle;
        rect.m_vec3Center = m_ColliderData.DicMsg[index]._vecPoint;
		rect.m_rect=new Rect();
        // The Rect spans one unit around the mesh point in X and Z: a point at (3,0,7) gives x
        // from 2.5 to 3.5 and y from 6.5 to 7.5.
        rect.m_rect.x = m_ColliderData.DicMsg[index]._vecPoint.x - 0.5f;
        rect.m_rect.y = m_ColliderData.DicMsg[index]._vecPoint.z - 0.5f;
        rect.m_rect.width = 1.0f;
        rect.m_rect.height = 1.0f;

        if (ColliderMath2D.CirToRectangleCollider(cir, rect))
        {
            tpVec = ColliderMath2D.NearestNormal(m_ColliderData.DicMsg[index]._listTotalPlanes, dir, cir.m_vec3Center, rect.m_vec3Center);
            // A zero normal from NearestNormal keeps the "no hit" result.
            if (!tpVec.Equals(Vector3.zero))
            {
                rtnVec = OnGetRoundMove(cir.m_vec3Center, rect.m_vec3Center, dir, tpVec);
            }
        }
        return rtnVec;
    }

    private Vector3 OnGetRoundMove(Vector3 cirCenter, Vector3 regCenter, Vector3 moveDir, Vector3 normal)
    {
        Vector3 realMoveDir = Vector3.one;
        Vector3 roundDir = cirCenter - regCenter;
        roundDir.Normalize();
        // if there's no collider between the roundDir and the normal, return the move dir
        float angle = Vector3.Angle(roundDir, normal);
        // roundDir points from the obstacle to the fighter. Beyond 20 degrees from the normal, the
        // fighter is steered around the obstacle: moveDir (1,0,0) with roundDir (0,0,1) gives
        // about (0.894,0,0.447) before MoveVec. Otherwise, under 10 degrees from head-on, the move
        // stops.
        if (angle > 20.0f)
        {
            Vector3 newDir = 2.0f * moveDir + roundDir;
            newDir.Normalize();
            realMoveDir = ColliderMath2D.MoveVec(newDir, normal);
        }
        else
        {
            //test the move dir and the normal if they're collider
            if (Vector3.Angle(normal, -moveDir) >= 10.0f)
            {
                realMoveDir = ColliderMath2D.MoveVec(moveDir, normal);
            }
            else
            {
                realMoveDir = Vector3.zero;
            }
        }
        return realMoveDir;
    }





    public void Init(string name)
    {
        m_ColliderData.LoadXml(name);
    }

    public void Clear()
    {
        m_ColliderData.Clear();
    }


    public void Delete(int index)
    {
        m_ColliderData.Delete(index);
    }
}
