using System.Collections.Generic;

/// <summary>
/// The random name table that the create-character and rename windows draw from: family names,
/// and given names for each gender (true: male, false: female).
/// </summary>
public class AnyName_AMFConfig : AMFConfigLoader
{
    private static AnyName_AMFConfig m_instance = null;
    private List<string> familyNameList = new List<string>();
    private List<string> maleNameList = new List<string>();
    private List<string> femaleNameList = new List<string>();

    private AnyName_AMFConfig()
    {
        LoadData();
    }

    public static AnyName_AMFConfig instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new AnyName_AMFConfig();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// 載入資料
    /// </summary>
    private void LoadData()
    {
        LoadFromPath("AnyNameBin.bin");
        AddNames(familyNameList, "familyNameList");
        AddNames(maleNameList, "maleNameList");
        AddNames(femaleNameList, "femaleNameList");
    }

    private void AddNames(List<string> list, string key)
    {
        if (!amfConfigData.Contains(key))
            return;
        foreach (object name in (object[])amfConfigData[key])
            list.Add(name.ToString());
    }

    /// <summary>
    /// A family name and a given name of the gender, each drawn at random.
    /// </summary>
    public string GetRandomName(bool gender)
    {
        List<string> givenNames = gender ? maleNameList : femaleNameList;
        return PickOne(familyNameList) + PickOne(givenNames);
    }

    private static string PickOne(List<string> list)
    {
        return list[UnityEngine.Random.Range(0, list.Count)];
    }
}
