/*
 * Parses text such as Vector3.ToString output, "(1.0, 2.0, 3.0)", into a Vector3; the parentheses
 * are trimmed and any part that fails to parse becomes zero.
 */
using UnityEngine;
using System;

public class StrUtil {

    public static Vector3 StrToVec3(string str)
    {
        if (String.IsNullOrEmpty(str))
        {
            return Vector3.zero;
        }

        str = str.Trim(@"()".ToCharArray());

        string[] arr = str.Split(',');
        float x, y, z;
        float.TryParse(arr[0], out x);
        float.TryParse(arr[1], out y);
        float.TryParse(arr[2], out z);

        return new Vector3(x, y, z);
    }
}
