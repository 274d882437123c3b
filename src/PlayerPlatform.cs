using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Client of the account platform's web API at UtilityConfig.PLAYER_PLATFORM_URL: SMS codes,
/// registration, login and the web payment. Requests are form posts (queries are GETs); each
/// answer is the platform's JSON text. A failed request, or any request while no platform address
/// is set, answers the screens with an empty text and the payment callbacks with "error".
/// </summary>
public class PlayerPlatform
{
    private static PlayerPlatform m_instance = null;

    public static PlayerPlatform Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new PlayerPlatform();
            return m_instance;
        }
    }

    #region Checks
    public bool IsMatch(string input, string pattern)
    {
        return Regex.IsMatch(input, pattern);
    }

    public bool IsEmail(string input)
    {
        return IsMatch(input, RegularExp.Email);
    }

    /// <summary>
    /// Letters and digits only, with at least one of each.
    /// </summary>
    public bool IsPassword(string input)
    {
        return IsMatch(input, RegularExp.NumericOrLetter)
            && !IsMatch(input, RegularExp.Numeric)
            && !IsMatch(input, RegularExp.Letter);
    }
    #endregion

    #region Account
    /// <summary>
    /// Asks for an SMS verification code; the answer goes to RegisterUI.
    /// </summary>
    public void PlayerSendSms(Dictionary<string, string> body)
    {
        Post("sms", body, (response) => UIManager.instance.GetUI<RegisterUI>().CallSendSMSResult(response));
    }

    /// <summary>
    /// Registers by the body's reg_type (mail or sms); the answer goes to RegisterUI.
    /// </summary>
    public void PlayerRegisterSwitch(Dictionary<string, string> body)
    {
        Post("register/" + body["reg_type"], body, (response) => UIManager.instance.GetUI<RegisterUI>().CallRegisterResult(response));
    }

    /// <summary>
    /// Logs in by the body's login_type (acc, third or open_id); the answer goes to LoginUI.
    /// </summary>
    public void PlayerLoginSwitch(Dictionary<string, string> body)
    {
        Post("login/" + body["login_type"], body, (response) => UIManager.instance.GetUI<LoginUI>().CallLoginResult(response));
    }
    #endregion

    #region Payment
    public void PlayerGetPaymentMethods(Dictionary<string, string> query, Action<string> callBack)
    {
        Get("payment/methods", query, callBack);
    }

    public void PlayerGetPaymentProducts(Dictionary<string, string> query, Action<string> callBack)
    {
        Get("payment/products", query, callBack);
    }

    /// <summary>
    /// Opens the platform's payment page for the method (and product) in the browser; the coins
    /// bought come from the game server.
    /// </summary>
    public void PlayerSendToPayment(Dictionary<string, string> data)
    {
        Application.OpenURL(UtilityConfig.PLAYER_PLATFORM_URL + "payment?" + FormEncode(data));
    }
    #endregion

    private void Post(string api, Dictionary<string, string> body, Action<string> onResponse)
    {
        if (string.IsNullOrEmpty(UtilityConfig.PLAYER_PLATFORM_URL))
        {
            Debuger.LogError("PlayerPlatform " + api + " error : no platform address is set");
            onResponse(string.Empty);
            return;
        }

        Methods.StartCoroutinePostWWW(UtilityConfig.PLAYER_PLATFORM_URL + api, FormEncode(body), null, (www) =>
        {
            if (www.error != null)
            {
                Debuger.LogError("PlayerPlatform " + api + " error : " + www.error);
                onResponse(string.Empty);
            }
            else
            {
                onResponse(www.text);
            }
        });
    }

    private void Get(string api, Dictionary<string, string> query, Action<string> callBack)
    {
        if (string.IsNullOrEmpty(UtilityConfig.PLAYER_PLATFORM_URL))
        {
            Debuger.LogError("PlayerPlatform " + api + " error : no platform address is set");
            callBack("error");
            return;
        }

        Methods.StartCoroutineWWW(UtilityConfig.PLAYER_PLATFORM_URL + api + "?" + FormEncode(query), (www) =>
        {
            if (www.error != null)
            {
                Debuger.LogError("PlayerPlatform " + api + " error : " + www.error);
                callBack("error");
            }
            else
            {
                callBack(www.text);
            }
        });
    }

    private static string FormEncode(Dictionary<string, string> fields)
    {
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<string, string> field in fields)
        {
            if (sb.Length > 0)
                sb.Append('&');
            sb.Append(Uri.EscapeDataString(field.Key)).Append('=').Append(Uri.EscapeDataString(field.Value ?? string.Empty));
        }
        return sb.ToString();
    }
}
