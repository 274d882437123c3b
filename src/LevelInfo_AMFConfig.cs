/*
 * Holds VIP and commission configuration read from LevelInfoBin.bin: the bet needed per level
 * jump, a list of VIP level entries and a list of commission rate ranges. The singleton's first
 * access loads everything once, and the getters then search those lists. Several lookups depend on
 * list order. Commission ranges are sorted by rangeId at load, while the VIP list stays in file
 * order until GetMinVipLevel or GetMaxVipLevel sorts it in place by level.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LevelInfo_AMFConfig : AMFConfigLoader
{
    private static LevelInfo_AMFConfig m_instance = null;
    /// <summary>
    /// Stays 0 when the config has no levelUpNeedBet key.
    /// </summary>
    private long levelUpNeedBet = 0; //跳一級需求投注值
    private List<VIPLevelUpInfo> vipLevelUpInfoList = new List<VIPLevelUpInfo>();
    /// <summary>
    /// Although named a map, this is a List, kept sorted by rangeId after loading.
    /// </summary>
    private List<CommissionRateInfo> commissionRateInfoMap = new List<CommissionRateInfo>();  
    private LevelInfo_AMFConfig()
    {
        LoadData();        
    }

    public static LevelInfo_AMFConfig instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new LevelInfo_AMFConfig();
            }
            return m_instance;
        }
    }
    /// <summary>
    /// 載入資料
    /// </summary>
    private void LoadData()
    {
        LoadFromPath("LevelInfoBin.bin");

        // 跳一級需求投注值
        if (amfConfigData.Contains("levelUpNeedBet"))
		{
			levelUpNeedBet = Convert.ToInt64(amfConfigData["levelUpNeedBet"]);
		}

        // 填入VIP升級等級陣列的資料
        if (amfConfigData.Contains("vipLevelUpInfoList"))
        {
            object[] vipLevelUpInfoListTemp = (object[])amfConfigData["vipLevelUpInfoList"];

            foreach (object var in vipLevelUpInfoListTemp)
            {
                AMF.AMFObject data = (AMF.AMFObject)var;
                VIPLevelUpInfo vipLevelUpInfo = new VIPLevelUpInfo();
                // Fields are set by key name, so field order in the file does not matter. Unknown
                // keys are ignored, and absent keys leave their setter uncalled.
                foreach (System.Collections.DictionaryEntry item in (Hashtable)data)
                {
                    switch (item.Key.ToString())
                    {
                        case "level":
                            vipLevelUpInfo.setLevel(Convert.ToInt32(item.Value));
                            break;
                        case "needExp":
                            vipLevelUpInfo.setNeedExp(Convert.ToInt64(item.Value));
                            break;
                        case "keepcount":
                            vipLevelUpInfo.setKeepMachineCount(Convert.ToInt32(item.Value));
                            break;
                        case "keeptime":
                            vipLevelUpInfo.setKeepMachineTime(Convert.ToInt32(item.Value));
                            break;
                        case "offlinekeeptime":
                            vipLevelUpInfo.setKeepMachineTimeOffLine(Convert.ToInt32(item.Value));
                            break;
                        case "maxCreateGroupCount":
                            vipLevelUpInfo.setMaxCreateGroupCount(Convert.ToInt32(item.Value));
                            break;
                        case "maxGroupMemberCount":
                            vipLevelUpInfo.setMaxGroupMemberCount(Convert.ToInt32(item.Value));
                            break;
                        case "maxPrivateCreateGroupCount":
                            vipLevelUpInfo.setMaxPrivateCreateGroupCount(Convert.ToInt32(item.Value));
                            break;
                        case "maxPrivateGroupMemberCount":
                            vipLevelUpInfo.setPrivateGroupMemberCount(Convert.ToInt32(item.Value));
                            break;
                        case "playerlv":
                            vipLevelUpInfo.setRealLevel(Convert.ToInt32(item.Value));
                            break;
                    }
                }
                // 填資料後加到VIP升級等級陣列中
                vipLevelUpInfoList.Add(vipLevelUpInfo);
            }
        }

        // 填入介紹人分潤比率陣列的資料
        if (amfConfigData.Contains("commissionRateInfoMap"))
        {
            AMF.AMFObject comRateInfoTemp = (AMF.AMFObject)amfConfigData["commissionRateInfoMap"];

            // Only the DISTRIBUTOR_INVITE_CODE table is read, and other tables inside
            // commissionRateInfoMap are ignored.
            if (comRateInfoTemp.Contains("DISTRIBUTOR_INVITE_CODE"))
            {
                object[] comRateDataTemp = (object[])comRateInfoTemp["DISTRIBUTOR_INVITE_CODE"];

                foreach (object var in comRateDataTemp)
                {
                    AMF.AMFObject data = (AMF.AMFObject)var;
                    CommissionRateInfo commissionRateInfo = new CommissionRateInfo();
                    foreach (System.Collections.DictionaryEntry item in (Hashtable)data)
                    {
                        switch (item.Key.ToString())
                        {
                            case "rangeId":
                                commissionRateInfo.setRangeId(Convert.ToInt32(item.Value));
                                break;
                            case "lvBeg":
                                commissionRateInfo.setLvBeg(Convert.ToInt32(item.Value));
                                break;
                            case "lvEnd":
                                commissionRateInfo.setLvEnd(Convert.ToInt32(item.Value));
                                break;
                            case "comRate":
                                commissionRateInfo.setComRate(Convert.ToSingle(item.Value));
                                break;
                        }
                    }
                    // 填資料後加到分潤比率陣列中
                    commissionRateInfoMap.Add(commissionRateInfo);
                }
            }
            // 將分潤比率陣列依著 rangeId 由小到大排序
            commissionRateInfoMap.Sort(delegate(CommissionRateInfo x, CommissionRateInfo y)
            {
                // List.Sort is not stable, so entries sharing a rangeId may end up in any relative
                // order.
                return x.getRangeId().CompareTo(y.getRangeId());
            });
        }
    }

    // 取得跳級條件 需求投注值
    public long GetLevelUpNeedBet()
    {
        return levelUpNeedBet;
    }

    //取得VIP升級等級陣列中的最小等級
    public int GetMinVipLevel()
    {
        //先將陣列由小到大作排序
        vipLevelUpInfoList.Sort(delegate(VIPLevelUpInfo x, VIPLevelUpInfo y)
        {
            return x.getLevel().CompareTo(y.getLevel());
        });

        // Sorts the shared list in place, which also fixes the order that GetVIPInfoByLevel and
        // GetVIPLevelByBetCount walk. An empty list makes index 0 throw
        // ArgumentOutOfRangeException.
        return vipLevelUpInfoList[0].getLevel();
    }
    //取得VIP升級等級陣列中的最大等級
    public int GetMaxVipLevel()
    {
        //先將陣列由小到大作排序
        vipLevelUpInfoList.Sort(delegate(VIPLevelUpInfo x, VIPLevelUpInfo y)
        {
            return x.getLevel().CompareTo(y.getLevel());
        });
        // Uses the same in-place sort, so the last element then holds the highest level.
        return vipLevelUpInfoList[vipLevelUpInfoList.Count - 1].getLevel();
    }

    // 取得指定等級的VIP升級等級資訊
    public VIPLevelUpInfo GetVIPInfo(int VIPLevel)
    {
        // Returns the first entry with exactly this level, or null.
        for (int i = 0; i < vipLevelUpInfoList.Count; i++)
        {
            if (vipLevelUpInfoList[i].getLevel() == VIPLevel)
            {
                return vipLevelUpInfoList[i];
            }
        }
        return null;
    }
    // 取得指定(原始)等級的VIP升級等級資訊
    public VIPLevelUpInfo GetVIPInfoByLevel(int Level)
    {
        // Scans from the end and returns the last entry whose real level is at or below Level.
        // With real levels 1, 10, 20 in that order, Level 15 skips 20 and returns the entry with
        // 10. Returns null when Level is below all of them.
        for (int i = vipLevelUpInfoList.Count - 1; i >= 0; i--)
        {
            if (Level >= vipLevelUpInfoList[i].getRealLevel())
            {
                return vipLevelUpInfoList[i];
            }
        }
        return null;
    }
    // 取得指定下注額的VIP等級
    public int GetVIPLevelByBetCount(long BetCount)
    {
        int level = 0;
        // Walks from the start, keeping the level of each entry whose needExp the bet reaches, and
        // stops at the first it does not reach. For needExp 0, 100, 500 with levels 0, 1, 2, a
        // BetCount of 300 gives 1. Returns 0 when the list is empty or the first entry is out of
        // reach.
        for (int i = 0; i < vipLevelUpInfoList.Count; i++)
        {
            if (BetCount >= vipLevelUpInfoList[i].getNeedExp())
            {
                level = vipLevelUpInfoList[i].getLevel();
            }
            else
            {
                break;
            }
        }
        return level;
    }

    // 取得指定VIP等級的分潤比率
    public float GetCommissionRate(int Level)
    {
        float comRate = 0f;
        for (int i = 0; i < commissionRateInfoMap.Count; i++)
        {
            // Ranges are inclusive at both ends and searched in rangeId order, so the first
            // containing range wins. Ranges 1–5 at 0.1 and 6–10 at 0.2 give 0.2 for Level 6, and
            // the result is 0 when no range covers the level.
            if (commissionRateInfoMap[i].getLvBeg() <= Level && commissionRateInfoMap[i].getLvEnd() >= Level)
            {
                comRate = commissionRateInfoMap[i].getComRate();
                break;
            }  
        }       
        return comRate;
    }   
    // 取得分潤比率陣列
    public List<CommissionRateInfo> GetComRateInfoList()
    {
        // Returns the internal list itself, so changes by a caller alter what GetCommissionRate
        // sees.
        return commissionRateInfoMap;
    }
}
