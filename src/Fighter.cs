/*
 * Base for server-driven characters. FighterInfo pairs the network player message with its role
 * config; SetInfo fills it and calls Init, which asks AvatarManager to build the model with
 * LoadedCall as the callback. LoadedCall places the model from server centimetres, builds the
 * collision circle, animator, behaviour tree and shadow, then calls the CheckDead and InitNameBar
 * hooks that subclasses override. Update drives the behaviour tree, keeps circle, grid cell and
 * shadow in step, and eases rotation toward the target set by SetMoveDirQuaternion.
 */
using UnityEngine;

public class FighterInfo
{
    //主要是通讯参数的
    public usercmd.MsgPlayer _msgPlay;

    public RoleConfig _roleConfig;
}

public class Fighter : UnitBase
{
    protected BHTreeManager _bhtreeMngr;
    protected FighterBHTreeData _bhtreeData;

    protected GameAvatar _avatar;

    protected GameObject _nameBar;

    protected NamebarTool _nameBarTool;

    public EquipControl _equipControl;

    public FighterInfo _Info;
    
    //朝向
    protected uint m_nMoveWay;
    //
    Quaternion _decQua;
    Quaternion _srcQua;

    //相机挂载点
    public Transform m_camParent;

    protected float _fRadius = 0.5f;

    //圆
    public Circle m_circle;

    //影子
    private GameObject _objShadow;

    //动态动作衔接时间
    float _startAnimTime;
    float _stdAnimFadeTime = 0.1f;

    public Fighter()
        : base()
    {
        _avatar = null;
    }

    public override ulong Uid
    {
        get
        {
            // Returns 0 until SetInfo has supplied a player message.
            if (_Info == null || _Info._msgPlay == null)
                return 0;

            return _Info._msgPlay.id;
        }
    }
    public float Radius
    {
        get { return _fRadius; }
    }
    public virtual void SetInfo(usercmd.MsgPlayer msgPlay)
    {
        _Info = new FighterInfo();
        _Info._msgPlay = msgPlay;
        _Info._roleConfig = ConfigManager.Instance.GetRoleConfig((int)_Info._msgPlay.Carrer);
        Init();
    }

    public override void Init()
    {
        base.Init();
        // The avatar is requested only when a role config was found for the player's career;
        // otherwise no model is requested here.
        if (_Info != null && _Info._roleConfig != null)
        {
            _equipControl = new EquipControl();
            _equipControl.SetEquip(_Info._msgPlay.id, _Info._msgPlay.Carrer.ToString());
            _avatar = AvatarManager.Instance.Create(_equipControl.avatarList, LoadedCall);
        }
    }

    public virtual void ReLife()
    {
        Singleton<EffectManager>.Instance.Add(Transform, "pop_fuhuo", EffectType.Time, 2);


        //设置显示
        if (Transform != null && !Transform.gameObject.activeInHierarchy)
        {
            Transform.gameObject.SetActive(true);
        }

        if (_objShadow != null && !_objShadow.activeInHierarchy)
        {
            _objShadow.gameObject.SetActive(true);
        }
    }

    protected virtual void LoadedCall(GameObject obj)
    {
        //服务器的单位距离是厘米，所以/100
        float posx = _Info._msgPlay.Realposx / 100.0f;
        float posz = _Info._msgPlay.Realposz / 100.0f;
        Vector3 pos = new Vector3(posx, 0, posz);
        _resModel = obj;
        if (_resModel != null)
        {
            ObjectUtil.SetParent(_resModel, _parent);
            //设置为地图层
            _resModel.layer = Const.Layer_Unit;
            _resModel.name = _Info._msgPlay.name;
            // Hero overrides Position, so for a Hero this moves the camera mount rather than the
            // model.
            this.Position = pos;
            //设置相机位置
            if (m_camParent != null)
            {
                Camera.main.transform.position = new Vector3(pos.x, Camera.main.transform.position.y, pos.z - 2.7f);
            }
            //创建碰撞计算圆
            m_circle = new Circle();
            m_circle.m_vec3Center = pos;
            m_circle.m_fRadius = 0.5f;
            _resModel.transform.localEulerAngles = Singleton<SceneInterface>.Instance.MoveWayToVec3((uint)DirectionStepLength.EN_Direction_UP);
            _resModel.transform.localScale = Vector3.one * _Info._roleConfig.Scale;

            _srcQua = Quaternion.Euler(Vector3.zero);
            // The current rotation becomes the first target, so UpdateWay does not turn the model
            // until SetMoveDirQuaternion is called.
            _decQua = this.Transform.rotation;
            _anim = obj.GetComponent<Animator>();
        }
        // Set even when obj is null, in which case none of the model setup above ran.
        _isLoadFinised = true;

        _bhtreeData = new FighterBHTreeData();
        // The behaviour tree exists only after loading, so Update skips it until this callback has
        // run.
        _bhtreeMngr = new BHTreeManager(this);

        CheckDead();

        InitNameBar();

        // The shadow is created once and reused across loads, sized at 1.5 times the model scale.
        if (_objShadow == null)
        {
            _objShadow = UnityEngine.Object.Instantiate(EffectMgr.Instance().m_objShadow) as GameObject;
            _objShadow.transform.localScale = this.Transform.localScale * 1.5f; ;
        }
    }

    public void Hide()
    {
        Transform.gameObject.SetActive(false);

        if (_objShadow != null)
        {
            _objShadow.SetActive(false);
        }
    }

    protected virtual void InitNameBar()
    { }

    protected virtual void CheckDead()
    { }

    public override void Update()
    {
        if (_startAnimTime < _stdAnimFadeTime)
        {
            _startAnimTime += Time.deltaTime;
        }

        base.Update();
        if (_bhtreeMngr != null)
        {
            _bhtreeMngr.Update();
        }

        if (m_circle != null)
        {
            if (m_camParent != null)
            {
                m_circle.m_vec3Center = m_camParent.transform.position;
            }
            else
            {
                m_circle.m_vec3Center = Transform.position;
            }

        }
        UpdateCell();

        UpdateWay();

        if (_objShadow != null)
        {
            _objShadow.transform.position = Transform.position + new Vector3(0, 0.01f, 0);
        }
    }
    void UpdateCell()
    {
        if (Transform != null)
        {
            Singleton<SceneInterface>.Instance.GetCell(Position, ref m_cellX, ref m_cellZ);
        }
    }

    void UpdateWay()
    {
        if (Transform != null)
        {
            if (!Transform.rotation.Equals(_decQua))
            {
                // The interpolation factor is 12 × deltaTime, so at 60 frames per second each
                // frame closes about a fifth of the remaining angle.
                Transform.rotation = Quaternion.Lerp(Transform.rotation, _decQua, 2 * 6 * Time.deltaTime);
            }
        }
    }

    public void SetMoveDirQuaternion(Vector3 dir)
    {
        _decQua = Quaternion.LookRotation(dir);
    }

    public float MoveSpeed
    {
        get
        {
            if (_Info == null || _Info._msgPlay == null)
            {
                return 0;
            }

            // For example, a server Speed of 300 becomes 3.0.
            return _Info._msgPlay.Speed / 100.0f;
        }
    }

    public BHTreeManager BHTreeMgr
    {
        get
        {
            return _bhtreeMngr;
        }
    }

    public FighterBHTreeData BHTreeData
    {
        get
        {
            return _bhtreeData;
        }
    }

    public override void Dispose()
    {
        // The base call releases the model and frees the grid cell before the avatar, info and
        // behaviour tree are released.
        base.Dispose();
        if (_avatar != null)
        {
            AvatarManager.Instance.Delete(_avatar);
            _avatar = null;
        }

        _Info = null;

        if (_bhtreeMngr != null)
        {
            _bhtreeMngr.Dispose();
            _bhtreeMngr = null;
        }

        if (_objShadow != null)
        {
            GameObject.Destroy(_objShadow);
        }
    }

    public void PlayAction(string nextClipName)
    {
        // A call less than 0.1 s after the previous one (or the first call, since the timer starts
        // at 0) uses a 0.01 fade on layer 0 from normalized time 0.01; otherwise a 0.1 fade is
        // used.
        if (_startAnimTime < _stdAnimFadeTime)
        {
            _anim.CrossFade(nextClipName, 0.01f,0, 0.01f);
        }
        else
        {
            _anim.CrossFade(nextClipName, 0.1f);
        }
        // A zero-time update applies the cross-fade at once instead of on the next frame.
        _anim.Update(0);
        _startAnimTime = 0;
    }
}
