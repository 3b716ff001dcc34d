/*
 * On-screen joystick plus keyboard input for the hero. NGUI press and drag callbacks move the knob
 * StickTF, clamped to a radius. Each frame, Update turns the knob offset or the W, A, S and D keys
 * into a direction on the X-Z plane. When that direction changes enough, it is sent out at most
 * about every 0.05 seconds: either as a server move request snapped to an axis within 5 degrees,
 * or as client move data on the hero. The press and drag handlers and Update do nothing while the
 * hero is missing, loading or dead.
 */
using UnityEngine;

public class UITouchControl : MonoBehaviour
{
    public static UITouchControl Instance { get; private set; }

    /// <summary>
    /// Overwritten to 150 in Start, so a default or inspector value has no effect after startup.
    /// </summary>
    public float MaxLength = 200;
    public Transform StickTF;
    public UIPanel mUIPanel;
    private float SqrMaxLength;
    /// <summary>
    /// Component of the diagonal directions; 0.8 on two axes gives a vector of length about 1.13.
    /// </summary>
    const float speedA = 0.8f;

    /// <summary>
    /// The last direction actually sent. It is updated only when a send happens, so a change held
    /// back by the time gate is still detected next frame.
    /// </summary>
    Vector3 _lastJoystickDir = Vector3.zero;

    float _fltIngoreAngle = 5.0f;
    /// <summary>
    /// Set on release, drag end, hero death or leaving the Mask object. While it is set, OnDrag
    /// ignores movement until the next press clears it.
    /// </summary>
    bool _isDragOut = false;
    float _timeOffset = 0f;
    Vector3 _vectJoyStickDir = Vector3.zero;
    //上下左右
    Vector3 _vectUpDir = new Vector3(0, 0, 1);
    Vector3 _vectDownDir = new Vector3(0, 0, -1);
    Vector3 _vectRightDir = new Vector3(1, 0, 0);
    Vector3 _vectLeftDir = new Vector3(-1, 0, 0);

    Vector3 _vectUpRightDir = new Vector3(speedA, 0, speedA);
    Vector3 _vectRightDownDir = new Vector3(speedA, 0, -speedA);
    Vector3 _vectDownLeftDir = new Vector3(-speedA, 0, -speedA);
    Vector3 _vectLeftUpDir = new Vector3(-speedA, 0, speedA);

    /// <summary>
    /// True only while a drag is updating the knob; it makes the knob take priority over the keys
    /// in CheckPlayerMoveDir.
    /// </summary>
    bool _blIsDraging = false;

    public void Start()
    {
        MaxLength = 150f;
        SqrMaxLength = MaxLength * MaxLength;
        Instance = this;
    }

    public void OnEnable()
    {
        if (null != StickTF)
        {
            StickTF.localPosition = Vector3.zero;
        }
        _blIsDraging = false;
        _vectJoyStickDir = Vector3.zero;
    }

    public void OnHeroDead()
    {
        _blIsDraging = false;
        _isDragOut = true;
        StickTF.localPosition = Vector3.zero;
    }

    public void OnPress(bool ispress)
    {
        if (!OperationValid)
        {
            return;
        }
        if (ispress)
        {
            _blIsDraging = false;
            StickTF.localPosition = Vector3.zero;
            // z is zeroed here and in OnDrag, so the knob, placed at this world point, keeps z at
            // 0.
            UICamera.lastWorldPosition.z = 0;
            _isDragOut = false;
        }
        else
        {
            _blIsDraging = false;
            StickTF.localPosition = Vector3.zero;
            _isDragOut = true;
        }
    }

    public void OnDrag(Vector2 delta)
    {
        if (!OperationValid)
        {
            return;
        }
        if (_isDragOut)
        {
            return;
        }
        _blIsDraging = true;
        UICamera.lastWorldPosition.z = 0;
        // The knob jumps to the touch point, then is pulled back onto the circle of radius
        // MaxLength if it lies beyond it. For example, a local offset of (300, 0, 0) has
        // sqrMagnitude 90000, above 22500, and becomes (150, 0, 0).
        StickTF.position = UICamera.lastWorldPosition;
        if (StickTF.localPosition.sqrMagnitude > SqrMaxLength)
        {
            StickTF.localPosition = StickTF.localPosition.normalized * MaxLength;
        }
    }

    public void OnDragOver()
    {
        if (!OperationValid)
        {
            return;
        }
        _blIsDraging = false;
    }

    public void OnDragEnd()
    {
        if (!OperationValid)
        {
            return;
        }
        _blIsDraging = false;
        _isDragOut = true;
        _vectJoyStickDir = Vector3.zero;
        StickTF.localPosition = Vector3.zero;
    }

    public void OnDragOut(GameObject go)
    {
        if (!OperationValid)
        {
            return;
        }
        // Only leaving the object named Mask ends the drag until the next press. Leaving any other
        // object just recentres the knob and zeroes the direction, and a later OnDrag can move the
        // knob again.
        if (go.name == "Mask")
        {
            _isDragOut = true;
        }
        _blIsDraging = false;
        _vectJoyStickDir = Vector3.zero;
        StickTF.localPosition = Vector3.zero;
    }

    public void OnClick()
    {
        if (!OperationValid)
        {
            return;
        }
        _blIsDraging = false;
        _vectJoyStickDir = Vector3.zero;
        StickTF.localPosition = Vector3.zero;
    }


    private float CalcVectorAngle(Vector3 a, Vector3 b)
    {
        // Returns degrees for unit vectors, 57.29578 being the radian-to-degree factor. A zero
        // joystick vector yields 90 to every axis, so it is never snapped.
        return Mathf.Acos(Vector3.Dot(a, b)) * 57.29578f;
    }


    void SetHeroDirection()
    {
        Hero heromodel = SceneManager.Instance.m_hero;
        // A live joystick direction turns the hero that way. Otherwise the hero faces its normal
        // move direction, or failing that the direction toward the server target position, and
        // keeps its rotation if both are zero.
        if (!_vectJoyStickDir.Equals(Vector3.zero))
        {
            heromodel.SetMoveDirQuaternion(_vectJoyStickDir);
        }
        else
        {
            Vector3 moveDir = heromodel.BHTreeData.m_vectNormalMoveDir;
            if (moveDir.Equals(Vector3.zero))
            {
                moveDir = (heromodel.BHTreeData.m_vectSvrTargetPos - heromodel.Position).normalized;
            }
            if (!moveDir.Equals(Vector3.zero))
            {
                heromodel.SetMoveDirQuaternion(moveDir);
            }
        }
    }

    void CheckSendMoveToServer()
    {
        Hero heromodel = SceneManager.Instance.m_hero;

        if(null == heromodel || !heromodel.IsLoadFinised)
        {
            return;
        }
        if (heromodel.BHTreeData.m_blIsDead)
        {
            return;
        }

        // A send is considered when the length changes by more than 0.05, for example from 1 to 0
        // on release, or when a non-zero direction turns by more than 10 degrees.
        if (Mathf.Abs(_vectJoyStickDir.magnitude - _lastJoystickDir.magnitude) > 0.05f || (Vector3.Angle(_lastJoystickDir, _vectJoyStickDir) > 10.0f && _vectJoyStickDir.magnitude > 0.0f))
        {
            //如果速度没有变化，将不允许发送数据
            //否则如果震动可能导致速度突变为0，同样发送数据
            if (_timeOffset > 0.05f)
            {
                _timeOffset = 0f;
                Vector3 vectDir = _vectJoyStickDir;
                // With server-driven movement, the snapped direction is sent and the hero is
                // turned locally; otherwise the hero is moved from client-side data.
                if (MainEntry.MoveByServer)
                {
                    float tmpAngle = CalcVectorAngle(_vectJoyStickDir, _vectUpDir);
                    // Axes are tried in the order up, down, right, left. A direction 3 degrees off
                    // up is sent as exactly (0, 0, 1), while one 20 degrees off is sent unchanged.
                    if (tmpAngle <= _fltIngoreAngle)
                    {
                        vectDir = _vectUpDir;
                    }
                    else
                    {
                        float tmpAngle1 = CalcVectorAngle(_vectJoyStickDir, _vectDownDir);
                        if (tmpAngle1 <= _fltIngoreAngle)
                        {
                            vectDir = _vectDownDir;
                        }
                        else
                        {
                            float tmpAngle2 = CalcVectorAngle(_vectJoyStickDir, _vectRightDir);
                            if (tmpAngle2 <= _fltIngoreAngle)
                            {
                                vectDir = _vectRightDir;
                            }
                            else
                            {
                                float tmpAngle3 = CalcVectorAngle(_vectJoyStickDir, _vectLeftDir);
                                if (tmpAngle3 <= _fltIngoreAngle)
                                {
                                    vectDir = _vectLeftDir;
                                }
                            }
                        }
                    }

                    BallCmdModel.Instance.ReqFighterMove(vectDir, 0, 0);

                    SetHeroDirection();
                }
                else
                {
                    if (!_vectJoyStickDir.Equals(Vector3.zero))
                    {
                        heromodel.SetMoveDirQuaternion(_vectJoyStickDir);
                    }
                    heromodel.BHTreeData.SetClientMoveData(_vectJoyStickDir);
                }
                _lastJoystickDir = _vectJoyStickDir;
            }
        }
        // Counted after the check, so the gate compares the time accumulated over earlier frames.
        _timeOffset += Time.deltaTime;
    }

    public void Update()
    {
        if (!OperationValid)
        {
            return;
        }
        CheckPlayerMoveDir();
        CheckSendMoveToServer();
        CheckHeroShot();
    }

    void CheckHeroShot()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Hero heromodel = SceneManager.Instance.m_hero;

            if (null == heromodel || !heromodel.IsLoadFinised)
            {
                return;
            }

            heromodel.ReqBomb();
        }
    }
    void CheckPlayerMoveDir()
    {
        Vector3 vectTmp = Vector3.zero;
        if (_blIsDraging)
        {
            Vector3 vectPos = StickTF.localPosition;
            vectPos.Normalize();
            vectTmp.x = vectPos.x;
            // The knob offset lies in the panel's x-y plane and its y becomes world z, so pushing
            // the knob up gives forward (0, 0, 1).
            vectTmp.z = vectPos.y;
            _vectJoyStickDir = vectTmp;
            return;
        }
        // Keys are checked in turn and later ones overwrite earlier ones, so A beats D, D beats S
        // and S beats W. For example, W with D gives right, never a diagonal.
        if (Input.GetKey(KeyCode.W))
        {
            vectTmp = _vectUpDir;
        }
        if (Input.GetKey(KeyCode.S))
        {
            vectTmp = _vectDownDir;
        }
        if (Input.GetKey(KeyCode.D))
        {
            vectTmp = _vectRightDir;
        }
        if (Input.GetKey(KeyCode.A))
        {
            vectTmp = _vectLeftDir;
        }

        _vectJoyStickDir = vectTmp;
    }

    private bool OperationValid
    {
        get
        {
            Hero heromodel = SceneManager.Instance.m_hero;
            if (null == heromodel || !heromodel.IsLoadFinised)
            {
                return false;
            }
            if (heromodel.BHTreeData.m_blIsDead)
            {
                return false;
            }
            return true;
        } 
    }

    //外部方便
    public Vector3 PlayerMoveDirection(float angle)
    {
        // Maps an angle in degrees, clockwise from up, to one of eight 45-degree sectors centred
        // on up, up-right, right and so on. Negative angles get 360 added first, so -30 becomes
        // 330 and returns left-up, while 100 falls in [67.5, 112.5) and returns right.
        if (angle < 0)
        {
            angle = angle + 360;
        }
        if (angle >= -(360.0f / 8.0f / 2) && angle < (360.0f / 8.0f / 2))
        {
            return _vectUpDir;
        }
        else if (angle >= (360.0f / 8.0f / 2) && angle < (360.0f / 8.0f * 3.0f / 2))
        {
            return _vectUpRightDir;
        }
        else if (angle >= (360.0f / 8.0f * 3.0f / 2) && angle < (360.0f / 8.0f * 5.0f / 2))
        {
            return _vectRightDir;
        }
        else if (angle >= (360.0f / 8.0f * 5.0f / 2) && angle < (360.0f / 8.0f * 7.0f / 2))
        {
            return _vectRightDownDir;
        }
        else if (angle >= (360.0f / 8.0f * 7.0f/2) && angle < (360.0f / 8.0f * 9.0f/2))
        {
            return _vectDownDir;
        }
        else if (angle >= (360.0f / 8.0f * 9.0f / 2) && angle < (360.0f / 8.0f * 11.0f / 2))
        {
            return _vectDownLeftDir;
        }
        else if (angle >= (360.0f / 8.0f * 11.0f / 2) && angle < (360.0f / 8.0f * 13.0f / 2))
        {
            return _vectLeftDir;
        }
        else if (angle >= (360.0f / 8.0f * 13.0f / 2) && angle < (360.0f / 8.0f * 15.0f / 2))
        {
            return _vectLeftUpDir;
        }
        // Angles from 337.5 up to 360 fall through every range and land here, completing the up
        // sector; so do angles of 360 or more and those below -360.
        return _vectUpDir;
    }
}
