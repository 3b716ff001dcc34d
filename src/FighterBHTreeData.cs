/*
 * Holds the movement and death state that the behaviour tree reads. The selectors test m_blIsDead
 * and IsMoving, and the move sequence reads the directions, the server target and m_fMoveSpeed.
 * SetMoveData and SetClientMoveData feed this state, Stop clears only the direction, and ReLife
 * clears both death and direction.
 */
using UnityEngine;

public class FighterBHTreeData
{

    public bool m_blIsDead
    {
        get;
        private set;
    }
    //服务器计算的正常移动方向
    public UnityEngine.Vector3 m_vectNormalMoveDir
    {
        get;
        private set;
    }

    public bool m_blIsSrvCollision
    {
        get;
        set;
    }

    public UnityEngine.Vector3 m_vectCollisionMoveDir
    {
        get;
        set;
    }
    //客户端服务器同步的位置
    public UnityEngine.Vector3 m_vectSvrTargetPos
    {
        get;
        set;
    }

    public bool m_blSrvStop
    {
        get;
        private set;
    }

    public float m_fMoveSpeed = 6.0f;

    public void SetMoveData(UnityEngine.Vector3 moveDir, UnityEngine.Vector3 targetPos, bool isStop)
    {
        if(!isStop)
        {
            m_vectNormalMoveDir = moveDir;
            m_blSrvStop = false;
        }
        else
        {
            // A stop keeps the previous direction, so the fighter stays moving until the
            // server-mode move step reaches the target and calls Stop.
            m_blSrvStop = true;
        }
   
        m_vectSvrTargetPos = targetPos;
    }
    public void SetClientMoveData(UnityEngine.Vector3 dir)
    {
        m_vectNormalMoveDir = dir;
    }

    public void Stop()
    {
        m_vectNormalMoveDir = Vector3.zero;
    }

    public void SetDead()
    {
        m_blIsDead = true;
    }

    public void ReLife()
    {
        m_blIsDead = false;
        m_vectNormalMoveDir = Vector3.zero;
    }

    public bool IsMoving
    {
        get
        {
            // Vector3.Equals compares components exactly, so any nonzero component, however small,
            // counts as moving.
            return !object.Equals(m_vectNormalMoveDir, UnityEngine.Vector3.zero);
        }
    }

    private bool _blRunTimeInMobile = true;
    public FighterBHTreeData()
    {
        m_vectSvrTargetPos = UnityEngine.Vector3.zero;

        // True only on Android and iOS players.
        _blRunTimeInMobile = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
    }
}
