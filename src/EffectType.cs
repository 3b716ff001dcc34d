/*
 * Byte-sized effect kind with two values, Non as 0 and Time as 1.
 */
using UnityEngine;

public enum EffectType : byte
{
    Non,
    Time
}
