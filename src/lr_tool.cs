using System;
using System.Security.Cryptography;
using System.Text;

public static class lr_tool
{
    /// <summary>
    /// Lower-case hex MD5 of the UTF-8 text.
    /// </summary>
    public static string MD5Encrypt(string text)
    {
        using (MD5 md5 = MD5.Create())
        {
            return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", string.Empty).ToLower();
        }
    }
}
