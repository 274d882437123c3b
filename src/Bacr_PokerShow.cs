/*
 * Drives the card animations of a baccarat table: dealing the four opening cards, squeezing the
 * second player and banker cards, dealing third cards, burn cards and the red cut card. Each step
 * is a chain of callbacks: a method starts an animation on a PokerObject slot and hands the next
 * step to that slot's Poker_AnimEvent stop or complete handler, so each step begins only when the
 * one before it has finished. Card data and point totals come from the shared Bacr_DataBase
 * instance, whose RedInShose flag is also read and written here. Card faces must be loaded with
 * LoadBacrDataTexture before GetTexture can find them.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;


public class Bacr_PokerShow : MonoBehaviour {

	//牌物件順序(0:閒1 1:莊1 2:閒2 3:莊2)
	public BacrMainConsole ui;
    public GameObject Mask;
	public GameObject PokerModel;
	public PokerObject[] DealPoker;
	public PokerObject DisOnePoker;
	public PokerObject mVeiwCard;
	public GameObject DisGroup;
	public Image mActionText;
	public Sprite[] sActionText;
	public RawImage mPokerEnd;
	public Material[] CardBackMaterial;
	public Animation WashPoker;
	public Animation RedPoker;
	/// <summary>
	/// Holds up to six face textures, each named by its card index so GetTexture can find it.
	/// </summary>
	Texture[] PokerFront = new Texture[6];
	/// <summary>
	/// Loaded in Start and used as the fallback face in GetTexture and as the cut-card image for
	/// PokerNextTexture.Normal.
	/// </summary>
	Texture PokerBack;

	/// <summary>
	/// Picks the squeeze animation clip, for example 3 gives "Poker_03"; set through SetOpenKind.
	/// </summary>
	byte ViewActionNum_P = 0;
	byte ViewActionNum_B = 0;
	/// <summary>
	/// Set when the player's third card was dealt in a both-hit round, so the banker step that
	/// follows shows slot 4 again.
	/// </summary>
	bool lastBoth;
	bool HitRed_P;
	bool HitRed_B;
	/// <summary>
	/// Both tables are indexed by DealPoker slot and passed to ResumePlay as frame numbers;
	/// ReceivePoker indexes POKER_SHOW_TIME by every slot, so DealPoker may hold at most six slots.
	/// </summary>
	static byte[] POKER_SHOW_TIME = new byte[6]{ 64, 65, 142, 131, 124, 124 };
	static byte[] POKER_IDLE_TIME = new byte[6]{ 22, 24, 26, 19, 0, 0 };
	/// <summary>
	/// Row k-1 is used when k burn cards are drawn and holds k entries, read in order by
	/// CreateDisCard; num must therefore be between 1 and 10.
	/// </summary>
	static byte[][] POKER_SHOW_ODER = new byte[10][]
	{
			new byte[1]{8},
			new byte[2]{3,8},
			new byte[3]{2,4,8},
			new byte[4]{2,4,7,9},
			new byte[5]{2,3,4,7,8},
			new byte[6]{2,3,4,7,8,9},
			new byte[7]{1,2,3,4,5,7,9},
			new byte[8]{1,2,3,4,5,7,8,9},
			new byte[9]{1,2,3,4,5,6,7,8,9},
			new byte[10]{1,2,3,4,5,6,7,8,9,10}
	};
	/// <summary>
	/// Counts down the burn cards still to animate; DisTotalNum keeps the total so CreateDisCard
	/// can work out the position in the row.
	/// </summary>
	byte DisCardconut = 0;
	byte DisTotalNum = 0;
	GameObject DisCardObj;

	void Start()
	{
		// The back texture is loaded before HidePoker so that later fallbacks and the cut-card
		// image have it.
		PokerBack = LoadTexture("0-0");
		WashPoker.gameObject.SetActive(false);
		RedPoker.gameObject.SetActive(false);
		HidePoker();
		mVeiwCard.mAnim.gameObject.SetActive(false);
		mActionText.gameObject.SetActive(false);
	}

	public void SetOpenKind(byte player,byte banker)
	{
		ViewActionNum_P = player;
		ViewActionNum_B = banker;
	}

	public enum WhosTrun:byte
	{
		Player = 0,
		Banker = 2,
	}

	/// <summary>
	/// 角色開牌
	/// </summary>
	public void OpenCard(WhosTrun player)
	{
		// Player reveal: ShowPoker(2) moves slots 0 and 1 out and leaves slots 2 and 3 idle, then
		// ViewPoker_Player runs. Its last step calls OpenCard(Banker), which uses ShowPoker(3) and
		// ViewPoker_Banker.
		ui.SetWaitingText(false, BacrMainConsole.WaitTextKind.Waiting);
		if (player==WhosTrun.Player)
			ShowPoker(2, () => { ViewPoker_Player(); });
		else
			ShowPoker(3, () => { ViewPoker_Banker(); });

	}

	void SetViewState(WhosTrun player,Poker_AnimEvent.Event e)
	{
		SetMask (true);
		mVeiwCard.mAnim.ClearEvent ();
		// Chooses the clip from the player or banker open kind, e.g. ViewActionNum_B 5 gives
		// "Poker_05".
		mVeiwCard.mAnim.Anim_Name = "Poker_0" + (player == WhosTrun.Player?ViewActionNum_P:ViewActionNum_B).ToString(); 
        Debuger.Log("播放:" + mVeiwCard.mAnim.Anim_Name);
		mVeiwCard.mAnim.ResumePlay ();
		mVeiwCard.mAnim.gameObject.SetActive (true);
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_Play_event_squeeze_card, false, 0, 0.8f);

        //放大圖設定
        BacrCard mCard = (player==WhosTrun.Player) ? InstanceMaker<Bacr_DataBase>.Instance.playerCards[1] : InstanceMaker<Bacr_DataBase>.Instance.bankerCards[1];
        SetVeiwPokerMesh(mVeiwCard.texture.materials[0], GetTexture(mCard.index), mCard.reverse);

        //文字
        ShowActionText(player == WhosTrun.Player ? TextType.PlayerOpen : TextType.BankerOpen);
		//小圖設定
		mVeiwCard.mAnim.m_CompeleteEvent= e;
		PokerObject showing = (player == WhosTrun.Player) ? DealPoker[2] : DealPoker[3];
        // reverse true gives a scale of (-1, 1) on the small card, false gives (1, -1), which sets
        // the small card's orientation to match the enlarged view.
        int dir = mCard.reverse ? 1 : -1;
        showing.texture.materials[3].SetTextureScale("_FrontTex", new Vector2(-dir, dir));

        
    }
    void ViewPoker_Player()
	{
		// The handler is attached before ResumePlay(28) so that it catches the end of that
		// animation. When the squeeze finishes, the point sound plays, slot 2 resumes at frame
		// 123, and one second after that stops the banker reveal begins.
		DealPoker[2].mAnim.m_StopEvent=()=>
		{
			DealPoker[2].mAnim.gameObject.SetActive(false);
            DealPoker[2].mAnim.m_StopEvent = null;
            SetViewState(WhosTrun.Player, () =>
            {
				// Only the last digit of the total is voiced, e.g. 17 becomes 7.
				ui.GetPointSound (WhosTrun.Player, InstanceMaker<Bacr_DataBase>.Instance.nowPoint_P % 10);
				SetMask(false);
				mActionText.enabled = false;
				DealPoker[2].mAnim.gameObject.SetActive (true);
                DealPoker[2].mAnim.ResumePlay(123);
                DealPoker[2].mAnim.ClearEvent();
                DealPoker[2].mAnim.m_StopEvent = () =>
				{
					new InvokeCoroutine(this, 1f,()=>{ OpenCard(WhosTrun.Banker); });
				};
            });
        };

        DealPoker[2].mAnim.ResumePlay(28);
        
    }

	/// <summary>
	/// Same flow as ViewPoker_Player for slot 3, but it ends after the banker squeeze without
	/// starting another step.
	/// </summary>
	void ViewPoker_Banker()
	{
        DealPoker[3].mAnim.ResumePlay(21);
        DealPoker[3].mAnim.m_StopEvent = null;
        DealPoker[3].mAnim.m_StopEvent=()=>
		{
			DealPoker[3].mAnim.gameObject.SetActive(false);
            SetViewState(WhosTrun.Banker, () =>
            {
				ui.GetPointSound (WhosTrun.Banker, InstanceMaker<Bacr_DataBase>.Instance.nowPoint_B % 10);
				SetMask(false);
				mActionText.enabled = false;
				DealPoker[3].mAnim.ResumePlay (112);
				DealPoker[3].mAnim.gameObject.SetActive (true);
				DealPoker[3].mAnim.ClearEvent ();
			});
        };


    }

    public enum HitPokerKind
    {
		Player,Banker,P_and_B
    }

	/// <summary>
	/// 補牌
	/// </summary>
	public void HitPoker(HitPokerKind kind,bool hasRed_P,bool hasRed_B)
	{
		HitRed_P = hasRed_P;
		HitRed_B = hasRed_B;
        //隟示補牌
        ShowPoker (4, ()=> 
		{
			switch(kind){
			case HitPokerKind.P_and_B://閒莊都要補
				// With P_and_B only the player is dealt here; SetHitState with isBoth true
				// schedules the banker's hit afterwards.
				ShowRedCard( HitRed_P,()=> 
					{
					lastBoth = false;
                       ShowActionText(TextType.PlayerHit);
					   BacrCard mCard = InstanceMaker<Bacr_DataBase>.Instance.playerCards[2];
					   SetHitState(WhosTrun.Player, DealPoker[4],
					   new PokerTexture(){texture = GetTexture(mCard.index),face=InstanceMaker<Bacr_DataBase>.Instance.playerCards[2].reverse}, 108,kind==HitPokerKind.P_and_B);
					});
				break;
			case HitPokerKind.Player://閒補
				ShowRedCard(HitRed_P, () =>
					{
					lastBoth = false;
                       ShowActionText(TextType.PlayerHit);
					   BacrCard mCard = InstanceMaker<Bacr_DataBase>.Instance.playerCards[2];
					   SetHitState(WhosTrun.Player, DealPoker[4],
					   new PokerTexture(){texture = GetTexture(mCard.index),face=InstanceMaker<Bacr_DataBase>.Instance.playerCards[2].reverse}, 108);
					});
				break;
			case HitPokerKind.Banker://莊補
				 ShowRedCard(HitRed_B, ()=> {
                        ShowActionText(TextType.BankerHit);
                        // After a both-hit round the player's third card in slot 4 is made visible
                        // again before the banker's card is dealt.
                        if (lastBoth)
                        {
							DealPoker[4].mAnim.gameObject.SetActive(true);
							lastBoth = false;
                        }
                        BacrCard mCard = InstanceMaker<Bacr_DataBase>.Instance.bankerCards[2];
                        SetHitState(WhosTrun.Banker, DealPoker[5],
                        new PokerTexture() { texture = GetTexture(mCard.index) ,
                        face = InstanceMaker<Bacr_DataBase>.Instance.bankerCards[2].reverse
                        }, 108);
				});
				break;
			}

		});
    }




	struct PokerTexture
	{
		public Texture texture;
		public bool face;
	}


	/// <summary>
	/// Deals one third card. The slot animates in, then a stop handler hides it and plays the
	/// enlarged squeeze view, and a complete handler brings the slot back at KeyFrame, voices the
	/// new point total after 0.3 s and, for the player in a both-hit round, starts the banker's
	/// hit.
	/// </summary>
	void SetHitState(WhosTrun player,PokerObject obj,PokerTexture texture,int KeyFrame,bool isBoth=false)
	{
        if (player == WhosTrun.Banker)
            AudioManager.instance.EffectSound_Play(EffectSound.Play_event_VOICE_BCR_W01_BKBP, false, 0, 0.8f);
        if (player == WhosTrun.Player)
            AudioManager.instance.EffectSound_Play(EffectSound.Play_event_VOICE_BCR_W01_PLBP, false, 0, 0.8f);

        obj.mAnim.ClearEvent ();
        SetPokerMesh(obj.texture.materials[3], texture.texture, true, texture.face);
        obj.mAnim.gameObject.SetActive (true);
        obj.mAnim.ResumePlay ();
		// A lone hit restores the red cut-card colour from RedInShose; in a both-hit round the
		// banker's flag decides it, because the banker's card is still to come.
		if (!isBoth) {
			if (InstanceMaker<Bacr_DataBase>.Instance.RedInShose) {
				SetPokerEnd (PokerNextTexture.Red);
			}
		} else {
			if (HitRed_B) {
				SetPokerEnd (PokerNextTexture.Red);
			}
		}
        //------------------------放大
        obj.mAnim.m_StopEvent = ()=> 
		{
			SetMask(true);
			SetVeiwPokerMesh(mVeiwCard.texture.materials[0], texture.texture,texture.face);
			mVeiwCard.mAnim.gameObject.SetActive (true);
			obj.mAnim.gameObject.SetActive (false);
			// The slot is moved to frame 106 while it is hidden, so that it resumes from there
			// once the enlarged view closes.
			obj.mAnim.ResumePlay (106);
			obj.mAnim.m_StopEvent = null;
			mVeiwCard.mAnim.Anim_Name = "Poker_0" + (player == WhosTrun.Player?ViewActionNum_P:ViewActionNum_B).ToString(); 
			mVeiwCard.mAnim.ResumePlay ();
            AudioManager.instance.EffectSound_Play(EffectSound.Play_event_Play_event_squeeze_card, false, 0, 0.8f);
            mVeiwCard.mAnim.m_CompeleteEvent = () =>
			{
				mVeiwCard.mAnim.gameObject.SetActive (false);
				obj.mAnim.ClearEvent ();
				obj.mAnim.gameObject.SetActive (true);
				obj.mAnim.ResumePlay (KeyFrame);
				int point = (player==WhosTrun.Player)?InstanceMaker<Bacr_DataBase>.Instance.nowPoint_P:InstanceMaker<Bacr_DataBase>.Instance.nowPoint_B;
                BacrCard mCard = (player == WhosTrun.Player) ? InstanceMaker<Bacr_DataBase>.Instance.playerCards[2] : InstanceMaker<Bacr_DataBase>.Instance.bankerCards[2];
                PokerObject showing = (player == WhosTrun.Player) ? DealPoker[4] : DealPoker[5];
                int dir = mCard.reverse ? 1 : -1;
                showing.texture.materials[3].SetTextureScale("_FrontTex", new Vector2(-dir, dir));
                //---------------------------延遲顯示點數聲音
                new InvokeCoroutine(this, 0.3f, () =>
                {
                    ui.GetPointSound(player, point % 10);
                });

                if (player == WhosTrun.Player && isBoth)
                {
                    // Waits POKERTIME_VIEW_INTERVAL after the player's card settles, then runs the
                    // Banker branch of HitPoker with lastBoth set.
                    obj.mAnim.m_StopEvent = () =>
                    {
                        new InvokeCoroutine(this, Bacr_DataBase.POKERTIME_VIEW_INTERVAL, () =>
                        {
                            lastBoth = true;
                            HitPoker(HitPokerKind.Banker, HitRed_P, HitRed_B);
                        });
                    };
                }
                else
					obj.mAnim.m_StopEvent = () => {};
				SetMask(false);
			};
		};
    }

    /// <summary>
    /// 發基本牌(num:發牌張數;e:Event)
    /// </summary>
    public void ShowPoker(byte num,Poker_AnimEvent.Event e,bool isBankerHit=false)
	{
		int last =0;
		mVeiwCard.mAnim.gameObject.SetActive (false);
		mVeiwCard.mAnim.ClearEvent ();
		mVeiwCard.mAnim.lastTime = 0;
		for (int n=0;n<4;n++)
		{
            DealPoker[n].mAnim.gameObject.SetActive (true);
            DealPoker[n].mAnim.ClearEvent ();
            if (n < num)
            {
                DealPoker[n].mAnim.ResumePlay(POKER_SHOW_TIME[n]);
            }
			else
			{ 
				//未發牌設第一個Frame不動
				DealPoker[n].mAnim.ResumePlay(POKER_IDLE_TIME[n]); 
			}
			last = n;
        }
		DealPoker [last].mAnim.m_StopEvent = e;
    }

    #region 發牌-洗牌



    /// <summary>
    /// 發牌 index 預扣第幾張
    /// </summary>
    public void DealCard(int RedNum = -1)
	{
		

		ui.SetWaitingText (false, BacrMainConsole.WaitTextKind.Waiting);
		//發落地牌
		AudioManager.instance.EffectSound_Play (EffectSound.Play_event_VOICE_BCR_W01_BKFP, false,0,0.8f);
		DisOnePoker.mAnim.gameObject.SetActive (true);
		DisOnePoker.mAnim.ResumePlay (0);
		new InvokeCoroutine (this, 0.6f, () => {
			AudioManager.instance.EffectSound_Play (EffectSound.Play_event_Play_event_dealt, false,0,0.8f);
		});
		DisOnePoker.mAnim.m_CompeleteEvent = ()=>
		{
			DisOnePoker.mAnim.gameObject.SetActive (false);
            // A red card within the first four positions takes one extra timed slot, so five slots
            // are scheduled for four cards.
            int deal = (RedNum == -1 || RedNum >= 4) ? 4 : 5;
            int last = 0;
            //---完成所有居後
            Poker_AnimEvent.Event CallPoker = () =>
            {
				// Guards the extra call: with RedNum 1 the timers run card 0, the red card
				// followed by card 1, then cards 2 and 3, and the fifth call returns because last
				// is 4.
				if (last > 3)
					return;
				AudioManager.instance.EffectSound_Play (EffectSound.Play_event_Play_event_dealt, false,0,0.8f);
				DealPoker[last].mAnim.ClearEvent();
				DealPoker[last].mAnim.gameObject.SetActive(true);
				DealPoker[last].mAnim.ResumePlay();
				if (last == 3)//最後一張案到定位
                {
                    if (InstanceMaker<Bacr_DataBase>.Instance.RedInShose)
                    {
                        SetPokerEnd(PokerNextTexture.Red);
                    }


                    // After the fourth card settles, slots 0 and 1 resume in turn, and the chain
                    // ends with a voice cue after 0.2 s.
                    DealPoker[last].mAnim.m_StopEvent = () =>
                    {
                        DealPoker[0].mAnim.ResumePlay(-1);
                        DealPoker[0].mAnim.m_StopEvent = () =>
                        {
                                DealPoker[1].mAnim.ResumePlay(-1);
							DealPoker[1].mAnim.m_StopEvent = () =>
								{
									new InvokeCoroutine(this, 0.2f, () =>
										{
											AudioManager.instance.EffectSound_Play(EffectSound.Play_event_VOICE_BCR_W01_MP, false, 0, 0.8f);
										});
								};
                            };
                        };
                }
				last++;
			};
			float delay = 0;
			//若超過紅牌則延遲出牌(prefab結構)
			for (int n = 0; n < deal; n++)
			{
                int m = n;
                // From the position after the red card onward, every timer is pushed back by one
                // second so that the red card animation has room to play.
                if(RedNum != -1)
				if (m == RedNum + 1)
					delay = 1f;
                    //---延遲發牌
                new InvokeCoroutine (this, Bacr_DataBase.POKERTIME_DEAL_INTERVAL * n+delay, ()=> {
						// Each deal is skipped if the console has left the DEALT step by the time
						// its timer fires.
						if (UIManager.instance.GetUI<BacrUI> ().UIGameObject.GetComponent<BacrMainConsole> ().NowStep == Bacr_DataBase.GamblingStep.DEALT) {
							if (RedNum != -1) {
                                // Turns the cut card red one position before the red card, except
                                // when that would be the first card.
                                if (m == RedNum - 1 && m != 0)
                                    SetPokerEnd(PokerNextTexture.Red);
							    if (m == RedNum) {
									ShowRedCard(true, CallPoker);
								} else {
									CallPoker();
								}
							} else {
								CallPoker();
							}
						}
				
				});
			}
		};
    }

    /// <summary>
    /// 顯示小抽牌內容
    /// </summary>
    public void DisCard(BacrCard card,byte num)
	{
		//取得基本資料
        BacrCardInfor infor = Bacr_AMFConfig.instance.GetCardInfor(card.index);

		//建立牌面
		DisCardObj = Instantiate (PokerModel);
        SetPokerMesh(DisCardObj.transform.FindChild("Plane").GetComponent<SkinnedMeshRenderer>().materials[3], LoadTexture(infor.text+"-"+infor.iconType), true, true);
		DisCardObj.transform.SetParent(DisGroup.transform);
		DisCardObj.transform.localPosition = new Vector3 (0f, 0f, 0f);
		DisCardObj.transform.localScale = new Vector3 (1f, 1f, 1f);
		DisCardObj.SetActive(true);
        Poker_AnimEvent AninEvent = DisCardObj.GetComponent<Poker_AnimEvent> ();
        AninEvent.Anim_Name = "DisCardNum";
		AninEvent.endDestroy = true;
        AninEvent.ResumePlay();

        //計算牌數
        DisTotalNum = num;


		new InvokeCoroutine (this, 0.3f, () => {
			AudioManager.instance.EffectSound_Play (EffectSound.Play_event_Play_event_dealt, false,0,0.8f);
		});
        AninEvent.m_StopEvent = ()=>
		{
			DisCardconut = num;
			if (DisCardconut >= 1)
			{
				AninEvent.ClearEvent ();
				CreateDisCard ();
			}
		};
    }

	/// <summary>
	/// Each call spawns one card using clip "Dis_" plus a two-digit position value and then
	/// decrements the counter. With num 3 the calls read positions 0, 1 and 2 of row 2. The last
	/// card's handler waits 1.5 s and then resumes every child of DisGroup at frame -1.
	/// </summary>
	void CreateDisCard()
	{
		GameObject DisCardObj = Instantiate (PokerModel);
		// The zero padding is decided by the position, not the value; only the ten-card row
		// reaches position 9, and its entry there already has two digits.
		string index = ((DisTotalNum - DisCardconut) < 9) ? "0"+POKER_SHOW_ODER [DisTotalNum-1] [DisTotalNum - DisCardconut].ToString() : POKER_SHOW_ODER [DisTotalNum-1] [DisTotalNum - DisCardconut].ToString();
        Debuger.Log(index);
        Animation anim = DisCardObj.GetComponent<Animation>();
        //取得基本資料
        Poker_AnimEvent AnimEvent = DisCardObj.GetComponent<Poker_AnimEvent>();
        AnimEvent.endDestroy = true;
		AnimEvent.Anim_Name = "Dis_" + index;
		anim.Play (AnimEvent.Anim_Name);
		DisCardObj.transform.SetParent(DisGroup.transform);
		DisCardObj.transform.localPosition = new Vector3 (0f, 0f, 0f);
		DisCardObj.transform.localScale = new Vector3 (1f, 1f, 1f);
		DisCardObj.SetActive(true);
		AudioManager.instance.EffectSound_Play (EffectSound.Play_event_Play_event_dealt, false,0,0.8f);

        // The counter still holds this card's count here, so a value above 1 means more cards
        // follow; the decrement comes after the handler is chosen.
        if (DisCardconut>1)
			AnimEvent.m_StopEvent = CreateDisCard;
        else
        {
            AnimEvent.m_StopEvent = () => {

                new InvokeCoroutine(this, 1.5f, () =>
                {
                    AnimEvent.ResumePlay(-1);
                    for (int n = 0; n < DisGroup.transform.childCount; n++)
                    {
                        DisGroup.transform.GetChild(n).GetComponent<Poker_AnimEvent>().ResumePlay(-1);
                    }
                });
        };
        }
        DisCardconut--;
	}

    /// <summary>
    /// 洗牌
    /// </summary>
    public void WashCard(Poker_AnimEvent.Event e)
    {
        RedPoker.gameObject.SetActive(true);
        WashPoker.gameObject.SetActive(true);
        WashPoker.Play();
        // e runs when the shuffle animation reports completion; the red card object is shown along
        // with it.
        WashPoker.gameObject.GetComponent<Poker_AnimEvent>().m_CompeleteEvent = e;

    }

    #endregion

    void ShowActionText(TextType type)
	{
		mActionText.SetNativeSize ();
		mActionText.enabled = true;
		mActionText.sprite = sActionText [(int)type];
		// The four round prompts share one position near the bottom of the view; NextGame is
		// placed higher.
		switch (type) 
		{
			case TextType.PlayerOpen:
			case TextType.BankerOpen:
			case TextType.PlayerHit:
			case TextType.BankerHit:
				mActionText.transform.localPosition = new Vector3(0f,-280f,-1640f);
			break;

			case TextType.NextGame:
				mActionText.transform.localPosition = new Vector3(0f, 118f, -1640f);
			break;
		}
	}

	public enum TextType
	{
		PlayerOpen,BankerOpen,//一次翻牌
		PlayerHit,BankerHit,//補牌
		NextGame,//下一局
	}


	public enum PokerNextTexture
	{
		Black,Red,Normal
	}

    /// <summary>
    /// --展示用
    /// </summary>
    public void HidePoker()
	{
		SetMask(false);
		//隱藏牌物件
		for (int n = 0; n < DealPoker.Length;n++ )
		{
			// Resetting lastTime together with hiding the slot means the next play starts without
			// leftover timing.
			DealPoker [n].mAnim.gameObject.SetActive (false);
			DealPoker [n].mAnim.lastTime = 0;
		}
		//隱藏落地牌
		for (int n = 0; n < DisGroup.transform.childCount;n++ )
			Destroy (DisGroup.transform.GetChild (n).gameObject);
        //隱藏大牌
        mVeiwCard.mAnim.gameObject.SetActive (false);
        DisOnePoker.mAnim.gameObject.SetActive(false);
        mVeiwCard.mAnim.lastTime = 0;
		RedPoker.gameObject.SetActive (false);
		WashPoker.gameObject.SetActive (false);
	}

	/// <summary>
	/// 收牌
	/// </summary>
	public void ReceivePoker()
	{
		for (int n = 0;n<DealPoker.Length;n++)
		{
			// Only cards that are on the table are collected; each one resumes three frames past
			// its shown frame.
			if (DealPoker [n].mAnim.gameObject.activeInHierarchy) 
			{
				DealPoker [n].mAnim.ClearEvent ();
				DealPoker [n].mAnim.ResumePlay (POKER_SHOW_TIME [n]+3);
			}
		}
	}

	/// <summary>
	/// 顯示紅牌
	/// </summary>
	public void ShowRedCard(bool needShow,Poker_AnimEvent.Event e)
	{
		// When no red card is needed, e runs immediately, so callers can always chain their next
		// step through this method.
		if (needShow) 
		{
			// Clears the flag before SetPokerEnd(Normal), which resets the cut-card image; a later
			// SetPokerEnd(Red) sets the flag again.
			InstanceMaker<Bacr_DataBase>.Instance.RedInShose = false;
			AudioManager.instance.EffectSound_Play (EffectSound.Play_event_Play_event_dealt, false,0,0.8f);
			SetPokerEnd (PokerNextTexture.Normal);
			GameObject DisCardObj = Instantiate (PokerModel);
			Material mat = DisCardObj.transform.FindChild("Plane").GetComponent<SkinnedMeshRenderer>().materials[0];
			mat.SetTexture("_DiffuseMap",null);
			mat.SetColor("_Diffusecolor", new Color(169f, 0f, 0f));
			DisCardObj.transform.SetParent(DisGroup.transform);
			DisCardObj.transform.localPosition = new Vector3 (0f, 0f, 0f);
			DisCardObj.transform.localScale = new Vector3 (1f, 1f, 1f);
			DisCardObj.SetActive(true);
            Poker_AnimEvent anime= DisCardObj.GetComponent<Poker_AnimEvent> ();
            anime.Anim_Name = "DisCardOne";
            anime.endDestroy = true;
            anime.ResumePlay();
            // The caller's step runs only after the red card animation completes.
            anime.m_CompeleteEvent = e;
            ui.SetRedCardIcon(true);
		}
		else
			e();
    }

	/// <summary>
	/// Matches by texture name, which LoadBacrDataTexture sets to the card index. When no match is
	/// found it logs the loaded names and returns the card back.
	/// </summary>
	public Texture GetTexture(int index)
	{
		for (int i = 0; i < PokerFront.Length; i++) {
			if (PokerFront [i] != null && PokerFront [i].name == index.ToString ())
				return PokerFront [i];
		}
        BacrUI.BacrLog("找不到"+index + "牌");
        BacrUI.BacrLog("----牌庫列表-----");
        for (int i = 0; i < PokerFront.Length; i++) {
            if (PokerFront[i] != null)
            BacrUI.BacrLog(PokerFront[i].name);
        }
        BacrUI.BacrLog("----結束-----");
        return PokerBack;
	}

    /// <summary>
    /// 載入牌陣中的牌正面圖片
    /// </summary>
    public void LoadBacrDataTexture(int[] List)
	{
		// The array is replaced on each call, so faces from the previous round are dropped; List
		// may hold at most six indexes.
		PokerFront = new Texture[6];
		for (int i = 0; i < List.Length; i++) {
            BacrCardInfor infor = Bacr_AMFConfig.instance.GetCardInfor(List[i]);
			PokerFront[i] = LoadTexture (infor.text + "-" + infor.iconType);
			PokerFront [i].name = List[i].ToString();
            BacrUI.BacrLog("圖片:"+ List[i].ToString());
		}
    }


    /// <summary>
    /// 載入撲克貼圖
    /// </summary>
    public Texture LoadTexture(string name)
	{
		// In RESOURCE mode no bundle is loaded: the art comes from Resources, as ResourceCenter.getResource takes it.
		if (UtilityConfig.GetGameSetting().e_DataLoadingMode == eLOADINGMODE.RESOURCE)
			return Resources.Load<Texture>("Assets/Art/Texture_Android/Bacr/5_3D/Poker/Texture/"+name);
		// Outside RESOURCE mode the texture comes from the BACR asset bundle, which must already
		// be in assetBundleTable; the path includes the file extension.
		return ResourceCenter.assetBundleTable [AssetBundleSource.BACR].LoadAsset<Texture>("Assets/Art/Texture_Android/Bacr/5_3D/Poker/Texture/"+name+".png");
    }


    /// <summary>
    /// ------除錯用--重換圖片
    /// </summary>
    public void SetAllPokerTexture(bool reface)
	{
		//  玩家第一張 莊家第一張 玩家第二張 莊家第二張
        SetPokerMesh(DealPoker[0].texture.materials[3], GetTexture(InstanceMaker<Bacr_DataBase>.Instance.playerCards[0].index), reface, true);
        SetPokerMesh(DealPoker[1].texture.materials[3], GetTexture(InstanceMaker<Bacr_DataBase>.Instance.bankerCards[0].index), reface, true);
        SetPokerMesh(DealPoker[2].texture.materials[3], GetTexture(InstanceMaker<Bacr_DataBase>.Instance.playerCards[1].index), reface, true);
        SetPokerMesh(DealPoker[3].texture.materials[3], GetTexture(InstanceMaker<Bacr_DataBase>.Instance.bankerCards[1].index), reface, true);
		// Clears the shared flag so the faces are not applied again.
		Bacr_DataBase.NeedRestTexture = false;
    }

    private void SetVeiwPokerMesh(Material mat, Texture texture,bool face)
    {
        // Flips the enlarged card's back texture: face true gives a scale of (1, -1), false gives
        // (-1, 1).
        int dir = face ? -1 : 1;
        mat.SetTexture("_BackTex", texture);
        mat.SetTextureScale("_BackTex", new Vector2(-dir, dir));
    }

    private void SetPokerMesh(Material mat, Texture texture, bool setFace, bool face=true)
    {
        mat.SetTexture("_FrontTex", texture);
        // Whenever setFace is true the scale is set to (-1, 1); callers that need a face-dependent
        // orientation set it again afterwards.
        if (setFace)
        {
            int dir = face ? -1 : 1;
            mat.SetTextureScale("_FrontTex", new Vector2(-1f, 1f));
        }
    }

    /// <summary>
    /// 更換cut-card圖片
    /// </summary>
    public void SetPokerEnd(PokerNextTexture kind)
	{
		switch (kind) 
		{
			case PokerNextTexture.Black:
				mPokerEnd.color = Color.black;
				mPokerEnd.texture = null;
			break;
			case PokerNextTexture.Red:
				// Setting Red also raises RedInShose, which DealCard and SetHitState read to
				// restore the red cut card.
				InstanceMaker<Bacr_DataBase>.Instance.RedInShose = true;
				mPokerEnd.color = new Color(169f,0,0);
				mPokerEnd.texture = null;
			break;
			case PokerNextTexture.Normal:
				mPokerEnd.color = Color.white;
				mPokerEnd.texture = PokerBack;
			break;
		}

	}


    /// <summary>
    /// 設定底牌遮罩
    /// </summary>
    public void SetMask(bool on)
    {
        // DOTween fades the mask image to 40% alpha over half a second, or back to clear over a
        // tenth of a second.
        if (on)
            Mask.GetComponent<Image>().DOFade(0.4f, 0.5f);
        else
            Mask.GetComponent<Image>().DOFade(0f, 0.1f);
    }

    /// <summary>
    /// Serializable so that each slot's renderer and animation event can be assigned in the
    /// Inspector.
    /// </summary>
    [System.Serializable]
    public struct PokerObject
    {
        public SkinnedMeshRenderer texture;
        public Poker_AnimEvent mAnim;
    }
    public delegate void loadPicFinsh(Texture textrue, int bonus);
}
