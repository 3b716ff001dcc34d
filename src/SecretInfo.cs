using System;
using System.Security.Cryptography;
using System.Text;

public class SecretInfo  {

	/// <summary>
	/// MD5加密
	/// </summary>
	/// <param name="str"></param>
	/// <returns></returns>
	public static string  ToMd5(string str) 
	{
		byte[] clearBytes = Encoding.UTF8.GetBytes(str);
		MD5 md5 = new MD5CryptoServiceProvider();

        byte[] encryptedData = md5.ComputeHash(clearBytes);
		return   BitConverter.ToString(encryptedData).Replace("-", string.Empty).ToLower();
	}

	/// <summary>
	/// 转换位base64编码
	/// </summary>
	/// <param name="text"></param>
	/// <returns></returns>
	public static string  ToBase64(string text) 
	{
        // 将字符串字符以 UTF8 解码成字节码，再用base64编码成可视字符串
        byte[] array = Encoding.UTF8.GetBytes(text);
        return Convert.ToBase64String(array);
	}

	/// <summary>
	/// 转换位base64解码
	/// </summary>
	/// <param name="text"></param>
	/// <returns></returns>
	public static string FromBase64(string text) 
    {
        // 将base64解码成字节码，再将字节码解码成字符串
        if (text.Contains("%"))
        {
            return Uri.UnescapeDataString(text);
        }
        byte[] array = Convert.FromBase64String(text);
        return Encoding.UTF8.GetString(array);
	}
}
