/*
 * Derives a 24-byte Triple DES key from a secret string and encrypts or decrypts byte arrays with
 * it. decrypt3des undoes encrypt3des only when both are given the same key.
 */
namespace SyteLio {
  using System;
  using System.IO;
  using System.Security.Cryptography;
  using System.Text;

  // Triple DES over byte arrays. The result of encrypt3des is base64 text (ASCII bytes) holding
  // the IV followed by the cipher text, so it survives being passed around as a string.
  public class CryptoTools {
    public static byte[] generateKey(string secret) {
      MD5 md5 = new MD5CryptoServiceProvider();
      byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(secret));
      // The 16-byte MD5 hash fills bytes 0 to 15, and its first 8 bytes are repeated in bytes 16
      // to 23, so the third DES key equals the first.
      byte[] key = new byte[24];
      Array.Copy(hash, 0, key, 0, 16);
      Array.Copy(hash, 0, key, 16, 8);
      return key;
    }

    public static byte[] encrypt3des(byte[] data, byte[] key) {
      TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
      des.Key = key;
      // Each call gets a fresh random IV, so the same data and key give different output each
      // time; decrypt3des reads the IV back from the first 8 bytes.
      des.GenerateIV();
      MemoryStream ms = new MemoryStream();
      ms.Write(des.IV, 0, des.IV.Length);
      CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
      cs.Write(data, 0, data.Length);
      cs.FlushFinalBlock();
      return Encoding.ASCII.GetBytes(Convert.ToBase64String(ms.ToArray()));
    }

    public static byte[] decrypt3des(byte[] data, byte[] key) {
      byte[] raw = Convert.FromBase64String(Encoding.ASCII.GetString(data));
      TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
      des.Key = key;
      byte[] iv = new byte[8];
      Array.Copy(raw, 0, iv, 0, 8);
      des.IV = iv;
      MemoryStream ms = new MemoryStream();
      CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
      cs.Write(raw, 8, raw.Length - 8);
      cs.FlushFinalBlock();
      return ms.ToArray();
    }
  }
}
