/*
 * Serializable lists of effect names tied to an action name, collected in a ScriptableObject;
 * EffectMgr looks them up by character-action key.
 */
using System.Collections.Generic;
using UnityEngine   ;

// 模块名: 技能特效绑定资源
/// <summary>
/// 技能特效绑定资源
/// </summary>

[System.Serializable]
public class GfxBindData
{

    [ SerializeField]
    public List<string>  m_lstGfxName ;
     
    public string m_strActionName = string.Empty;

    public GfxBindData( )
    {
        m_lstGfxName = new List<string>();
    }
};

public class GfxBindDataHolder : ScriptableObject
{
    public List<GfxBindData> content;
};
