/*
 * Declares a GameObject property DisplayObject with default private access.
 */
using UnityEngine;

public class IDisplayOjbect 
{
    GameObject DisplayObject{ get; set;}
}
