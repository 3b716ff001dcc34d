/*
 * Compile-time constants; const values are inlined into callers, so changing one requires
 * rebuilding the code that uses it.
 */
using UnityEngine;

public class Const
{
    public const string Code_Version = "0.0.4";
    //***Layer
    public const int Layer_Unit = 8;
    //***Shader
    public const string Real_Light = "RealLight";
    public const string Static_Batching = "static";
    //***Tag 开发者模式
	public const bool IsDeveLoper = false;
    //常量
    public const float RightAngleOffset = 10.0f;

}
