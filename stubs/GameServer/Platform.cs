// The stand-in for the game's server: the account web platform that PlayerPlatform.cs calls at
// PLAYER_PLATFORM_URL. Form posts in, JSON out: SMS codes (printed on this console instead of
// being texted), registration by phone or mail, login by account and password or by open id
// (each login hands out a new login code, which the game server then takes for the account), the
// certification page (a visit certifies the account) and the payment queries, which answer that
// no payment method is offered (the stand-in takes no money). It stands in for the content
// servers too, from the Web folder beside it: the asset bundles at ASSETBUNDLE_URL_* (bundles/,
// each game's bundle and its .manifest as blank placeholders; a folder's address gives the
// manifest bundle of the bundles in it) and the ads at ACTIVE_ADS_PATH (ads/: banner.json, each
// ad's ad.json and blank banner images; the time windows in the JSON hold the day it is served).
// An error answer carries errmsg and the errcode that the client maps to its own text
// (MultiCountryDataBin's platformErrorMsgMap: 1002 wrong account or password, 1003 account taken).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Platform
    {
        public const string ERR_WRONG_ACCOUNT_OR_PASSWORD = "1002";
        public const string ERR_ACCOUNT_TAKEN = "1003";
        public const string ERR_WRONG_SMS_CODE = "1004";
        public const string ERR_NOT_OFFERED = "1005";

        private readonly World m_world;
        private HttpListener m_listener;

        public Platform(World world)
        {
            m_world = world;
        }

        public int Port { get; private set; }

        /// <summary>
        /// Listens on the port; 0 takes a free one.
        /// </summary>
        public void Start(int port)
        {
            if (port == 0)
            {
                TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            m_listener = new HttpListener();
            m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            m_listener.Start();
            Port = port;
            new Thread(Loop) { IsBackground = true, Name = "GameServer.Platform" }.Start();
        }

        public void Stop()
        {
            if (m_listener != null)
                m_listener.Close();
            m_listener = null;
        }

        private void Loop()
        {
            HttpListener listener = m_listener;
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string api = context.Request.Url.AbsolutePath.Trim('/');
            if (context.Request.HttpMethod == "GET" && Serve(context, api))
                return;
            NameValueCollection fields;
            if (context.Request.HttpMethod == "POST")
            {
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    fields = HttpUtility.ParseQueryString(reader.ReadToEnd());
            }
            else
            {
                fields = HttpUtility.ParseQueryString(context.Request.Url.Query);
            }

            Dictionary<string, object> reply;
            int status = 200;
            lock (m_world)
            {
                switch (api)
                {
                    case "sms":
                        reply = Sms(fields);
                        break;
                    case "register/sms":
                        reply = Register(fields["phone_number"], fields["password"], fields["country_code"], fields["sms_code"]);
                        break;
                    case "register/mail":
                        reply = Register(fields["mail"], fields["password"], null, null);
                        break;
                    case "login/acc":
                        reply = LoginByAccount(fields["account"], fields["password"]);
                        break;
                    case "login/open_id":
                        reply = LoginByOpenId(fields["open_id"]);
                        break;
                    case "login/third":
                        reply = Error(ERR_NOT_OFFERED, "Third-party sign-in is not offered.");
                        break;
                    case "certification":
                        reply = Certify(fields["open_id"]);
                        break;
                    case "payment/methods":
                        reply = new Dictionary<string, object> { { "payment_methods", new object[0] } };
                        break;
                    case "payment/products":
                        reply = new Dictionary<string, object> { { "pm_id", fields["pm_id"] }, { "payment_products", new object[0] } };
                        break;
                    default:
                        reply = Error("404", "No such service.");
                        status = 404;
                        break;
                }
            }

            string text = JsonConvert.SerializeObject(reply);
            Server.Log("web " + context.Request.HttpMethod + " /" + api + " " + Describe(fields) + " -> " + text);
            byte[] body = Encoding.UTF8.GetBytes(text);
            try
            {
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception e)
            {
                Server.Log("web answer failed: " + e.Message);
            }
        }

        /// <summary>
        /// A file or folder of the Web folder: false when there is none.
        /// </summary>
        private static bool Serve(HttpListenerContext context, string api)
        {
            string path = Path.Combine(AppContext.BaseDirectory, "Web", api);
            byte[] body;
            if (Directory.Exists(path))
            {
                StringBuilder manifest = new StringBuilder("UnityFS\n");
                foreach (string file in Directory.GetFiles(path, "*.manifest"))
                {
                    string text = File.ReadAllText(file);
                    manifest.Append(Path.GetFileNameWithoutExtension(file) + " " + text.Substring(text.IndexOf("Hash: ") + 6, 32) + "\n");
                }
                body = Encoding.ASCII.GetBytes(manifest.ToString());
            }
            else if (path.EndsWith(".json") && File.Exists(path))
            {
                JToken json = JToken.Parse(File.ReadAllText(path));
                long today = new DateTimeOffset(DateTime.Today).ToUnixTimeSeconds();
                foreach (JValue begin in json.SelectTokens("$..beginTime"))
                    begin.Value = today;
                foreach (JValue end in json.SelectTokens("$..endTime"))
                    end.Value = today + 2 * 86400;
                body = Encoding.UTF8.GetBytes(json.ToString(Formatting.None));
            }
            else if (File.Exists(path))
                body = File.ReadAllBytes(path);
            else
                return false;

            Server.Log("web GET /" + api + " -> " + body.Length + " bytes");
            try
            {
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception e)
            {
                Server.Log("web answer failed: " + e.Message);
            }
            return true;
        }

        private Dictionary<string, object> Sms(NameValueCollection fields)
        {
            string phone = fields["phone_number"];
            if (string.IsNullOrEmpty(phone))
                return Error(ERR_WRONG_ACCOUNT_OR_PASSWORD, "No phone number.");
            if (m_world.FindAccount(phone) != null)
                return Error(ERR_ACCOUNT_TAKEN, "This phone number is registered already.");

            string code = m_world.NewDigits(6);
            m_world.SmsCodes[fields["country_code"] + " " + phone] = code;
            Server.Log("SMS to +" + fields["country_code"] + " " + phone + ": verification code " + code);
            return Success();
        }

        private Dictionary<string, object> Register(string name, string password, string countryCode, string smsCode)
        {
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(password))
                return Error(ERR_WRONG_ACCOUNT_OR_PASSWORD, "No account or password.");
            if (countryCode != null)
            {
                string sent;
                if (!m_world.SmsCodes.TryGetValue(countryCode + " " + name, out sent) || sent != smsCode)
                    return Error(ERR_WRONG_SMS_CODE, "The SMS verification code is wrong.");
            }
            if (m_world.FindAccount(name) != null)
                return Error(ERR_ACCOUNT_TAKEN, "This account is registered already.");

            if (countryCode != null)
                m_world.SmsCodes.Remove(countryCode + " " + name);
            Account account = m_world.AddAccount(name, password);
            Dictionary<string, object> reply = Success();
            reply["open_id"] = account.OpenId;
            return reply;
        }

        private Dictionary<string, object> LoginByAccount(string name, string password)
        {
            Account account = m_world.FindAccount(name ?? string.Empty);
            if (account == null || account.Password != password)
                return Error(ERR_WRONG_ACCOUNT_OR_PASSWORD, "Wrong account or password.");
            return LoginReply(account);
        }

        private Dictionary<string, object> LoginByOpenId(string openId)
        {
            Account account = m_world.FindAccountByOpenId(openId);
            if (account == null)
                return Error(ERR_WRONG_ACCOUNT_OR_PASSWORD, "No such account.");
            return LoginReply(account);
        }

        /// <summary>
        /// The certification page (CertificationUI opens it in the browser): the stand-in takes the
        /// visit as the player's certification of the account.
        /// </summary>
        private Dictionary<string, object> Certify(string openId)
        {
            Account account = m_world.FindAccountByOpenId(openId);
            if (account == null)
                return Error(ERR_WRONG_ACCOUNT_OR_PASSWORD, "No such account.");
            account.Verified = true;
            return Success();
        }

        private Dictionary<string, object> LoginReply(Account account)
        {
            account.LoginCode = Guid.NewGuid().ToString("N");
            Dictionary<string, object> reply = Success();
            reply["open_id"] = account.OpenId;
            reply["login_code"] = account.LoginCode;
            return reply;
        }

        private static Dictionary<string, object> Success()
        {
            return new Dictionary<string, object> { { "errcode", "0" }, { "errmsg", string.Empty } };
        }

        private static Dictionary<string, object> Error(string code, string message)
        {
            return new Dictionary<string, object> { { "errcode", code }, { "errmsg", message } };
        }

        /// <summary>
        /// The form's fields for the log, passwords left out.
        /// </summary>
        private static string Describe(NameValueCollection fields)
        {
            List<string> parts = new List<string>();
            foreach (string key in fields.AllKeys)
            {
                if (key == null)
                    continue;
                parts.Add(key + "=" + (key == "password" ? "***" : fields[key]));
            }
            return "{" + string.Join(" ", parts) + "}";
        }
    }
}
