/*
 * Provides localized text by id from a per-language StringTableBin file. The singleton's first
 * access loads the table for the current language. ReSetStringTable_And_SetSceneStringApply
 * reloads it for another language, then re-runs every enabled StringApply under the scene root so
 * on-screen text updates. GetString and its wrappers serve lookups, and GetChangeWayDesc maps a
 * change-way enum value to text.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using com.P30_FishingJoy;

public class StringTable_AMFConfig : AMFConfigLoader
{
    private static StringTable_AMFConfig m_instance = null;
    private Dictionary<string, string> DicStringTable = new Dictionary<string, string>();

    private StringTable_AMFConfig()
    {
        LoadData();
    }

    public static StringTable_AMFConfig instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new StringTable_AMFConfig();
            }
            return m_instance;
        }
    }
    /// <summary>
    /// 載入資料
    /// </summary>
    private void LoadData(int language = 0)
    {
        string fileName = "StringTableBin_" + (int)UtilityConfig.NOW_LANGUAGE + ".bin";

        // A language of 0 means the current language setting, and any other value names the file
        // directly, so 2 loads StringTableBin_2.bin.
        if (language != 0)
            fileName = "StringTableBin_" + language + ".bin";

        // Cleared before loading so that a language switch leaves no keys from the previous table.
        DicStringTable.Clear();
        LoadFromPath(fileName);

        if (amfConfigData.Contains("stringMap"))
        {
            AMF.AMFObject stringMapObj = (AMF.AMFObject)amfConfigData["stringMap"];
            foreach (System.Collections.DictionaryEntry obj in (Hashtable)stringMapObj)
            {
                string number = obj.Key.ToString();
                string StringTable = obj.Value.ToString();
                DicStringTable.Add(number, StringTable);
            }
        }
    }

    private void ReLoadAllStringTable()
    {
        GameObject parent = UIManager.instance.SceneObjRoot;        // 抓出Palace場景用的ObjRoot
        if (parent != null)
        {
            // Passing true includes components on inactive objects, but only enabled ones are
            // re-run.
            StringApply[] allStringTableApply = parent.GetComponentsInChildren<StringApply>(true);
            for (int i = 0; i < allStringTableApply.Length; i++)
            {
                if (allStringTableApply[i].enabled)
                    allStringTableApply[i].Start();
            }
        }
        else
        {
            Debug.LogWarning("SceneObjRoot 參考未抓到");
        }
    }

    public void ReSetStringTable_And_SetSceneStringApply(int language = 0)
    {
        // Drops the previously loaded config data before LoadData reads the new file.
        amfConfigData = null;
        LoadData(language);

        ReLoadAllStringTable();
    }

    public string GetString(int index)
	{
        // Integer ids are looked up by their decimal text, so 15 reads the key 15.
        return GetString(index.ToString());
    }

    public string GetString(string key)
    {
        string result = string.Empty;
        // TryGetValue sets result to null on a miss, and the branch below turns that into an empty
        // string.
        DicStringTable.TryGetValue(key, out result);

        if (!string.IsNullOrEmpty(result))
        {
            // Turns the two-character sequence backslash-n stored in the table into a real line
            // break.
            result = result.Replace("\\n","\n");
        }
        else
        {
            result = string.Empty;
        }
		return result;
    }

    public bool TryGetString(int index,out string sResult)
    {
        sResult = GetString(index);
        // True only when the id exists and its text is non-empty.
        return !string.IsNullOrEmpty(sResult);
    }

    /// <summary>
    /// 由 ChangeWay 取得顯示文字
    /// </summary>
    /// <returns></returns>
    public string GetChangeWayDesc(int changeWayId, byte changeWayTypeA)
    {
        switch (changeWayTypeA)
        {
            case (byte)StorageLogType.STORAGE_BANK:
                BankMoneyChangeWayType enChangeWay = (BankMoneyChangeWayType)changeWayId;
                int stringTableIDBank = 0;
                string desc = string.Empty;
                try
                {
                    // If the enum's string value parses as an integer, it is treated as a
                    // string-table id and looked up; otherwise that string itself is shown. An
                    // exception is logged and leaves the description empty.
                    desc = int.TryParse(CommonFunc.GetStringValue(enChangeWay), out stringTableIDBank) ? GetString(stringTableIDBank) : CommonFunc.GetStringValue(enChangeWay);
                }
                catch (Exception)
                {
                    Debuger.LogWarning("ChangeWay沒有編號: changeWayId");
                }                
                return desc;
            case (byte)StorageLogType.STORAGE_CASH:
                CashChangeWayType enChangeWayTypeCash = (CashChangeWayType)changeWayId;
                int stringTableIDCash = 0;
                string descCash = string.Empty;
                try
                {
                    descCash = int.TryParse(CommonFunc.GetStringValue(enChangeWayTypeCash), out stringTableIDCash) ? GetString(stringTableIDCash) : CommonFunc.GetStringValue(enChangeWayTypeCash);
                }
                catch (Exception)
                {
                    Debuger.LogWarning("ChangeWay沒有編號: changeWayId");
                }                
                return descCash;
            case (byte)StorageLogType.STORAGE_DAILY_REV_EXP:
                DailyRevExpChangeWayType enChangeWayTypeRevExp = (DailyRevExpChangeWayType)changeWayId;
                int stringTableIDRevExp = 0;
                string descRevExp = string.Empty;
                try
                {
                    descRevExp = int.TryParse(CommonFunc.GetStringValue(enChangeWayTypeRevExp), out stringTableIDRevExp) ? GetString(stringTableIDRevExp) : CommonFunc.GetStringValue(enChangeWayTypeRevExp);
                }
                catch (Exception)
                {
                    Debuger.LogWarning("ChangeWay沒有編號 : changeWayId");
                }
                return descRevExp;
            default:
                // Any other storage log type yields an empty string.
                return string.Empty;
        }        
    }
}
