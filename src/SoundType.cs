/*
 * Sound categories, with None as 0 and four kinds after it.
 */
using UnityEngine;

public enum SoundType
{
    None,

    Bk,

    Death,

    Explode,

    Put
}
