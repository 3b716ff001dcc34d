/*
 * Models the locally controlled fighter. It keeps its position on the m_camParent mount, adds
 * spawn effects after loading, requests revival when it loads already dead, and sends bomb
 * placement in server centimetres.
 */
using UnityEngine;

public class Hero : Fighter
{
    public Transform m_TransParent;

    public Hero()
        : base()
    {
    }

    public override void SetInfo(usercmd.MsgPlayer msgPlay)
    {
        base.SetInfo(msgPlay);
    }

    protected override void CheckDead()
    {
        // Checked from LoadedCall, once the model has finished loading.
        if (_Info._msgPlay.BDead)
        {
            NetworkUpdater.instance.ReqPlayerReLife();
        }
    }


    protected override void LoadedCall(GameObject obj)
    {
        base.LoadedCall(obj);
        Singleton<EffectManager>.Instance.Add(Transform, "pop_glow", EffectType.Non,0);
        Singleton<EffectManager>.Instance.Add(Transform, "pop_kaichang", EffectType.Time, 2.5f);
    }

    protected override void InitNameBar()
    {
        base.InitNameBar();

        if (_nameBar != null)
        {
            UnityEngine.GameObject.Destroy(_nameBar);
        }

        _nameBar = NamebarTool.CreateNameBar(_Info._msgPlay.name, this.Transform);
        _nameBarTool = _nameBar.GetComponent<NamebarTool>();
    }

    public override Vector3 Position
    {
        // Reads and writes go to m_camParent, which must be set before the model loads.
        get { return m_camParent.position; }
        set { m_camParent.position = value; }
    }

    public void ReqBomb()
    {
        if (BHTreeData == null || BHTreeData.m_blIsDead)
            return;

        Vector3 vec = Position;
        // Truncates to whole centimetres; for example, 3.456 becomes 345.
        int x = (int)(vec.x * 100.0f);
        int y = (int)(vec.z * 100.0f);
        NetworkUpdater.instance.ReqMsgBombAdd(x, y);
    }
}
