/*
 * Asset container for the part list stored in the element database bundle.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvatarPartHolder : ScriptableObject
{
    public List<AvatarPart> content;
}
