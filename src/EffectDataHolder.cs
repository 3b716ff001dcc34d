/*
 * ScriptableObject asset that stores a list of GameObject references.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectDataHolder : ScriptableObject {
	public List<GameObject> content;
}
