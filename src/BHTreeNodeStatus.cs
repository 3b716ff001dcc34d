/*
 * Behaviour-tree node status from UnStart (0) through Dispose (4), in declaration order.
 */
using UnityEngine;

public enum BHTreeNodeStatus
{
	UnStart,
	Start,
	Running,
	End,
	Dispose,
}
