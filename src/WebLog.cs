/*
 * Sends game log lines to a fixed collector host as raw HTTP POSTs. SendLog queues the work on a
 * Factory; Send wraps the text with the player's nickname and link mode in a Log, which serializes
 * itself to JSON and DES-encrypts it to hex, and the result is posted as form field l over a new
 * TCP socket on port 80.
 */
using UnityEngine;
using System.IO;
using System.Net.Sockets;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System;

public class WebLog : InstanceMaker <WebLog >
{
    string host = "log-collector.example";

    class Log
    {
        //jason encode的table
        public string name;
        public string log;
        public string server;
        public Log(string log, string name, string server)
        {
            this.name =name;
            this.log =log;
            this.server = server;

           string json = UnityEngine.JsonUtility.ToJson(this);
            byte[]  byteArray = Encoding.UTF8.GetBytes(json);
            // JsonUtility serializes only the public fields name, log and server; encode is a
            // property and is set after serializing.
            encode = Des.EncryptDES(json, "YOUR_KEY"); //現在用des加密
            Debuger.LogWarning(encode);
        }
        public string encode { get; private set; }

    }

    /// <summary>
    /// SendLog hands each send to this factory's TryAddAction instead of running it in the caller.
    /// </summary>
    FactoryTest.Factory factory = new FactoryTest.Factory(1);


    public virtual string GetName()
    {
        return User.instance.userData.NickName;
    }

    public void SendLog(string log)
    {
        factory.TryAddAction ( () =>
        {
            Send(log);
        } );
    }

    void Send(string log)
    {
        // Hex output contains only 0-9 and A-F, so it needs no URL escaping inside the form body.
        Send(host, string.Format("l={0}", new Log(log, GetName(), UtilityConfig.GetGameSetting().e_LinkMode.ToString()).encode));
    }

    /// <summary>
    /// Resolves server through DNS and tries its addresses in order, returning the first socket
    /// left connected, or null when the address list is empty.
    /// </summary>
    Socket ConnectSocket(string server, int port)
    {
        Socket s = null;
        IPHostEntry hostEntry = null;

        hostEntry = Dns.GetHostEntry(server);

        foreach (IPAddress address in hostEntry.AddressList)
        {
            IPEndPoint ipe = new IPEndPoint(address, port);
            Socket tempSocket = new Socket(ipe.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            tempSocket.Connect(ipe);

            if (tempSocket.Connected)
            {
                s = tempSocket;
                break;
            }
            else
            {
                continue;
            }
        }
        return s;
    }

    void Send (string host, string postData)
    {
        string httpRequest =
      "POST /index2.php HTTP/1.1\r\n" +
      "Host: {0}\r\n" +
      "Connection: Keep-Alive\r\n" +
      "Content-Type: application/x-www-form-urlencoded\r\n" +
      "Content-Length: {1}\r\n" +
      "\r\n" +
      "{2}\r\n";

        // Content-Length counts the UTF-8 bytes of postData, not characters, so multi-byte text is
        // measured correctly; "l=AB" gives 4.
        httpRequest = string.Format(httpRequest, host, Encoding.UTF8.GetBytes(postData).Length, postData);

        byte[] SendBytes = Encoding.UTF8.GetBytes(httpRequest);
        Socket httpSocket = ConnectSocket(host, 80);
        httpSocket.Send(SendBytes, SendBytes.Length, SocketFlags.None);

    }


    public class Des
    {
       
        /// <summary>
        /// The first 8 ASCII characters of encryptKey serve as both DES key and IV; any failure,
        /// including a key shorter than 8, returns null. Output is uppercase hex, so 5 UTF-8 bytes
        /// padded to one block give 16 characters.
        /// </summary>
        public static string EncryptDES(string encryptString, string encryptKey = "1234abcd")
        {
            try
            {
                byte[] rgbKey = Encoding.ASCII.GetBytes(encryptKey.Substring(0, 8));
                byte[] rgbIV = rgbKey;
                byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
                DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                cStream.FlushFinalBlock();
                StringBuilder ret = new StringBuilder();
                foreach (byte b in mStream.ToArray())
                {
                    ret.AppendFormat("{0:X2}", b);
                }
                ret.ToString();
                return ret.ToString();

            }
            catch
            {
                return null;
            }
        }

        public static string DecryptDES(string decryptString, string decryptKey = "1234abcd")
        {
            try
            {
                byte[] rgbKey = Encoding.ASCII.GetBytes(decryptKey);
                byte[] rgbIV = rgbKey;
                 
                
                // Reads two hex characters per byte, and an odd trailing character is ignored by
                // the integer division; the whole key is used here, so it must be exactly 8 ASCII
                // bytes or null comes back.
                byte[] inputByteArray = new byte[decryptString.Length / 2];
                for (int x = 0; x < decryptString.Length / 2; x++)
                {
                    int i = (Convert.ToInt32(decryptString.Substring(x * 2, 2), 16));
                    inputByteArray[x] = (byte)i;

                }
                DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                cStream.FlushFinalBlock();
                return Encoding.UTF8.GetString(mStream.ToArray());

            }
          
            catch
            {
                return null;
            }
        }
    }



}
