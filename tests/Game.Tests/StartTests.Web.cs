/*
 * Two end-to-end tests run the client against the local server's web port. The first switches
 * loading to asset bundles and points the bundle URL at the server, then checks the lobby's
 * manifest check and that a game tile downloads its bundle and opens the seat list. The second
 * points the ads path at the server and follows both ad pop-ups to their screens. Each test saves
 * the static settings it changes and restores them in finally, so later tests again run in
 * resource mode with the original URLs.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// From the start, the content of the server stand-in's web platform: the asset bundles (in the
/// bundle mode) and the active ads.
/// </summary>
public partial class StartTests
{
	[Fact]
	public void InTheBundleModeTheLobbyChecksTheManifestAndAGameTileDownloadsItsBundleAndOpens()
	{
		GameSetting setting = UtilityConfig.GetGameSetting();
		string link = UtilityConfig.ASSETBUNDLE_URL_FORMAL;
		// Downloaded bundles are written here, and the folder is deleted afterwards so that the
		// next run has to download them again.
		string bundles = Path.Combine(Application.persistentDataPath, "AssetBundle");
		setting.e_DataLoadingMode = eLOADINGMODE.ASSET_BUNDLE;
		UtilityConfig.ASSETBUNDLE_URL_FORMAL = "http://127.0.0.1:" + m_Server.WebPort + "/bundles/";
		try
		{
			Account("amy01", "Amy");
			EnterLobby("amy01");
			Assert.True(AssetBundleManger.AssetBundleIsNewest.ContainsKey("lobby"));   // checked against the manifest
			LobbyGame[] tiles = null;
			Until(() => (tiles = UIManager.instance.GetUI<MainStageUI>().UIGameObject.GetComponentsInChildren<LobbyGame>()).Length > 0);
			Button game = tiles.First(t => t.name == "ZCJB").transform.Find("Game").GetComponent<Button>();
			// The Game button stays disabled until its bundle is present, so waiting for it to
			// become interactable marks the end of the download.
			Assert.False(game.interactable);
			Click("Grid/ZCJB/Download/btn_download");
			Until(() => game.interactable);
			// A percent of 1 means the bundle is fully downloaded.
			Assert.Equal(1f, AssetBundleManger.AssetBundlePercent["zcjb"]);
			Assert.True(File.Exists(Path.Combine(bundles, "zcjb")));
			Click("Grid/ZCJB/Game");
			Until(() => UIManager.instance.IsUIExistAndActive<SeatListUI>());
		}
		finally
		{
			setting.e_DataLoadingMode = eLOADINGMODE.RESOURCE;
			UtilityConfig.ASSETBUNDLE_URL_FORMAL = link;
			if (Directory.Exists(bundles)) Directory.Delete(bundles, true);
		}
	}

	[Fact]
	public void TheLobbyShowsTheDepositAdAndTheServedAdWhosePopUpsOpenTheDepositScreenAndTheAdsGame()
	{
		string path = ActiveAdsController.activeAdsPath;
		ActiveAdsController.activeAdsPath = "http://127.0.0.1:" + m_Server.WebPort + "/ads/";
		try
		{
			Account("amy01", "Amy");
			EnterLobby("amy01");
			Until(() => UIManager.instance.IsUIExistAndActive<ActiveDepositAdsUI>());   // under 5,000 coins
			Click("ActiveDepositAdsUI/AdImage/DepositNowtBtn");
			Until(() => UIManager.instance.IsUIExistAndActive<DepositUI>());
			// Opening the deposit screen must also close the ad that led to it.
			Assert.False(UIManager.instance.IsUIExistAndActive<ActiveDepositAdsUI>());
			Image ad = UIManager.instance.GetUI<MainStageUI>().UIGameObject.transform.Find("LobbyUI/ActiveAdsBtn").GetComponent<Image>();
			Until(() => ad.sprite != null && ad.sprite.texture.height == 2 && ad.GetComponent<Button>().interactable);   // the vertical banner, 1 x 2
			Click("ActiveAdsBtn");
			Until(() => UIManager.instance.IsUIExistAndActive<ActiveAdsUI>());
			// The pop-up's image is told apart from the lobby banner by its width of 2.
			Assert.Equal(2, UIManager.instance.GetUI<ActiveAdsUI>().UIGameObject.transform.Find("AdImage").GetComponent<Image>().sprite.texture.width);
			Click("ActiveAdsUI/ActiveStartBtn");   // the ad's game
			Until(() => UIManager.instance.IsUIExistAndActive<SeatListUI>());
		}
		finally
		{
			ActiveAdsController.activeAdsPath = path;
		}
	}
}
