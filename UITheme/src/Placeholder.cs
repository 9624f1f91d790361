using System;
using System.Security.Cryptography;
using System.Text;
namespace UI.Theme
{
  /// <summary>
  /// AES encryption of text with a key string, Base64 text out
  /// </summary>
  public static class Placeholder
  {
    #region definition
    // throws on bytes that aren't UTF-8, as a wrong key gives
    private static readonly Encoding encoding = new UTF8Encoding(false, true);
    #endregion
    #region string Encrypt(string text, string key)
    public static string Encrypt(string text, string key)
    {
      using (Aes aes = CreateAes(key))
      using (ICryptoTransform encryptor = aes.CreateEncryptor())
      {
        byte[] data = encoding.GetBytes(text);
        byte[] cipher = encryptor.TransformFinalBlock(data, 0, data.Length);
        byte[] iv = aes.IV;
        byte[] result = new byte[iv.Length + cipher.Length];
        iv.CopyTo(result, 0);
        cipher.CopyTo(result, iv.Length);
        return Convert.ToBase64String(result);
      }
    }
    #endregion
    #region string Decrypt(string text, string key)
    /// <summary>
    /// Plain text, or null for null, for text that isn't Encrypt's output and for the wrong key
    /// </summary>
    public static string Decrypt(string text, string key)
    {
      if (text == null) return null;
      try
      {
        byte[] data = Convert.FromBase64String(text);
        using (Aes aes = CreateAes(key))
        {
          byte[] iv = new byte[aes.BlockSize / 8];
          Array.Copy(data, iv, iv.Length);
          aes.IV = iv;
          using (ICryptoTransform decryptor = aes.CreateDecryptor())
            return encoding.GetString(decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length));
        }
      }
      catch
      {
        return null;
      }
    }
    #endregion
    #region Aes CreateAes(string key)
    private static Aes CreateAes(string key)
    {
      Aes aes = Aes.Create();
      using (SHA256 sha256 = SHA256.Create())
        aes.Key = sha256.ComputeHash(encoding.GetBytes(key));
      return aes;
    }
    #endregion
  }
}
