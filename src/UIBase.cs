/*
 * Base for panels. On first use, ShowUI builds the panel's object, loading the prefab from
 * Resources under UI/ when the logic root found none. It then parents the object under the UI
 * camera and runs Init once; later calls only reactivate the object.
 */
using UnityEngine;

public class UIbase
{
    public string m_strUIName { get; private set; }
    public GameObject m_gameobj = null;

    protected OPLogicBase _OPLogicBase;

    public bool isFilm = false;

    public virtual void Init()
    {
    }

    public virtual void ShowUI(string uiName)
    {
        m_strUIName = uiName;
        // The panel is already built, so it is only reactivated and Init is skipped; Init-time
        // setup such as listeners is not repeated.
        if (null != m_gameobj)
        {
            m_gameobj.SetActive(true);
            return;
        }

        _OPLogicBase = new OPLogicBase(uiName);
        if (null == _OPLogicBase.m_gameObj)
        {
            GameObject asset = Resources.Load("UI/" + uiName) as GameObject;
            asset = GameObject.Instantiate(asset) as GameObject;
            _OPLogicBase.m_gameObj = asset;
            Singleton<UIManager>.Instance.AddChild(asset);
        }
        if (null == m_gameobj)
        {
            m_gameobj = _OPLogicBase.m_gameObj;
        }

        Init();

        m_gameobj.SetActive(true);
    }

    public virtual void CloseUI()
    {
        if (null != m_gameobj)
        {
            m_gameobj.SetActive(false);
        }
    }

    public virtual void Refresh()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Destroy()
    {
    }
}
