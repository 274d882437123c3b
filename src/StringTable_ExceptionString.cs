/*
 * Loads exception message texts from ExceptionStringListBin.bin into a map from message index to
 * per-language strings. The singleton's first access loads them once. GetExString then picks the
 * text for the current language setting, logging an error and returning an empty string when the
 * index or language is absent.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class StringTable_ExceptionString : AMFConfigLoader
{

    private static StringTable_ExceptionString m_instance = null;
    private Dictionary<int, Dictionary<E_Language, string>> mExstringData = new Dictionary<int, Dictionary<E_Language, string>>();

    private StringTable_ExceptionString()
    {
        LoadData();
    }

    public static StringTable_ExceptionString instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new StringTable_ExceptionString();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// 載入資料
    /// </summary>
    private void LoadData()
    {
        string fileName = "ExceptionStringListBin.bin";

        // Replaces the map with a fresh one before reading, so it starts empty.
        mExstringData = new Dictionary<int, Dictionary<E_Language, string>>();
        LoadFromPath(fileName);

        if (amfConfigData.Contains("infoList"))
        {
            object[] infoListArray = (object[])amfConfigData["infoList"];

            foreach (object var in infoListArray)
            {
                // An entry with no index key is stored under 0.
                int index = 0;
                Dictionary<E_Language, string> langList = new Dictionary<E_Language, string>();
                AMF.AMFObject data = (AMF.AMFObject)var;
                // Each language field is optional, so an entry simply lacks any language the file
                // omits.
                foreach (System.Collections.DictionaryEntry item in (Hashtable)data)
                {
                    switch (item.Key.ToString())
                    {
                        case "index":
                            index = Convert.ToInt32(item.Value);
                            break;
                        // The keys stringTW, stringJP, stringCN and stringEN map to four
                        // E_Language values, and other keys are ignored.
                        case "stringTW":
                            langList.Add(E_Language.TRADITIONAL_CHINESE, item.Value.ToString());
                            break;
                        case "stringJP":
                            langList.Add(E_Language.JAPAN, item.Value.ToString());
                            break;
                        case "stringCN":
                            langList.Add(E_Language.SIMPLIFIED_CHINESE, item.Value.ToString());
                            break;
                        case "stringEN":
                            langList.Add(E_Language.ENGLISH, item.Value.ToString());
                            break;
                    }
                }
                // On a duplicate index the first entry is kept, and later ones are logged and
                // dropped.
                if (!mExstringData.ContainsKey(index))
                {
                    mExstringData.Add(index, langList);
                }
                else
                {
                    Debuger.LogError("例外文字表編號重複 : " + index);
                }
            }
        }
    }

    public string GetExString(int index)
    {
        if (mExstringData.ContainsKey(index))
        {
            // There is no fallback to another language, so a missing translation yields an empty
            // string rather than text in some other language.
            if (mExstringData[index].ContainsKey(UtilityConfig.NOW_LANGUAGE))
            {
                return mExstringData[index][UtilityConfig.NOW_LANGUAGE];
            }
            else
            {
                Debuger.LogError("在國家" + UtilityConfig.NOW_LANGUAGE + "中讀不到編號 : " + index + " 的值");
                return string.Empty;
            }
        }
        else
        {
            Debuger.LogError("例外字串表不存在編號 : " + index + " 的資料");
            return string.Empty;
        }
    }
}
