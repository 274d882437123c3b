/*
 * Static string helpers: MD5 to bytes or lowercase hex, DES encryption of UTF-8 text to and from
 * Base64, the current Unix time in seconds, and swapping @id@ placeholders in UI Text for string
 * table entries. EncryptByDES and DecryptByDES build key and IV the same way, so text round-trips
 * only when both receive the same key and iv strings.
 */
using System;
using System.Text;
using System.Security.Cryptography;

using System.IO;
using UnityEngine;
using UnityEngine.UI;


public class StringTools {

    // 将字符串做MD5更新并取得Hash值
    public static byte[] HashByMD5(string source)
    {
        // MD5で計算するためのクラス
        var md5CSP = new MD5CryptoServiceProvider();

        // ハッシュ用のバッファ
        return md5CSP.ComputeHash(Encoding.UTF8.GetBytes(source));
    }

    public static string GetMD5ToString(string source)
    {
        var bs = HashByMD5(source);

        // BitConverter yields pairs such as 0A-FF; removing the dashes and lowercasing gives 32
        // hex characters for the 16-byte hash.
        return System.BitConverter.ToString(bs).Replace("-", string.Empty).ToLower();
    }

    public static string EncryptByDES(string source, string key, string iv)
    {
        // The key comes from Rfc2898DeriveBytes over key, with MD5(key) as salt, taking KeySize/8
        // = 8 bytes; the IV is the first BlockSize/8 = 8 bytes of MD5(iv).
        DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
        //パスワード文字列からSalt値を作る
        var derive = new Rfc2898DeriveBytes(key, HashByMD5(key));
        //Keyを生成
        DES.Key = derive.GetBytes(DES.KeySize / 8);
         //IVを生成
        byte[] ivBytes = new byte[DES.BlockSize / 8];
        Array.Copy(HashByMD5(iv), ivBytes, ivBytes.Length);
        DES.IV = ivBytes;
        // 文字列をByte型配列に変換
        byte[] bytIn = System.Text.Encoding.UTF8.GetBytes(source);

        // 暗号化したデータを保存するメモリストリーム
        MemoryStream msOut = new MemoryStream();

        try
        {
            // メモリストリームにバイナリデータを書き込むためのストリーム
            CryptoStream crpStream = new CryptoStream(msOut, DES.CreateEncryptor(), CryptoStreamMode.Write);

            // 暗号化されたデータの書き出し
            crpStream.Write(bytIn, 0, bytIn.Length);

            // クローズして、バッファのものを書き出す
            crpStream.FlushFinalBlock();

            // ToArray is read after FlushFinalBlock so the padded last block is included; 5 input
            // bytes pad to one 8-byte block, which is 12 Base64 characters.
            return Convert.ToBase64String(msOut.ToArray());
        }

        finally
        {
            // msOut is closed even when encryption throws; the exception still propagates.
            if (msOut != null) msOut.Close();
        }
    }

    /// <summary>
    /// DESを使って文字列を復号化する
    /// </summary>
    /// <param name = "encrypted">暗号化された文字列</param>
    /// <param name = "key">パスワード文字列(マルチバイト文字使用不可)</param>
    /// <returns>復号化された文字列</returns>
    public static string DecryptByDES(string encrypted, string key, string iv)
    {
        DESCryptoServiceProvider DES = new DESCryptoServiceProvider();
        //パスワード文字列からSalt値を作る
        var derive = new Rfc2898DeriveBytes(key, HashByMD5(key));
        //Keyを生成
        DES.Key = derive.GetBytes(DES.KeySize / 8);
        //IVを生成
        byte[] ivBytes = new byte[DES.BlockSize / 8];
        Array.Copy(HashByMD5(iv), ivBytes, ivBytes.Length);
        DES.IV = ivBytes;

        // 文字列をByte型配列に変換
        byte[] bytIn = Convert.FromBase64String(encrypted);

        // 復号化したデータを保存するメモリストリーム
        MemoryStream msOut = new MemoryStream();

        try
        {
            // メモリストリームにバイナリデータを書き込むためのストリーム
            CryptoStream crpStream = new CryptoStream(msOut, DES.CreateDecryptor(), CryptoStreamMode.Write);

            // 暗号化されたデータの書き出し
            crpStream.Write(bytIn, 0, bytIn.Length);

            // クローズして、バッファのものを書き出す
            crpStream.FlushFinalBlock();

            // Decodes as UTF-8, mirroring the encoding EncryptByDES used on the way in.
            return System.Text.Encoding.UTF8.GetString(msOut.ToArray());
        }

        finally
        {
            if (msOut != null) msOut.Close();
        }
    }

    // UnixTimeStamp 取得
    public static string GetUnixTimeStamp()
    {
        int unixtime = 0;

        // Whole seconds since the Unix epoch, with the fraction dropped by the int cast.
        unixtime = (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;

        return unixtime.ToString();
    }


    /// <summary>
    /// 2014.09.22 add for string table convert
    /// </summary>
    /// <param name="obj"></param>
    public static void StringTableConver(GameObject obj)
    {
        // Passing true includes Text components on inactive children.
        Text[] arrayVar = obj.GetComponentsInChildren<Text>(true);
      
        for (int i = 0; i < arrayVar.Length; i++)
        {
            // Only text longer than five characters and wrapped in @ qualifies: "@1234@" becomes
            // id 1234, while "@123@" has length 5 and is left alone. Every @ is stripped, and
            // int.Parse throws if anything other than a number remains.
            if (arrayVar[i].text.Length > 5 && arrayVar[i].text.Substring(0, 1) == "@" && arrayVar[i].text.Substring(arrayVar[i].text.Length - 1, 1) == "@")
            {
				string str = arrayVar[i].text.Replace("@", string.Empty );
               arrayVar[i].text = StringTable_AMFConfig.instance.GetString ( int.Parse(str) );
            }
        }
    }
}
