/*
 * Static helpers that turn a string into Base64 DES ciphertext and back, using UTF-8 text, the
 * Keys bytes as the IV and encrypt_key as the key source. Both methods catch every exception and
 * return their input unchanged, so a caller cannot tell a failure from a pass-through.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

/// <summary>
/// 野蛮的DES字符串加密解密类，鄙视的眼神飘过...~~~~~~
/// </summary>
public class StringEncryption {
    private static byte[] Keys = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
    private static string encrypt_key = "KEY_HERE";

    /// <summary>
    /// String DES加密
    /// </summary>
    //保险柜的密码根据你的应用程序需求进行更改
    public static string EncryptDES(string encryptString)
    {
        try
        {
            // DES takes an 8-byte key, so only the first eight characters of encrypt_key are used.
            // A key shorter than eight characters makes Substring throw, and the plaintext is
            // returned.
            byte[] rgbKey = Encoding.UTF8.GetBytes(encrypt_key.Substring(0, 8));
            byte[] rgbIV = Keys;
            byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
            DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock writes the padded last block, so the MemoryStream holds the full
            // ciphertext before it is Base64-encoded.
            cStream.FlushFinalBlock();
            cStream.Close();
            return Convert.ToBase64String(mStream.ToArray());
        }
        catch
        {
            return encryptString;
        }
    }
    /// <summary>
    /// String DES解密
    /// </summary>
    public static string DecryptDES(string decryptString)
    {
        try
        {
            byte[] rgbKey = Encoding.UTF8.GetBytes(encrypt_key);
            byte[] rgbIV = Keys;
            // Input that is not valid Base64, or that fails with the wrong key or padding, throws
            // and lands in the catch.
            byte[] inputByteArray = Convert.FromBase64String(decryptString);
            DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
            MemoryStream mStream = new MemoryStream();
            CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
            cStream.Write(inputByteArray, 0, inputByteArray.Length);
            cStream.FlushFinalBlock();
            cStream.Close();
            return Encoding.UTF8.GetString(mStream.ToArray());
        }
        catch
        {
            return decryptString;
        }
    }
}
