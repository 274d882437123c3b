/*
 * Decides, for the configured language region, which login, registration, character-creation and
 * chat UI pieces are shown, and what values some of them receive. Nearly every method switches on
 * mGamesetting.e_Language and then toggles GameObjects or a Dropdown passed in by the caller.
 * Login_UseActivityBG instead reads the setting through UtilityConfig.GetGameSetting(). For the
 * country dropdown, ChangeSelectCountryToDefult builds the code list with
 * Register_GetCountryCodeList, fills the dropdown through Register_Set_DropdownData, and then
 * decides whether the player may change the selection. Languages not named in a switch fall to its
 * default branch or to the method's final return.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MultiCountry_UIConfig : MonoBehaviour
{
    /// <summary>
    /// Loaded once, when the class is first used, from the Resources asset "GameSetting".
    /// Resources.Load returns null when no GameSetting asset exists at that path, and then every
    /// method that reads e_Language from this field throws.
    /// </summary>
    static GameSetting mGamesetting = Resources.Load<GameSetting>("GameSetting");

    #region Login
    /// <summary>
    /// The two objects always end up in opposite states. Only TRADITIONAL_CHINESE shows ActivityBG,
    /// and every other value, including COUNT and unlisted ones, shows NormalBG.
    /// </summary>
    public static void Login_UseActivityBG(GameObject ActivityBG, GameObject NormalBG)
    {
        // This method reads the language from UtilityConfig.GetGameSetting() rather than from the
        // cached mGamesetting field that the other methods use.
        switch (UtilityConfig.GetGameSetting().e_Language)
        {
            case E_Country.DEFAULT:
                ActivityBG.SetActive(false);
                NormalBG.SetActive(true);
                break;
            case E_Country.TRADITIONAL_CHINESE:
                ActivityBG.SetActive(true);
                NormalBG.SetActive(false);
                break;
            case E_Country.SIMPLIFIED_CHINESE:
                ActivityBG.SetActive(false);
                NormalBG.SetActive(true);
                break;
            case E_Country.JAPAN:
                {
                    ActivityBG.SetActive(false);
                    NormalBG.SetActive(true);
                }
                break;
            case E_Country.ENGLISH:
                {
                    ActivityBG.SetActive(false);
                    NormalBG.SetActive(true);
                }
                break;
            case E_Country.KOREA:
                {
                    ActivityBG.SetActive(false);
                    NormalBG.SetActive(true);
                }
                break;
            case E_Country.COUNT:
            default:
                ActivityBG.SetActive(false);
                NormalBG.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// All four objects always share one state. They are hidden for JAPAN and ENGLISH and shown for
    /// every other value, including COUNT and the default branch.
    /// </summary>
    public static void Login_BelowLinkControl(GameObject topContent, GameObject buttonA, GameObject buttonB, GameObject buttonC)
    {
        switch (mGamesetting.e_Language)
        {
            case E_Country.DEFAULT:
                topContent.SetActive(true);
                buttonA.SetActive(true);
                buttonB.SetActive(true);
                buttonC.SetActive(true);
                break;
            case E_Country.TRADITIONAL_CHINESE:
                {
                    topContent.SetActive(true);
                    buttonA.SetActive(true);
                    buttonB.SetActive(true);
                    buttonC.SetActive(true);
                }
                break;
            case E_Country.SIMPLIFIED_CHINESE:
                {
                    topContent.SetActive(true);
                    buttonA.SetActive(true);
                    buttonB.SetActive(true);
                    buttonC.SetActive(true);
                }
                break;
            case E_Country.JAPAN:
                {
                    topContent.SetActive(false);
                    buttonA.SetActive(false);
                    buttonB.SetActive(false);
                    buttonC.SetActive(false);
                }
                break;
            case E_Country.ENGLISH:
                {
                    topContent.SetActive(false);
                    buttonA.SetActive(false);
                    buttonB.SetActive(false);
                    buttonC.SetActive(false);
                }
                break;
            case E_Country.KOREA:
                {
                    topContent.SetActive(true);
                    buttonA.SetActive(true);
                    buttonB.SetActive(true);
                    buttonC.SetActive(true);
                }
                break;
            case E_Country.COUNT:
            default:
                topContent.SetActive(true);
                buttonA.SetActive(true);
                buttonB.SetActive(true);
                buttonC.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// phoneObj is hidden only for JAPAN and ENGLISH. Every other value, including COUNT and
    /// unlisted ones, shows it.
    /// </summary>
    public static void Login_PhoneSwitchControl(GameObject phoneObj)
    {
        switch (mGamesetting.e_Language)
        {
            case E_Country.DEFAULT:
                phoneObj.SetActive(true);
                break;
            case E_Country.TRADITIONAL_CHINESE:
                phoneObj.SetActive(true);
                break;
            case E_Country.SIMPLIFIED_CHINESE:
                phoneObj.SetActive(true);
                break;
            case E_Country.JAPAN:
                phoneObj.SetActive(false);
                break;
            case E_Country.ENGLISH:
                phoneObj.SetActive(false);
                break;
            case E_Country.KOREA:
                phoneObj.SetActive(true);
                break;
            case E_Country.COUNT:
            default:
                phoneObj.SetActive(true);
                break;
        }
    }
    #endregion

    #region Register

    /// <summary>
    /// Rebuilds the country options for the current language, selects the first one, and sets
    /// whether the player can change it. The arrow under the dropdown is then shown or hidden to
    /// match that choice.
    /// </summary>
    public static void ChangeSelectCountryToDefult(Dropdown dropdownObj)
    {
        // The options are rebuilt before value is set, so index 0 points at the first entry of the
        // new list. For example, TRADITIONAL_CHINESE gets TW, MO, MY, SG, HK, and value 0 selects
        // TW's label.
        Register_Set_DropdownData(dropdownObj, Register_GetCountryCodeList(mGamesetting.e_Language));
        // Locked by default. Only DEFAULT, TRADITIONAL_CHINESE, KOREA, COUNT and unlisted values
        // unlock it again. SIMPLIFIED_CHINESE, JAPAN and ENGLISH, which each get a one-entry list,
        // stay locked on that single country.
        dropdownObj.interactable = (false);
        switch (mGamesetting.e_Language)
        {
            case E_Country.DEFAULT:
                dropdownObj.value = (0);
                dropdownObj.interactable = (true);
                break;
            case E_Country.TRADITIONAL_CHINESE:
                dropdownObj.value = (0);
                dropdownObj.interactable = (true);
                break;
            case E_Country.SIMPLIFIED_CHINESE:
                dropdownObj.value = (0);
                break;
            case E_Country.JAPAN:
                dropdownObj.value = (0);
                break;
            case E_Country.ENGLISH:
                dropdownObj.value = (0);
                break;
            case E_Country.KOREA:
                dropdownObj.value = (0);
                dropdownObj.interactable = (true);
                break;
            case E_Country.COUNT:
            default:
                dropdownObj.value = (0);
                dropdownObj.interactable = (true);
                break;
        }

        // Transform.Find with a plain name searches only the direct children. The arrow's
        // visibility mirrors interactable, so a locked dropdown shows no arrow.
        Transform thisDownArrow = dropdownObj.transform.Find("Arrow");
        // When the child is missing, the method only logs an error. The dropdown's options, value
        // and interactable state are already set by this point.
        if (thisDownArrow != null)
            thisDownArrow.gameObject.SetActive(dropdownObj.interactable);
        else
            Debuger.LogError("下拉式選單下未發現ARROW 物件");
    }

    /// <summary>
    /// Returns a new list on every call, and it is never empty. DEFAULT, TRADITIONAL_CHINESE,
    /// KOREA, COUNT and unlisted values get the same five codes in the order TW, MO, MY, SG, HK.
    /// SIMPLIFIED_CHINESE, JAPAN and ENGLISH get CN, JP and US alone.
    /// </summary>
    public static List<CountryCode> Register_GetCountryCodeList(E_Country countryIn)
    {
        List<CountryCode> dropCountryList = new List<CountryCode>();
        switch (countryIn)
        {
            case E_Country.DEFAULT:
                dropCountryList.Add(CountryCode.TW);
                dropCountryList.Add(CountryCode.MO);
                dropCountryList.Add(CountryCode.MY);
                dropCountryList.Add(CountryCode.SG);
                dropCountryList.Add(CountryCode.HK);
                break;
            case E_Country.TRADITIONAL_CHINESE:
                dropCountryList.Add(CountryCode.TW);
                dropCountryList.Add(CountryCode.MO);
                dropCountryList.Add(CountryCode.MY);
                dropCountryList.Add(CountryCode.SG);
                dropCountryList.Add(CountryCode.HK);
                break;
            case E_Country.SIMPLIFIED_CHINESE:
                dropCountryList.Add(CountryCode.CN);
                break;
            case E_Country.JAPAN:
                dropCountryList.Add(CountryCode.JP);
                break;
            case E_Country.ENGLISH:
                dropCountryList.Add(CountryCode.US);
                break;
            case E_Country.KOREA:
                dropCountryList.Add(CountryCode.TW);
                dropCountryList.Add(CountryCode.MO);
                dropCountryList.Add(CountryCode.MY);
                dropCountryList.Add(CountryCode.SG);
                dropCountryList.Add(CountryCode.HK);
                break;
            case E_Country.COUNT:
            default:
                dropCountryList.Add(CountryCode.TW);
                dropCountryList.Add(CountryCode.MO);
                dropCountryList.Add(CountryCode.MY);
                dropCountryList.Add(CountryCode.SG);
                dropCountryList.Add(CountryCode.HK);
                break;
        }

        return dropCountryList;
    }

    /// <summary>
    /// Replaces all existing options. Each code is converted with CommonFunc.GetStringValue, parsed
    /// as an integer, and used as a key into StringTable_AMFConfig to get the label, keeping the
    /// order of dropData.
    /// </summary>
    public static void Register_Set_DropdownData(Dropdown dropdownObj, List<CountryCode> dropData)
    {
        dropdownObj.ClearOptions();
        List<string> thisList = new List<string>();
        for (int index = 0; index < dropData.Count; ++index)
        {
            int code = 0; //國碼
            // A code whose string value does not parse as an integer is skipped without any
            // message. In that case the dropdown holds fewer options than dropData, and option
            // indexes no longer match list indexes.
            if (int.TryParse(CommonFunc.GetStringValue(dropData[index]), out code))
                thisList.Add(StringTable_AMFConfig.instance.GetString(code));
        }
        dropdownObj.AddOptions(thisList);
    }

    /// <summary>
    /// All four agreement objects share one state. They are hidden for JAPAN and ENGLISH and shown
    /// for every other value, including COUNT and the default branch.
    /// </summary>
    public static void Register_SwitchAgreeRuleCheck(GameObject phoneCheck, GameObject mailCheck, GameObject phoneLink, GameObject mailLink)
    {
        switch (mGamesetting.e_Language)
        {
            case E_Country.DEFAULT:
                phoneCheck.SetActive(true);
                mailCheck.SetActive(true);
                phoneLink.SetActive(true);
                mailLink.SetActive(true);
                break;
            case E_Country.TRADITIONAL_CHINESE:
                phoneCheck.SetActive(true);
                mailCheck.SetActive(true);
                phoneLink.SetActive(true);
                mailLink.SetActive(true);
                break;
            case E_Country.SIMPLIFIED_CHINESE:
                phoneCheck.SetActive(true);
                mailCheck.SetActive(true);
                phoneLink.SetActive(true);
                mailLink.SetActive(true);
                break;
            case E_Country.JAPAN:
                phoneCheck.SetActive(false);
                mailCheck.SetActive(false);
                phoneLink.SetActive(false);
                mailLink.SetActive(false);
                break;
            case E_Country.ENGLISH:
                phoneCheck.SetActive(false);
                mailCheck.SetActive(false);
                phoneLink.SetActive(false);
                mailLink.SetActive(false);
                break;
            case E_Country.KOREA:
                phoneCheck.SetActive(true);
                mailCheck.SetActive(true);
                phoneLink.SetActive(true);
                mailLink.SetActive(true);
                break;
            case E_Country.COUNT:
            default:
                phoneCheck.SetActive(true);
                mailCheck.SetActive(true);
                phoneLink.SetActive(true);
                mailLink.SetActive(true);
                break;
        }
    }

    /// <summary> 註冊電話按鈕切換 , 0 -> 電話 1 -> Email</summary>
    public static byte Register_Phone_Email_Switch()
    {

        // Only ENGLISH returns 1. TRADITIONAL_CHINESE, JAPAN and KOREA return 0 directly, while
        // DEFAULT, SIMPLIFIED_CHINESE, COUNT and unlisted values break out of the switch and reach
        // the final return of 0.
        switch (mGamesetting.e_Language)
        {
            case E_Country.DEFAULT:

                break;
            case E_Country.TRADITIONAL_CHINESE:
                return 0;
            case E_Country.SIMPLIFIED_CHINESE:

                break;

            case E_Country.JAPAN:
                return 0;

            case E_Country.ENGLISH:
                return 1;
            case E_Country.KOREA:
                return 0;

            default:
                break;

        }

        return 0;
    } 

    /// <summary>
    /// True only for JAPAN. Every other value, including COUNT, returns false.
    /// </summary>
    public static bool Register_IOS_Tip_Switch()
    {
        switch (mGamesetting.e_Language)
        {
            case E_Country.JAPAN:
                return true;

            default:
                return false;
        }
    }

    #endregion

    #region CreatePlayer

    /// <summary>
    /// 建立角色隨機角色名 , 0->單一 , 1->三個字分開
    /// </summary>
    public static byte CreatePlayerUI_RandomName()
    {
        // Only ENGLISH returns 1. DEFAULT, COUNT and unlisted values have no returning case and
        // fall through to the final 0, the same result as the other named languages.
        switch (mGamesetting.e_Language)
        {
            case E_Country.DEFAULT:
                break;
            case E_Country.TRADITIONAL_CHINESE:
                return 0;
            case E_Country.SIMPLIFIED_CHINESE:
                return 0;
            case E_Country.JAPAN:
                return 0;
            case E_Country.ENGLISH:
                return 1;
            case E_Country.KOREA:
                return 0;
        }

        return 0;
    }

    /// <summary>
    /// The random-name button is hidden only for JAPAN and shown for every other value.
    /// </summary>
    public static void CreatePlayerUI_RandomNameSwitch(GameObject randomNameButton)
    {
        switch (mGamesetting.e_Language)
        {
            case E_Country.JAPAN:
                randomNameButton.SetActive(false);
                break;

            default:
                randomNameButton.SetActive(true);
                break;
        }
    }
    #endregion

    #region Deposit Web Window Open 

    /// <summary>
    /// Returns false without reading the language setting, so the result is the same for every
    /// region.
    /// </summary>
    public static bool DepositTipOpen_Check()
    {
        return false;
    }

    #endregion

    #region ChatWindow
    /// <summary>
    /// 是否啟用貼圖功能
    /// </summary>
    public static bool ChatWindow_StickerSwitch()
    {
        // No branch returns anything but true. The cases that break, DEFAULT, both Chinese values
        // and COUNT, reach the final return true, and so do unlisted values, so the result is true
        // for any language.
        switch (mGamesetting.e_Language)
        {
            case E_Country.DEFAULT:
                break;
            case E_Country.TRADITIONAL_CHINESE:
                break;
            case E_Country.SIMPLIFIED_CHINESE:
                break;
            case E_Country.JAPAN:
                return true;
            case E_Country.ENGLISH:
                return true;
            case E_Country.KOREA:
                return true;
            case E_Country.COUNT:
                break;
        }
        return true;
    }

    #endregion
}
