/*
 * Represents one path-finding grid cell: its coordinates, its index into the grid map, links to
 * neighbouring cells with their step costs, and a walkable flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 * 节点类
 * 用于表示每一个格子
 * 每一个格子都有一个是否可行走的标识
 */ 
public class AStarNode
{
    //x坐标
    public int nodeX;

    //y坐标
    public int nodeY;

    //对应的gridmap的index
    public int m_intGridIndex = 0;

    //邻近的格子对应的节点
    public IList<AStarLinkNode> links;

	//可行：true；不可行：false
	private bool _walkable;
	public bool walkable {
		get {
			return _walkable;
		}
		set {
			_walkable = value;
		}
	}

    public AStarNode(int nodeX, int nodeY)
    {
        this.nodeX = nodeX;
        this.nodeY = nodeY;
        // Nodes start walkable; InitWalkable or the setter marks them as blocked.
        walkable = true;
    }
    /// <summary>
    /// 初始化障碍信息
    /// </summary>
    /// <param name="value"></param>
    public void InitWalkable(bool value)
    {
        _walkable = value;
    }
	
}
