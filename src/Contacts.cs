/*
 * Bridges to Android Java code through Unity's AndroidJavaClass. getContacts asks a plugin class
 * for the device's contacts as one string and passes it to ParsePhoneNumber, and SendSMSInvite
 * asks another plugin class to send a text; both only work in an Android player.
 */
using System.Collections.Generic;
using Assets.Script;
using UnityEngine;

public class Contacts
{
    public  static string phoneData;

    public static List<Assets.Script.Contact> getContacts()
    {
        AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // The plugin method needs the running activity, read from UnityPlayer's static
        // currentActivity field.
        AndroidJavaObject curActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass jclFind = new AndroidJavaClass("com.example.branedor.msplayerphonenumber.MSPlayerPhoneNumber");
        phoneData = jclFind.CallStatic<string>("getPhoneNumber", new object[]{curActivity});
        Debuger.Log("phoneData : " + phoneData);
        // On null or empty data, phoneData is overwritten with a readable message and null is
        // returned; otherwise phoneData keeps the raw string that was parsed.
        if (phoneData == "" || phoneData == null)
        {
            phoneData = "not find any data...";
            return null;
        }
        return Assets.Script.ParsePhoneNumber.parseContacts(phoneData);
    } // GetContacts


    //----------------------------------------------------------------------------------------------
    //发送邀请使用
    //---------------------------------
    //----------------------------------------
    public static bool SendSMSInvite(string phone, string message)
    {
        AndroidJavaClass jclFc = new AndroidJavaClass("com.example.branedor.msplayerphonenumber.MSInviteSendSMS");
        // Returns whatever bool the Java sendSMSMessage method reports.
        return jclFc.CallStatic<bool>("sendSMSMessage", new object[] { phone, message });
    }

}
