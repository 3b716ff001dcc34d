/*
 * Runs the hero's collision checks, map borders first and then nearby obstacles, and skips them
 * while movement comes from the server. Init takes the borders from the grid and the obstacles
 * from the XML named after the map id. Clear must run before a second Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollisionCheckMgr
{
   public ColliderUnit m_ColliderUnit;
   public ColliderScene m_ColliderScene;


   public CollisionCheckMgr()
   {
       m_ColliderUnit = ColliderUnit.Instance;
       m_ColliderScene = new ColliderScene();
   }

   private static CollisionCheckMgr m_instance = null;
   public static CollisionCheckMgr Instance
   {
       get
       {
           if (m_instance == null)
           {
               m_instance = new CollisionCheckMgr();
           }
           return m_instance;
       }
   }


   public void Update()
   {
       if (!MainEntry.MoveByServer)
       {
           TestHero();
       }
   }

   private void TestHero()
   {
       if (SceneManager.Instance.m_hero == null || SceneManager.Instance.m_hero.BHTreeData == null) { return; }
       bool isColliderScene = m_ColliderScene.CheckScene(SceneManager.Instance.m_hero);

       // Without a border hit, the collision direction restarts from the raw move direction, so
       // the obstacle check never starts from a stale value.
       if (!isColliderScene)
       {
           SceneManager.Instance.m_hero.BHTreeData.m_vectCollisionMoveDir = SceneManager.Instance.m_hero.BHTreeData.m_vectNormalMoveDir;
       }

       List<int> indexs = SceneInterface.Instance.GetNearNodes(SceneManager.Instance.m_hero.m_cellX, SceneManager.Instance.m_hero.m_cellZ);

       // Passing isColliderScene keeps the obstacle check from clearing a border hit when no
       // obstacle is touched.
       m_ColliderUnit.CheckCollider(indexs, SceneManager.Instance.m_hero, isColliderScene);
   }





   public void Clear()
   {
       m_ColliderUnit.Clear();
       m_ColliderScene.Clear();
   }


   public void Init()
   {
       m_ColliderScene.Init(SceneInterface.Instance.GridData);
       m_ColliderUnit.Init(BallCmdModel.Instance.MapID.ToString());
   }
}
