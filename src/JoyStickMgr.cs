/*
 * Turns a drag on an on-screen stick, or the WASD and arrow keys, into a flat ground direction for
 * the local hero and passes changes of that direction on. NGUI calls OnPress and OnDrag, which
 * show the stick panel and keep the knob within MaxLength. Each Update reads the knob or the keys
 * into _vectJoyStickDir and compares it with _lastJoystickDir. Throttled by _timeOffset, it then
 * either requests a move from the server or sets the client move data directly, depending on
 * MainEntry.MoveByServer. Space requests a bomb, and all input is ignored while the hero is
 * missing, still loading or dead.
 */
using UnityEngine;

public class JoyStickMgr : MonoBehaviour {
    /// <summary>
    /// Set in Start, so it refers to the most recently started stick.
    /// </summary>
    public static JoyStickMgr Instance;

    public Transform StickTF;

    public UIPanel mUIPanel;
    /// <summary>
    /// Set true only by OnDragStart; while true, CheckHeroMoveDir reads the knob position instead
    /// of the keyboard.
    /// </summary>
    public bool m_blIsDraging = false;

    Vector2 _vCurrPos = Vector2.zero;//当前点击位置
    Vector2 _vStartPos = Vector2.zero;//开始点击位置
    Vector2 m_vectCurDrag = Vector2.zero;

    /// <summary>
    /// OnDrag ignores drag deltas shorter than this length.
    /// </summary>
    private float m_flMinDragDist = 3;

    [HideInInspector]
    public float minDragMoveDir = 15; // 根据实际情况来调整 15 ~ 35
    public float MaxLength = 200;
    /// <summary>
    /// Square of MaxLength, so OnDrag can compare sqrMagnitude without a square root; it is
    /// computed once in Start, so later changes to MaxLength are not reflected here.
    /// </summary>
    private float SqrMaxLength;

    /// <summary>
    /// Countdown in seconds. When it drops below zero, Update re-anchors _vStartPos at the current
    /// pointer and restarts the countdown at 0.5 s.
    /// </summary>
    private float _fCurrDragTime = 0;

	void Start () {
        Instance = this;
        // The stick panel stays invisible until a press.
        mUIPanel.alpha = 0;
        SqrMaxLength = MaxLength * MaxLength;
	}

    void OnEnable()
    {
        m_blIsDraging = false;
        m_vectCurDrag = Vector2.zero;
    }

    void OnClick()
    {
        m_blIsDraging = false;
        m_vectCurDrag = Vector2.zero;
    }

    //拖拽结束事件
    public void OnDragEnd()
    {
        m_blIsDraging = false;
        m_vectCurDrag = Vector2.zero;
        m_vectDirection = Vector2.zero;
        mUIPanel.alpha = 0;
    }

    //拖拽开始事件
    private void OnDragStart()
    {
        m_blIsDraging = true;

        _vStartPos = Input.mousePosition;
        _vCurrPos = _vStartPos;

        mUIPanel.alpha = 1;
    }

    /// <summary>
    /// On press, shows the panel centred on the pressed point and resets the knob to the panel
    /// origin, so the next drag starts from the middle. On release, the panel is hidden.
    /// </summary>
    public void OnPress(bool ispress)
    {
        if(!OperationValid)
        {
            return;
        }

        if (ispress)
        {
            m_blIsDraging = false;
            StickTF.localPosition = Vector3.zero;
            mUIPanel.alpha = 1;

            // Flattening the hit point to z = 0 keeps the panel on the UI plane.
            UICamera.lastWorldPosition.z= 0;
            mUIPanel.transform.position = UICamera.lastWorldPosition;
            
        }
        else
        {
            m_blIsDraging = false;
            mUIPanel.alpha = 0;            
        }
    }

    /// <summary>
    /// Moves the knob to the pointer's world position, then limits it to a circle of radius
    /// MaxLength in panel-local units. For example, with MaxLength 200 a local offset of (300, 400)
    /// has length 500 and becomes (120, 160).
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        if (delta.magnitude < m_flMinDragDist)
        {
            return;
        }
        _vCurrPos = Input.mousePosition;
        // This is a screen-space offset from _vStartPos; while dragging, CheckHeroMoveDir later
        // overwrites m_vectDirection from the knob position.
        m_vectCurDrag = _vCurrPos - _vStartPos;
        m_vectDirection = m_vectCurDrag;

        UICamera.lastWorldPosition.z = 0;
        StickTF.position = UICamera.lastWorldPosition;
        if (StickTF.localPosition.sqrMagnitude > SqrMaxLength)
        {
            StickTF.localPosition = StickTF.localPosition.normalized * MaxLength;
        }
        
    }

    //玩家是否发放了子弹
    void CheckHeroShot()
    {
        //检测空格 发弹幕
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // GetKeyDown fires once per press, and the bomb is requested only after the hero
            // exists and has finished loading.
            Hero localHero = SceneManager.Instance.m_hero;
            if (localHero == null || localHero.IsLoadFinised == false)
            {
                return;
            }
            localHero.ReqBomb();
        }
    }


    #region <控制物体运动> 玩家摇杆按键检测，控制玩家运动方向
    Vector2 m_vectDirection = Vector2.zero;
    Vector3 _vectJoyStickDir = Vector3.zero;
    /// <summary>
    /// The order matters: CheckHeroMoveDir fills _vectJoyStickDir first, so CheckSendMoveToServer
    /// compares this frame's input with _lastJoystickDir.
    /// </summary>
    void Update()
    {
        if (!OperationValid)
        {
            return;
        }
        CheckHeroMoveDir();
        CheckSendMoveToServer();
        CheckHeroShot();
        _fCurrDragTime -= Time.deltaTime;
        if (_fCurrDragTime < -0.0F)
        {
            _fCurrDragTime = 0.5f;
            _vStartPos = Input.mousePosition;
        }
        else
        {
        }
    }

    /// <summary>
    /// Sets the snapping cones from the last returned direction, then lets OnGetAdjustDir apply
    /// them and stores the result as _lastJoystickDir. After up or down, up and down snap only
    /// within 15° while right and left snap within 75°; after any other direction the widths swap.
    /// Example: after up, an input 40° from up toward right is not within 15° of up, but it is 50°
    /// from right, which is within 75°, so it becomes right.
    /// </summary>
    public Vector3 AdjustJoystickDir()
    {
        if (_lastJoystickDir.Equals(_vectUpDir) || _lastJoystickDir.Equals( _vectDownDir))
        {
            _fltIngoreAngleUp = _fltIngoreAngleDown = 15f;
            _fltIngoreAngleLeft = _fltIngoreAngleRight = 75f;
        }
        else
        {
            _fltIngoreAngleUp = _fltIngoreAngleDown = 75f;
            _fltIngoreAngleLeft = _fltIngoreAngleRight = 15f;
        }
        Vector3 jojstickDir = OnGetAdjustDir();
        _lastJoystickDir = jojstickDir;
        return _lastJoystickDir;
    }

    /// <summary>
    /// Restores equal 45° cones on all four axes, so together the checks in OnGetAdjustDir cover
    /// the full circle.
    /// </summary>
    public void RepairAngle()
    {
        _fltIngoreAngleUp = 45f;
        _fltIngoreAngleDown = 45f;
        _fltIngoreAngleRight = 45f;
        _fltIngoreAngleLeft = 45f;
    }


    /// <summary>
    /// Returns the angle in degrees from the arc cosine of the dot product, which is the true angle
    /// only for unit vectors. A zero vector gives a dot of 0, and so 90°.
    /// </summary>
    float CalcVectorAngle(Vector3 a, Vector3 b)
    {
        return Mathf.Acos(Vector3.Dot(a, b)) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// Faces the hero along the input. With no input, it falls back to the hero's normal move
    /// direction, then to the direction toward the server target position; if both are zero, the
    /// rotation is left unchanged.
    /// </summary>
    void SetHeroDirection()
    {
        Hero localHero = SceneManager.Instance.m_hero;

        if (!_vectJoyStickDir.Equals(Vector3.zero))
        {
            localHero.SetMoveDirQuaternion(_vectJoyStickDir);
        }
        else
        {
            Vector3 pos = localHero.BHTreeData.m_vectNormalMoveDir;
            if(pos.Equals(Vector3.zero))
            {
                pos = (localHero.BHTreeData.m_vectSvrTargetPos - localHero.Position).normalized;
            }
            if (!pos.Equals(Vector3.zero))
            {
                localHero.SetMoveDirQuaternion(pos);
            }
        }
    }

    /// <summary>
    /// A turn of more than 30° from the last sent direction with non-zero input is sent at most
    /// once per 0.02 s of accumulated time. Smaller changes, where the length differs by more than
    /// 0.05 or the input turns more than 10° while non-zero, go through OnGetAdjustDir at most
    /// every 0.05 s. Example: with last (0,0,1) and input (1,0,0) the angle is 90°, so the first
    /// branch fires once _timeOffset passes 0.02.
    /// </summary>
    void CheckSendMoveToServer()
    {
        Hero localHero = SceneManager.Instance.m_hero;
        if (localHero == null || localHero.IsLoadFinised == false)
        {
            return;
        }

        if (localHero.BHTreeData.m_blIsDead)
        {
            return;
        }

        //移动方向发生改变
        float acosMoveAngle = CalcVectorAngle(_vectJoyStickDir, _lastJoystickDir);
        // Releasing the input falls through to the else-if branch: a zero input against a last
        // direction of length 1 differs in length by 1, so OnGetAdjustDir sends the zero
        // direction.
        if (acosMoveAngle > 30f && _vectJoyStickDir.magnitude>0)
        {
            if (_timeOffset > 0.02f)
            {
                _timeOffset = 0f;
                // 开启服务器同步
                if (MainEntry.MoveByServer)
                {
                    // Position is sent in hundredths, truncated toward zero; for example, x =
                    // 1.237 becomes 123.
                    int posX = (int)(localHero.Position.x * 100);
                    int posZ = (int)(localHero.Position.z * 100);
                    BallCmdModel.Instance.ReqFighterMove(_vectJoyStickDir, posX, posZ);
                    SetHeroDirection();
                }
                else
                {
                    if (!_vectJoyStickDir.Equals(Vector3.zero))
                    {
                        localHero.SetMoveDirQuaternion(_vectJoyStickDir);
                    }
                    localHero.BHTreeData.SetClientMoveData(_vectJoyStickDir);
                }
                // Recording the sent direction here keeps the same turn from being sent again next
                // frame.
                _lastJoystickDir = _vectJoyStickDir;
            } 
        }
        else if (Mathf.Abs(_vectJoyStickDir.magnitude - _lastJoystickDir.magnitude) > 0.05f ||
            Vector3.Angle(_lastJoystickDir, _vectJoyStickDir) > 10f && _vectJoyStickDir.magnitude > 0)
        {
            if (_timeOffset > 0.05f)
            {
                _timeOffset = 0;
                // In server mode this sends the snapped direction, and _lastJoystickDir then holds
                // the snapped axis rather than the raw input.
                Vector3 pos = OnGetAdjustDir();
                _lastJoystickDir = pos;
            }
        }
        // Accumulates every frame, including frames that send nothing, so a send can happen as
        // soon as the gap is exceeded.
        _timeOffset += Time.deltaTime;
    }

    /// <summary>
    /// Seconds since the last send or adjustment; both branches of CheckSendMoveToServer reset it
    /// when they act.
    /// </summary>
    private float _timeOffset = 0;
    /// <summary>
    /// Unit axes on the ground plane: stick up maps to +z and stick right maps to +x.
    /// </summary>
    private Vector3 _vectUpDir = new Vector3(0, 0, 1);
    private Vector3 _vectDownDir = new Vector3(0, 0, -1);
    private Vector3 _vectRightDir = new Vector3(1, 0, 0);
    private Vector3 _vectLeftDir = new Vector3(-1, 0, 0);
    /// <summary>
    /// Half-angles in degrees of the snapping cone around each axis; AdjustJoystickDir and
    /// RepairAngle overwrite them.
    /// </summary>
    private float _fltIngoreAngleUp = 15;
    private float _fltIngoreAngleDown = 15;
    private float _fltIngoreAngleRight = 15;
    private float _fltIngoreAngleLeft = 15;
    /// <summary>
    /// In server mode, snaps the input to the first axis whose cone contains it, checking up, down,
    /// right and left in that order, and otherwise keeps the raw input. It then requests the move
    /// with zero coordinates and turns the hero. In client mode, it applies the raw input locally
    /// and returns it unchanged.
    /// </summary>
    Vector3 OnGetAdjustDir()
    {
        Hero localHero = SceneManager.Instance.m_hero;
        Vector3 dir = _vectJoyStickDir;

        if (MainEntry.MoveByServer)
        {
            float acosMoveAngle = CalcVectorAngle(_vectJoyStickDir, _vectUpDir);
            if (acosMoveAngle <= _fltIngoreAngleUp)
            {
                dir = _vectUpDir;
            }
            else
            {
                float acosMoveAngle2 = CalcVectorAngle(_vectJoyStickDir, _vectDownDir);
                if (acosMoveAngle2 <= _fltIngoreAngleDown)
                {
                    dir = _vectDownDir;
                }
                else
                {
                    float acosMoveAngle3 = CalcVectorAngle(_vectJoyStickDir, _vectRightDir);
                    if (acosMoveAngle3 <= _fltIngoreAngleRight)
                    {
                        dir = _vectRightDir;
                    }
                    else
                    {
                        float acosMoveAngle4 = CalcVectorAngle(_vectJoyStickDir, _vectLeftDir);
                        if (acosMoveAngle4 <= _fltIngoreAngleLeft)
                        {
                            dir = _vectLeftDir;
                        }
                    }
                }
            }

            // 开启服务器同步
            BallCmdModel.Instance.ReqFighterMove(dir, 0, 0);
            m_vectCurDrag = Vector2.zero;
            SetHeroDirection();
        }
        else
        {
            if (!_vectJoyStickDir.Equals(Vector3.zero))
            {
                localHero.SetMoveDirQuaternion(_vectJoyStickDir);
            }
            localHero.BHTreeData.SetClientMoveData(_vectJoyStickDir);
        }
        return dir;
    }
    /// <summary>
    /// The direction last sent or applied; the current input is compared with it every frame.
    /// </summary>
    Vector3 _lastJoystickDir = Vector3.zero;

    //检查玩家方向
    void CheckHeroMoveDir()
    {
        Vector3 dirction = Vector3.zero;

        // While dragging, the knob's local x and y become the ground x and z as a unit vector, and
        // the keyboard is not read.
        if (m_blIsDraging)
        {
            m_vectDirection = StickTF.localPosition;
            m_vectDirection.Normalize();
            dirction.x = m_vectDirection.x;
            dirction.z = m_vectDirection.y;
            _vectJoyStickDir = dirction;
            return;
        }

        //错误摇杆方向 每帧清零
        if (Input.GetKey(KeyCode.W)
            || Input.GetKey(KeyCode.UpArrow)
            )
        {
            dirction = _vectUpDir;
        }
        if (Input.GetKey(KeyCode.S)
            || Input.GetKey(KeyCode.DownArrow)
            )
        {
            dirction = _vectDownDir;
        }
        if (Input.GetKey(KeyCode.D)
            || Input.GetKey(KeyCode.RightArrow)
            )
        {
            dirction = _vectRightDir;
        }
        if (Input.GetKey(KeyCode.A)
            || Input.GetKey(KeyCode.LeftArrow)
            )
        {
            dirction = _vectLeftDir;
        }

        // Keys are checked in the order up, down, right, left, and each match overwrites the
        // previous one, so holding W and D gives right and diagonals never occur. With no key
        // held, the result is zero, which stops movement.
        _vectJoyStickDir = dirction;
    }

#endregion

    /// <summary>
    /// False while the hero is absent, still loading or dead; OnPress and Update then do nothing.
    /// </summary>
    bool OperationValid
    {
        get
        {
            Hero localHero = SceneManager.Instance.m_hero;
            if (localHero == null || localHero.IsLoadFinised == false)
            {
                return false;
            }

            if (localHero.BHTreeData.m_blIsDead)
            {
                return false;
            }
            return true;
        }
    }
}
