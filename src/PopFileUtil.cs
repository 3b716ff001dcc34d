/*
 * Reports whether a file exists, treating a null or empty path as missing.
 */
using UnityEngine;
using System.IO;

public class PopFileUtil
{
    public static bool IsExist(string file)
    {
        if (string.IsNullOrEmpty(file))
            return false;
        return File.Exists(file);
    }
}
