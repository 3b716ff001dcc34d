/*
 * Lazily created singleton whose Update drives the hero's collision pass through
 * CollisionCheckMgr; its move methods resolve a fighter by id through SceneManager.
 */
using UnityEngine;

public class SrvMoveMgr
{

    #region 初始化

    public SrvMoveMgr() { }

    private static SrvMoveMgr m_instance = null;
    public static SrvMoveMgr Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SrvMoveMgr();
            }

            return m_instance;
        }
    }


    public void OnSendSrvMove(ulong id, Vector3 dir, float fSpeed)
    {
        Fighter fighter = SceneManager.Instance.FindFighterByID(id);
        if (fighter != null)
        {
          

        }
    }

    public void OnRecvMovePlayer(ulong id, Vector3 dir, float fSpeed)
    {
        Fighter fighter = SceneManager.Instance.FindFighterByID(id);
        if (fighter != null)
        {
           
        }
    }

    public Vector3 OnGetNewDir(ulong id)
    {
        return Vector3.zero;
    }




    public void Update()
    {
        // Each call runs one full collision pass for the hero.
        CollisionCheckMgr.Instance.Update();
    }
    public void Clear()
    {
       
    }
	
	
    #endregion
}
