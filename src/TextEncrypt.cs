using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Reversible cipher for the values NativeStorage keeps in PlayerPrefs: AES with the app's fixed key
/// and a fresh IV written in front of the cipher text, all as Base64. Empty text stays empty both
/// ways, so a missing key decrypts to "".
/// </summary>
public class TextEncrypt
{
    private static readonly byte[] key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("YXFrame.NativeStorage"));

    public static string EncryptString(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        using (Aes aes = Aes.Create())
        {
            aes.Key = key;
            byte[] plain = Encoding.UTF8.GetBytes(text);
            byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
            byte[] all = new byte[aes.IV.Length + cipher.Length];
            aes.IV.CopyTo(all, 0);
            cipher.CopyTo(all, aes.IV.Length);
            return Convert.ToBase64String(all);
        }
    }

    public static string DecryptString(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        byte[] all = Convert.FromBase64String(text);
        using (Aes aes = Aes.Create())
        {
            aes.Key = key;
            byte[] iv = new byte[aes.BlockSize / 8];
            Array.Copy(all, iv, iv.Length);
            aes.IV = iv;
            byte[] plain = aes.CreateDecryptor().TransformFinalBlock(all, iv.Length, all.Length - iv.Length);
            return Encoding.UTF8.GetString(plain);
        }
    }
}
