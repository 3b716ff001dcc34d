/*
 * Writes a collision result to the fighter; without a collision, dir is ignored and the normal
 * move direction is used.
 */
using UnityEngine;

public class ColliderInterface : Singleton<ColliderInterface> 
{


    public ColliderInterface() { }


    public void SetCollider(Fighter fighter, bool isCollider, Vector3 dir)
    {
        fighter.BHTreeData.m_blIsSrvCollision = isCollider;
        fighter.BHTreeData.m_vectCollisionMoveDir = isCollider ? dir : fighter.BHTreeData.m_vectNormalMoveDir;
    }

}
