/*
 * Fixed platform names: "android" at runtime and "win" in the editor.
 */
using UnityEngine;

public class platform
{
    public platform() { }



    public static string platformString
    {
        get
        {
			return "android";
        }
    }



    public static string platformStringInEditor
    {
        get
        {
            return "win";
        }
    }
}
