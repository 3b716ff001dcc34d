/*
 * Moves the fighter while the move behaviour is active, choosing between two modes each frame by
 * MainEntry.MoveByServer. In server mode the fighter is pulled toward the server target position
 * at a catch-up rate that depends on the gap. When close enough it snaps onto the target and
 * clears the move direction. In client mode it advances along the direction stored in the tree
 * data.
 */
using UnityEngine;

public class BHTreeMoveSequence : BHTreeSquenceBase {

    /// <summary>
    /// 当前服务器同步的位置
    /// </summary>
    private Vector3 _vectNetPos;

    private Vector3 _vectCurPos;

    private float _flSqrDistance;

    private Vector3 _lastMoveDir = Vector3.zero;
    private Vector3 _veloce = Vector3.zero;


    public BHTreeMoveSequence(Fighter fighter) : base(fighter)
    {

    }

    public override void OnBegin()
    {
        base.OnBegin();
        _fighter.PlayAction(ActionState.RUN);

        _lastMoveDir = Vector3.zero;
        // One step runs immediately on begin, so motion starts in the same frame as the RUN
        // action.
        if (MainEntry.MoveByServer)
        {
            DoMove();
        }
        else
        {
            DoClientMove();
        }
    }

    private void DoMove()
    {
        _vectNetPos = _fighter.BHTreeData.m_vectSvrTargetPos;
        _vectCurPos = _fighter.Position;

        // The stored value is the plain distance, not its square; the thresholds below compare
        // against it.
        _flSqrDistance = Vector3.Distance(_vectCurPos, _vectNetPos);

        // When nearly at the target and the server has not stopped, the target is pushed one frame
        // of MoveSpeed further along the current heading, so the fighter keeps running instead of
        // settling.
        if(_flSqrDistance < 0.1f && !_fighter.BHTreeData.m_blSrvStop)
        {
            //方向
            Vector3 dirTemp = (_vectNetPos - _vectCurPos).normalized;

            _vectNetPos += dirTemp * _fighter.MoveSpeed * Time.deltaTime;
            _fighter.BHTreeData.m_vectSvrTargetPos = _vectNetPos;

            _flSqrDistance = Vector3.Distance(_vectCurPos, _vectNetPos);
        }

        // Vector3.Lerp clamps its factor to 1. For gaps over 100, a dt of 0.016 moves 80% of the
        // way, and any dt of 0.02 or more snaps.
        if (_flSqrDistance > 100f)
        {
            _fighter.Position = Vector3.Lerp(_vectCurPos, _vectNetPos, 50 * Time.deltaTime);
        }
        else if (_flSqrDistance > 50f)
        {
            _fighter.Position = Vector3.Lerp(_vectCurPos, _vectNetPos, 25 * Time.deltaTime);
        }
        else if (_flSqrDistance > 0.1f)
        {
            _fighter.Position = Vector3.Lerp(_vectCurPos, _vectNetPos, _fighter.BHTreeData.m_fMoveSpeed * Time.deltaTime);
        }
        else if(_flSqrDistance > 0.02f)
        {
            // Speed shrinks in proportion to the gap, with a floor of 6: speed 10 at gap 0.08
            // becomes 8, while gap 0.05 gives 5, which is raised to 6. The reduced value is stored
            // back, so it carries into later frames.
            _fighter.BHTreeData.m_fMoveSpeed = _flSqrDistance / 0.1f * _fighter.BHTreeData.m_fMoveSpeed;

            if (_fighter.BHTreeData.m_fMoveSpeed < 6f)
            {
                _fighter.BHTreeData.m_fMoveSpeed = 6f;
            }

            _fighter.Position = Vector3.Lerp(_vectCurPos, _vectNetPos, _fighter.BHTreeData.m_fMoveSpeed * Time.deltaTime);
        }
        else
        {
            // Within 0.02 the fighter snaps onto the target, and Stop zeroes the move direction,
            // which ends IsMoving.
            _fighter.Position = _vectNetPos;
            _fighter.BHTreeData.Stop();
        }
    }

    //客户端移动逻辑
    public void DoClientMove()
    {
        // The collision direction replaces the normal one while the server collision flag is set.
        // For example, direction (1,0,0), MoveSpeed 5 and dt 0.02 move the fighter 0.1 units.
        _lastMoveDir = _fighter.BHTreeData.m_blIsSrvCollision ? _fighter.BHTreeData.m_vectCollisionMoveDir : _fighter.BHTreeData.m_vectNormalMoveDir;
        _fighter.Position += (_lastMoveDir *Time.deltaTime * _fighter.MoveSpeed);
    }
    public override void Update()
    {
        base.Update();
        if (MainEntry.MoveByServer)
        {
            DoMove();
        }
        else
        {
            DoClientMove();
        }
    }

}
