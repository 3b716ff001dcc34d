/*
 * Binds the role-selection panel's grid and its item template by child name, and adopts the logic
 * root object when no root is set yet.
 */
using UnityEngine;

public class Pop_SelectRolePanel : UIbase
{
    public UIGrid Grid_Role;
	public GameObject RoleCarrerItem;

	public override void Init()
	{
        if (null == m_gameobj)
        {
            m_gameobj = _OPLogicBase.m_gameObj;
        }
        Grid_Role = _OPLogicBase.GetGameObject("Grid_Role").GetComponent<UIGrid>();
		RoleCarrerItem = _OPLogicBase.GetGameObject("RoleCarrerItem");
	}
}
