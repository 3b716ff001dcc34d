/*
 * Serializable asset container that holds a plain array of strings.
 */
using UnityEngine;

[System.Serializable]
public class StringHolder : ScriptableObject
{
    public string[] content;
}
