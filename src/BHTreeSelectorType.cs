/*
 * Behaviour-tree selector kinds; None is 0, the default for unset fields.
 */
using UnityEngine;

public enum BHTreeSelectorType
{
	None,
	Idle,
	Move,
	Death,
}
