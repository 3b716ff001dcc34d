/*
 * Plain data holder for one backpack item: id, type id, name and icon sprite name.
 */
using UnityEngine;

public class BackpackItemDate  {

    public ulong id;
    public int typeid;
    public string name;
    public string iconspriteName;

}
