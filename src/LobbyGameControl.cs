/*
 * Builds the lobby's grid of game tiles from a list of hall entries and keeps a dictionary of the
 * last entries by game type so an unchanged list skips the rebuild. A rebuild destroys the old
 * tiles and creates one tile prefab per open entry, giving each a status from its icon and tip
 * codes, its activity settings and a click handler. Clicks go through OpenChoiceProcessUI, after a
 * manifest check when bundles are in use and the game has not been checked. Static helpers map a
 * game type to its bundle enum and report whether a bundle download is busy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LobbyGameControl : MonoBehaviour {
    private Dictionary<string, SHallTypeData> HallTypeDataDic = new Dictionary<string, SHallTypeData>();
    private List<SHallTypeData>  TempList = null;
    public Sprite[] spriteBox;
    public const string BTN_OPEN = "LobbyGameBtn_";

    public void Init(List<SHallTypeData> list)
    {
        // First call: record the list and index it by game type; a duplicate game type would make
        // Add throw.
        if (HallTypeDataDic.Count == 0)
        {
            TempList = list;
            for (int i = 0; i < list.Count; i++)
            {
                HallTypeDataDic.Add(list[i].getGameType(), list[i]);
            }
        }
        else
        {
            // A different entry count clears the index, so CompareLists re-adds every entry and
            // reports a change, forcing a rebuild.
            if(TempList.Count != list.Count)
            {
                HallTypeDataDic.Clear();
            }

            // CompareLists also stores changed or new entries, so the index matches the list
            // whenever a rebuild follows.
            if (CompareLists(list))
            {
                return;
            }
        }

        GameObject gameTexture = ResourceCenter.instance.getResource("Lobby_Game", ".prefab", "Prefabs/UI/") as GameObject;

        //clear child
        if (transform.childCount > 0)
            ClearObj();

        int numOpenGame = 0;
        for (int i = 0; i < list.Count; i++)
        {
            

            // Closed entries get no tile and do not count toward the grid width.
            if (!list[i].isOpen()) continue;

            numOpenGame++;
            GameObject temp = GameObject.Instantiate(gameTexture);
            temp.name = list[i].getGameType();
            temp.GetComponent<RectTransform>().SetParent(transform, false);
            temp.GetComponent<RectTransform>().localScale = Vector3.one;

            LobbyGameStatus gameStatus = LobbyGameStatus.NONE;

            // Icon 0 is coming soon, 1 is maintenance, and 2 is playable with a badge chosen by
            // tip 1 to 4; any other value leaves NONE.
            switch (list[i].getIcon())
            {
                case 0:
                    gameStatus = LobbyGameStatus.COMINGSOON;
                    break;

                case 1:
                    gameStatus = LobbyGameStatus.MAINTAIN;
                    break;

                case 2:
                    switch (list[i].getTip())
                    {
                        case 1:
                            gameStatus = LobbyGameStatus.NEW;
                            break;

                        case 2:
                            gameStatus = LobbyGameStatus.HOT;
                            break;

                        case 3:
                            gameStatus = LobbyGameStatus.RECOMMEND;
                            break;
                        case 4:
                            gameStatus = LobbyGameStatus.ACTIVITY;
                            break;
                    }

                    break;
            }

            LobbyGame script = temp.GetComponent<LobbyGame>();

            script.SetLobbyGame(list[i].getGameType(), gameStatus, list[i].getIcon() == 2);

            if (User.instance.GameActivitySettings.ContainsKey(list[i].getGameType()))
            {
                script.setTimerDic(User.instance.GameActivitySettings[list[i].getGameType()]);
            }

            // The button sits on the child named Game, so its parent's name is the game type that
            // OpenChoiceProcessUI reads.
            Button btn = temp.transform.FindChild("Game").GetComponent<Button>();
            btn.onClick.RemoveAllListeners();

            // Captured once per tile so the click handler keeps its own bundle name rather than
            // the loop's last value.
            string abStringValue = CommonFunc.GetStringValue(GetAeestBundleType(list[i].getGameType()));
            btn.onClick.AddListener(() =>
            {
                // Games without an AssetBundleIsNewest entry have their manifest downloaded and
                // checked before the game opens.
                if (UtilityConfig.GetGameSetting().e_DataLoadingMode == eLOADINGMODE.ASSET_BUNDLE && !AssetBundleManger.AssetBundleIsNewest.ContainsKey(abStringValue))
                {
                    StartCoroutine(AssetBundleManger.DownloadMainfastAndCheck(abStringValue, () =>
                    {
                        OpenChoiceProcessUI(btn);
                    }));
                }
                else
                {
                    OpenChoiceProcessUI(btn);
                }
            });

            // The shared tile table is keyed by game type, so a rebuild replaces the stale tile
            // object.
            if (!ActiveAdsController.gameBtnDic.ContainsKey(temp.name))
            {
                ActiveAdsController.gameBtnDic.Add(temp.name, temp);
            }
            else
            {
                ActiveAdsController.gameBtnDic[temp.name] = temp;
            }
        }

        // Beyond eight games the content is widened for two rows: e.g. 9 games give 5 columns and
        // a width of 282 * 5 + 15 = 1425.
        if (numOpenGame > 8)
        {
            int xframe = numOpenGame / 2 + numOpenGame % 2;
            this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(282 * xframe + 15, this.gameObject.GetComponent<RectTransform>().sizeDelta.y);
        }
    }
    public void ClearObj()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Destroy takes effect later in the frame, so childCount stays fixed and every old
            // tile is reached.
            GameObject.Destroy(transform.GetChild(i).gameObject);
        }
    }

    private bool CompareLists(List<SHallTypeData> list)
    {
        bool isEqual = true;

        for (int i = 0; i < list.Count; i++)
        {
            if (HallTypeDataDic.ContainsKey(list[i].getGameType()))
            {
                SHallTypeData hall = HallTypeDataDic[list[i].getGameType()];

                // Any differing field marks the list changed and replaces the stored entry.
                if (hall.getGameType() != list[i].getGameType() ||
                    hall.isOpen() != list[i].isOpen() ||
                    hall.getIcon() != list[i].getIcon() ||
                    hall.getOpenTime() != list[i].getOpenTime() ||
                    hall.getTip() != list[i].getTip())
                {
                    isEqual = false;
                    HallTypeDataDic[list[i].getGameType()] = list[i];
                }
            }
            else
            {
                HallTypeDataDic.Add(list[i].getGameType(), list[i]);
                isEqual = false;
            }
        }

        return isEqual;
    }

    public static void OpenChoiceProcessUI(Button btn)
    {
        if (btn == null)
        {
            return;
        }
        // The game name is recorded before the interactable and download checks, so it is set even
        // when the click does nothing else.
        User.instance.GameName = btn.transform.parent.name;

        if (!btn.interactable)
            return;

        if (CheckDownLoading())
        {
            return;
        }

        UIManager.instance.GetUI<MainStageUI>().SetLobbyUIVisible(false);

        // BACR opens its own table list or offline UI without keeping a seat; every other game
        // enters through LobbyToGameManager.
        if (User.instance.GameName == "BACR")
        {
            User.instance.NeedKeepSeat = false;
            if (Bacr_DataBase.offLine)
            {
                UIManager.instance.GetUI<BacrUI>().ShowUI();
            }
            else
            {
                InstanceMaker<Bacr_DataBase>.Instance.GetTableList(false);
            }
            return;
        }
        else
        {
            User.instance.NeedKeepSeat = true;
            InstanceMaker<LobbyToGameManager>.Instance.Get(User.instance.GameName).In();
        }
    }

    public static AssetBundleSource GetAeestBundleType(string GameType)
    {
        try
        {
            // Matches the game type to the enum name ignoring case; a type with no matching name
            // throws and maps to NONE.
            return (AssetBundleSource)Enum.Parse(typeof(AssetBundleSource), GameType, true);
        }
        catch (Exception)
        {
            Debuger.Log(GameType + " >>該AB不存在");
            return AssetBundleSource.NONE;
        }
    }

    public static bool CheckDownLoading()
    {
        if (AssetBundleManger.isDownLoading)
        {
            UIManager.instance.GetUI<MessageLineUI>().MessagLineShow(StringTable_AMFConfig.instance.GetString(8000244), true);
        }
        return AssetBundleManger.isDownLoading;
    }

    public Sprite GetSprite(string name)
    {
        for (int i = 0; i < spriteBox.Length; i++)
        {

            if (spriteBox[i] != null)
            {
                // Sprites are stored with an @ prefix, e.g. GetSprite("LobbyGameBtn_X") matches
                // @LobbyGameBtn_X; null entries are skipped and no match returns null.
                if (spriteBox[i].name == "@" + name)
                {
                    return spriteBox[i];
                }
            }
            else
            {
                continue;
            }
        }
        return null;
    }
}
