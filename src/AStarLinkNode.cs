/*
 * Pairs a neighbouring grid node with the cost of stepping to it.
 */
using UnityEngine;

/*
 * 用于存储邻近格子的节点类以及节点的消耗
 */ 
public class AStarLinkNode 
{
    //节点
    public AStarNode node;

    //该节点的消耗
    public int cost;

    public AStarLinkNode(AStarNode node, int cost)
    {
        this.node = node;
        this.cost = cost;
    }
}
