using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenDepositTests : SceneTests
{
	readonly GameObject m_List = new GameObject("DepositList");

	public override void Dispose()
	{
		TestScene.Close(m_List);
	}

	/// <summary>
	/// An offer list wired as the deposit screen's prefab wires it: its scroll view, the offer cell
	/// and the icons (none here).
	/// </summary>
	T OfferList<T>() where T : DepositScrollRect, new()
	{
		T list = new T();
		ScrollRect scroll = m_List.AddComponent<ScrollRect>();
		scroll.content = new GameObject("Content", typeof(RectTransform)).GetComponent<RectTransform>();
		scroll.content.SetParent(m_List.transform, false);
		Prefab(list, "scrollRect", scroll);
		Prefab(list, "itemPrototype", Placeholder.Asset(typeof(DepositGridItem), "DepositGridItem"));
		Prefab(list, "sprites", new List<Sprite>());
		return list;
	}

	static void Prefab(object target, string field, object value)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
			if (f != null) { f.SetValue(target, value); return; }
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	List<string> Shown()
	{
		List<string> names = new List<string>();
		foreach (DepositGridItem cell in m_List.GetComponent<ScrollRect>().content.GetComponentsInChildren<DepositGridItem>())
			names.Add(cell.name);
		return names;
	}

	static Payment_Products Product(string id, double price, int points)
	{
		return new Payment_Products { pp_id = id, pp_name = "Gold", pp_currency = "TWD", pp_price = price, pp_point = points };
	}

	[Fact]
	public void OffersAreListedCheapestFirstAfterTheFreeAmountOneWithWhatIsPaidAndGot()
	{
		DepositScrollRect list = OfferList<DepositScrollRect>();
		Dictionary<string, IPurchaseItemInfo> offers = new Dictionary<string, IPurchaseItemInfo>
		{
			{ "p300", Product("p300", 300, 3000) },
			{ "p150", Product("p150", 150, 1500) },
			{ "card", new DepositMethods { pm_id = "card", pm_name = "Card" } },
		};
		list.UpdateGridItemList(offers);
		Assert.Equal(new[] { "card", "p150", "p300" }, Shown());
		DepositGridItem p150 = m_List.GetComponent<ScrollRect>().content.Find("p150").GetComponent<DepositGridItem>();
		Assert.Equal("TWD150", p150.TextFrom.text);
		Assert.Equal("1,500 Gold", p150.TextTo.text);

		// A shorter list reuses the cells and hides the rest.
		offers.Remove("card");
		list.UpdateGridItemList(offers);
		Assert.Equal(new[] { "p150", "p300" }, Shown());
	}

	[Fact]
	public void TheWebPaymentListsTheShownMethodsAndGoesIntoAndBackOutOfAMethodsSubMethods()
	{
		GameSetting setting = UtilityConfig.GetGameSetting();
		DepositMode mode = setting.e_DepositMode;
		setting.e_DepositMode = DepositMode.OfficalWeb;
		try { WebPaymentList(); }
		finally { setting.e_DepositMode = mode; }
	}

	void WebPaymentList()
	{
		ApkDepositScrollRect list = OfferList<ApkDepositScrollRect>();
		Prefab(list, "extension", new[] { new DepositMethods { pm_id = "atm", pm_name = "ATM" } });
		DepositMethods wallet = new DepositMethods
		{
			pm_id = "wallet",
			childs = new[] { new DepositMethods { pm_id = "walletA" }, new DepositMethods { pm_id = "walletB", pm_hidden = "y" } },
		};
		list.UpdateGridItemList(new IPurchaseItemInfo[] { wallet, new DepositMethods { pm_id = "closed", pm_hidden = "y" }, new DepositMethods { pm_id = "card" } });
		List<string> top = Shown();
		top.Sort();
		Assert.Equal(new[] { "atm", "card", "wallet" }, top);

		list.OnItemClick("wallet");
		Assert.Equal(new[] { "walletA" }, Shown());
		Assert.False(list.Back());
		top = Shown();
		top.Sort();
		Assert.Equal(new[] { "atm", "card", "wallet" }, top);
	}

	[Fact]
	public void TheServersOffersLoadIntoTheDepositListAndTheExchangeListByType()
	{
		GameServer.Server server = new GameServer.Server();
		server.Start(0, 0);
		int port = UtilityConfig.SERVER_PORT;
		UtilityConfig.SERVER_PORT = server.Port;
		try
		{
			MessageHandler.instance.SocketConnectServer();
			Until(MessageAction.IsKeyChangeCompleted);
			// The deposit screen, not yet shown: its PurchaseUpdate runs as its opening runs it.
			GameObject screen = new GameObject("DepositUI");
			screen.SetActive(false);
			screen.transform.SetParent(m_List.transform, false);
			DepositUIComponent deposit = screen.AddComponent<DepositUIComponent>();
			IEnumerator purchaseUpdate = (IEnumerator)typeof(DepositUIComponent).GetMethod("PurchaseUpdate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(deposit, null);
			MessageHandler.instance.StartCoroutine(purchaseUpdate);
			Until(() => User.instance.ExchangeDataDic.Count > 0);

			// Off the web payment, exchanges stay on the exchange page and the rest is bought in the store.
			List<SPurchaseItemInfo> offers;
			lock (server.World) offers = server.World.Offers;
			Func<IPurchaseItemInfo, bool> exchange = o => o.getType() == (int)PurchaseType.EXCHANGE || o.getType() == (int)PurchaseType.FREE_EXCHANGE;
			Assert.Equal(offers.Where(exchange).Select(o => o.getId()).OrderBy(id => id), User.instance.ExchangeDataDic.Keys.OrderBy(id => id));
			Assert.Equal(offers.Where(o => !exchange(o)).Select(o => o.getId()).OrderBy(id => id), User.instance.PurchaseDataDic.Keys.OrderBy(id => id));
			Assert.Contains(User.instance.PurchaseDataDic.Values, o => o.getType() == (int)PurchaseType.MONTH);
			SPurchaseItemInfo sent = offers.First(o => o.getType() == (int)PurchaseType.DEPOSIT);
			IPurchaseItemInfo got = User.instance.PurchaseDataDic[sent.getId()];
			Assert.Equal(sent.getStoreProductId(), got.getStoreProductId());
			Assert.Equal(sent.getToValueNum(), got.getToValueNum());
		}
		finally
		{
			MessageAction.Disconnect();
			server.Stop();
			UtilityConfig.SERVER_PORT = port;
		}
	}

	/// <summary>Runs frames that take no time while the server answers in real time, until the condition holds.</summary>
	static void Until(Func<bool> done)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done())
		{
			Assert.True(clock.ElapsedMilliseconds < 5000, "timed out");
			Thread.Sleep(5);
			PlayerLoop.Frame(0f);
		}
	}
}
