/*
 * Holds an equipment list and an avatar list. SetEquip replaces the avatar list with exactly two
 * entries: the id as text, then the career string.
 */
using UnityEngine;
using com.game;
using System.Collections.Generic;


public class EquipControl  
{
    public List<BackpackItemDate> equipList;
   
    public List<string> avatarList;

    public EquipControl()
    {
        equipList = new List<BackpackItemDate>();
        avatarList = new List<string>();

    }

    public void SetEquip(ulong id, string career)
    {
        avatarList.Clear();
        avatarList.Add(id.ToString());
        avatarList.Add(career);
    }
}
