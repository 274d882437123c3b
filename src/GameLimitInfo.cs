/*
 * Works out which permission tier the current player is in and answers, for each configured
 * feature, whether that feature is allowed. SetLimitState derives the tier from an SSimplePlayer
 * and keeps it as a State index. Listeners get the current tier at once and again on every change.
 * The feature overloads map the tier to that feature's code list and turn the codes into a yes/no,
 * which IsLimit caches. ShowLimitMsg turns the first code into a message.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class GameLimitInfo : InstanceMaker<GameLimitInfo>
{
	State<Limit> m_state;
	public enum Limit
	{
		Null,
		intro,
		trans_no_verify,
		trans_verify,
		free_no_transandverify,
		free_notrans,
		free_player,
		Admin
	};

	public SSimplePlayer m_simplePlayer;
	public GameLimitInfo ()
	{
		m_state = new State<Limit> (null);
		// Values are added in declaration order, so each Limit's integer value equals its list
		// position and can serve as the State index.
		foreach (Limit limit in Enum.GetValues(typeof(Limit)))
		{
			m_state.List.Add (limit);
		}
	}

	public void SetLimitState (SSimplePlayer player,bool setAppsflyerLogin=false)
	{
		m_simplePlayer = player;
		SetLimitState (GetLimit(m_simplePlayer));
		if (setAppsflyerLogin)
		{
			AppsFlyerManager.Login (player.getAccountId ().ToString ());
		}
	}

	public void SetLimitState (Limit limit)
	{
		m_state.Index = (int)limit;
	}

	/// <summary>
	/// Checks run in order: an invite code wins over a trial account, and a level of zero or below
	/// picks a free tier. For example, a level-3 unverified player gives trans_no_verify.
	/// </summary>
	Limit GetLimit (SSimplePlayer player)
	{
		if (player.useInviteCode)
			return Limit.intro;
		else if (player.getTrialAccount ())
			return Limit.free_player;
		else if (player.getLevel () <= 0) {
			if (player.isVerifiedMember)
				return Limit.free_notrans;
			else
				return Limit.free_no_transandverify;
		} else {
			if (player.isVerifiedMember)
				return Limit.trans_verify;
			else
				return Limit.trans_no_verify;
		}
	}

	Dictionary<GameLimitInfo_AMFConfig.DataMap.data, bool> m_dic= new Dictionary<GameLimitInfo_AMFConfig.DataMap.data, bool>();
	public Limit GetLimit ()
	{
		return (Limit)m_state.Index;
	}
	public void StateUpdate ()
	{
		SetLimitState (m_simplePlayer);
	}

	/// <summary>
	/// The new listener is invoked immediately with the current tier, so callers do not need to
	/// read GetLimit first.
	/// </summary>
	public void AddListener (Action<Limit> onChange)
	{
		m_state.OnChange += onChange;
		onChange ((Limit)m_state.Index);
	}

	public void AddListener (GameLimitInfo_AMFConfig.DataMap.data data, Action<List<int>> onChange)
	{
		AddListener ((limit) => {
			List<int> list=null;
			switch(limit)
			{
			case Limit.intro:
				list =data.intro;
				break;
			case Limit.trans_no_verify:
				list =data.trans_no_verify;
				break;
			case Limit.trans_verify:
				list =data.trans_verify;
				break;
			case Limit.free_no_transandverify:
				list =data.free_no_transandverify;
				break;
			case Limit.free_notrans:
				list =data.free_notrans;
				break;
			case Limit.free_player:
				list =data.free_player;
				break;
			case Limit.Admin:
				list = new List<int>{1};
				break;
			}
			onChange(list);
		});
	}


	public void AddListener (GameLimitInfo_AMFConfig.DataMap.data data, Action<bool> action)
	{
		AddListener (data, (list) => {
			if(list==null){return ;}
			if(action==null){return ;}
			// Only the first code that is 1 or 2 decides. Code 1 reports false. Code 2 reports
			// false for users at level 50 or higher and otherwise reports nothing. A list with
			// neither code reports true. The Admin list is {1}, so Admin gets false.
			foreach (int state in list) {
				switch (state) {
				case 1:
					action(false);
					return;
				case 2:
					if (User.instance.userData.Level>=50)
						action (false);
					return;
				}
			}
			action (true);
		});
	}
	public bool IsLimit (GameLimitInfo_AMFConfig.DataMap.data data)
	{
		// The first query for a data entry caches true and then subscribes, so the cached value
		// follows later tier changes. The immediate callback overwrites the entry before the
		// return whenever it reports a value.
		if (!m_dic.ContainsKey (data))
		{
			m_dic.Add (data, true);
			AddListener (data, (b) => {
				m_dic[data]=b;
			});
		}
		return m_dic [data];
	}



	public void ShowLimitMsg (GameLimitInfo_AMFConfig.DataMap.data data)
	{

		List<int> list=null;
		switch(GetLimit())
		{
		case Limit.intro:
			list =data.intro;
			break;
		case Limit.trans_no_verify:
			list =data.trans_no_verify;
			break;
		case Limit.trans_verify:
			list =data.trans_verify;
			break;
		case Limit.free_no_transandverify:
			list =data.free_no_transandverify;
			break;
		case Limit.free_notrans:
			list =data.free_notrans;
			break;
		case Limit.free_player:
			list =data.free_player;
			break;
		case Limit.Admin:
			list = new List<int>{1};
			break;
		}

		MessageBoxUI ui = UIManager.instance.GetUI<MessageBoxUI> ();

		string str = string.Empty;

		// Code 1 shows nothing at all. Codes 0 and 2 to 5 pick a string-table message, and any
		// other code shows an empty message.
		switch (list [0]) {
		case 0: {
				str = StringTable_AMFConfig.instance.GetString (6003001); 
			}
			break;
		case 1: {
				return;
			}
		case 2:
			str = StringTable_AMFConfig.instance.GetString (6003002);
			break; 
		
		case 3:
			{
			str = StringTable_AMFConfig.instance.GetString (6003003);
			}
			break; 
		case 4:{
			str = StringTable_AMFConfig.instance.GetString (6003004); 
			}
			break; 
		case 5:
			{
			str = StringTable_AMFConfig.instance.GetString (6003005); 

			}
			break;
		}
		ui.ShowSystemWindow (str, MessageBoxType.BOX_OK, null, null
			, null
			, null, false, null, true, 7, 548);
	}
}
