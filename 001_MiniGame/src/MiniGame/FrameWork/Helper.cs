/*
 * Hashes a string to lowercase hexadecimal MD5. The string is encoded as UTF-8, hashed, and each
 * of the 16 bytes becomes two hex digits, giving 32 characters.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

namespace MiniGame.FrameWork
{
    public class Helper
    {
        //获取MD5加密字符串
        public static string GetMD5(string myString)
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] fromData = System.Text.Encoding.UTF8.GetBytes(myString);
            byte[] targetData = md5.ComputeHash(fromData);
            string str = string.Empty;
            for (int i = 0; i < targetData.Length; i++)
            {
                // "x2" pads each byte to two digits, so byte 10 becomes "0a".
                str += targetData[i].ToString("x2");
            }
            return str;
        }
    }
}
