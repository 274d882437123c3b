/*
 * Wraps the static AudioController API and a scene AudioController component in a lazily built
 * singleton that plays, stops and registers effect and music items, either by enum name or by
 * audio-table ID. Names come from an enum's ToString or from AudioTable_AMFConfig with ".ogg"
 * removed. A name not yet known as a category is registered through AddNewItem before it plays.
 * The current music request, its group and its volume are remembered so that turning EnableBGM
 * back on can replay them. Both on/off switches are saved in PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AudioManager
{
    #region 聲音種類
    
    private AudioController m_AudioController;
    
    /// <summary>
    /// Both settings are stored as bool.ToString text ("True" or "False") and read back with
    /// bool.Parse in the instance getter.
    /// </summary>
    private const string PLAYERPREFS_SETTING_MUSIC = "Setting_Music";
    private const string PLAYERPREFS_SETTING_SOUNDFX = "Setting_SoundFX";

    #endregion


    #region 屬性

    private bool bEnableBGM;
    public bool EnableBGM
    {
        get { return bEnableBGM; }
        // Acts only on a real change. Turning music on replays the remembered request: the three
        // lobby tracks at 0.4, "BGM_MGDH_List" at 0.6 and anything else at the last volume given
        // to BGM_Change, then reapplies MyNowAMBType. Turning it off issues the stop item for the
        // current group.
        set
        {
            if (bEnableBGM != value)
            {
                bEnableBGM = value;

                if (value)
                {
                    if (m_NowBGMState == "Play_event_LobbyMU01" || m_NowBGMState == "Play_event_LobbyMU02" || 
                        m_NowBGMState == "Play_event_LobbyMU03")
                    {
                        BGM_Change(m_NowBGMState, m_NowBGMType, 0.4f);
                    }
                    else if(m_NowBGMState == "BGM_MGDH_List")
                    {
                        BGM_Change(m_NowBGMState, m_NowBGMType, 0.6f);
                    }
                    else
                    {
                        BGM_Change(m_NowBGMState, m_NowBGMType, m_NowBGMvolume);
                    }
                    AMB_Change(MyNowAMBType);    
                }
                else
                {
                    AMB_Change(AMB.AMB_Stop);
                    switch (m_NowBGMType)
                    {
                        case BGMType.BGM: BGM_Change(BGM.BGM_Stop); break;
                        case BGMType.Sango_BGM: BGM_Change(Sango_BGM.BGM_Stop); break;
                        case BGMType.Halloween_BGM: BGM_Change(Halloween_BGM.BGM_Stop); break;
                    }
                }

                PlayerPrefs.SetString(PLAYERPREFS_SETTING_MUSIC, bEnableBGM.ToString());
            }
        }
    }

    private bool bEnableSound;
    public bool EnableSound
    {
        get { return bEnableSound; }
        set
        {
            // Only the flag and its saved value change. Effects already playing are not stopped,
            // and later EffectSound_Play calls return 0 unless forced.
            if (bEnableSound != value)
            {
                bEnableSound = value;
                PlayerPrefs.SetString(PLAYERPREFS_SETTING_SOUNDFX, bEnableSound.ToString());
            }
        }
    }
    #endregion

    public AudioManager()
    {
    }
    
    private static AudioManager mInstance = null;

    #region BackgroundMusic
    /// <summary>
    /// Holds the requested name, not the resolved track: after a "Lobby_MU_Random" request it stays
    /// "Lobby_MU_Random", so re-enabling music picks a new random track. Stop requests never
    /// overwrite it, and "event_empty" is stored as "BGM_Stop".
    /// </summary>
    private string m_NowBGMState;       //當前BGM
    public string getNowBGMState
    {
        get { return m_NowBGMState; }
    }

    private BGMType m_NowBGMType;       //當前BGM種類，公;三國;萬聖節
    /// <summary>
    /// Every BGM_Change overwrites this, stops included, which set the default 0.8. After
    /// BGM_Change("X", BGMType.BGM, 0.5f), turning music off and then on again replays X at 0.8.
    /// </summary>
    private float m_NowBGMvolume = 0.8f;//當前BGM音量

    #endregion

    #region EffectSound

    //EffectSound播放Id清單
    private Dictionary<EffectSound, List<uint>> m_PlaySoundList = new Dictionary<EffectSound, List<uint>>();

    #endregion

    #region Ambience

    private uint BGMPlayerID;
    private uint AMDPlayerID;
    public  AMB MyNowAMBType;

    private GameObject WwiseGlobalObj;
    public bool AMB_NeedAction;
    private bool AMB_Action;
    private uint BankID_UI;
    private uint BankID_Play;
    private uint BankID_AMB;
    private uint BankID_VO;

    private static Action asc;
    private static Action asd;

    #endregion

    /// <summary>
    /// mInstance is assigned before the setup, so the nested instance reads return this same object
    /// instead of recursing. The component on the GameObject named "Application" is found first
    /// because the EnableBGM setter can reach AddNewItem. The state fields are set before the
    /// settings because that setter reads them. The flags start false, so a saved "False" triggers
    /// no setter work and plays nothing, while true (saved or default) plays BGM_Stop through
    /// BGM_Change.
    /// </summary>
    public static AudioManager instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new AudioManager();
                instance.m_AudioController = GameObject.Find("Application").GetComponent<AudioController>();                
                
                instance.m_NowBGMState = BGM.BGM_Stop.ToString();
                instance.m_NowBGMType = BGMType.BGM;
                instance.MyNowAMBType = AMB.AMB_Stop;

                if(PlayerPrefs.HasKey(PLAYERPREFS_SETTING_MUSIC))
                {
                    instance.EnableBGM = bool.Parse(PlayerPrefs.GetString(PLAYERPREFS_SETTING_MUSIC));
                }
                else
                {
                    instance.EnableBGM = true;
                }
                

                if (PlayerPrefs.HasKey(PLAYERPREFS_SETTING_SOUNDFX))
                {
                    instance.EnableSound = bool.Parse(PlayerPrefs.GetString(PLAYERPREFS_SETTING_SOUNDFX));
                }
                else
                {
                    instance.EnableSound = true;
                }
            }

            return mInstance; 
        }
    }

    public void BGM_Init()
    {
        BGM_Change(BGM.BGM_Stop);
        AMB_Change(AMB.AMB_Stop);             
    }

    /// <summary>
    /// Returns 0 when effects are off and not forced, or when the name is one of the placeholder or
    /// stop entries below. Otherwise it returns the enum's numeric value, which
    /// EffectSound_StopByPlayingID(uint) turns back into the name.
    /// </summary>
    public uint EffectSound_Play(EffectSound effectSound_type, bool force_play = false, float delay = 0.0f, float volume = 0.8f)
    {
        if (!force_play && !EnableSound)
            return 0;      

        string key = effectSound_type.ToString();
        switch (key)
        {
            case "BGM_Stop":
            case "event_empty":
            case "None":
            case "Play_event_StopRunAll":
            case "Play_event_Uimove":
            case "Play_event_reelrunning_1_stop":
                {
                    return 0;
                }
            default:
                break;
        }
        // An unregistered name is registered here and then played in the same call.
        if (AudioController.GetCategory(key) == null)
        {
            AddNewItem(key, false, 1, volume);
        }
        // Starting "Play_event_gotscorenow" first issues a stop for "Play_event_gotscore".
        if (effectSound_type == EffectSound.Play_event_gotscorenow)
        {
            AudioController.Stop("Play_event_gotscore");
        }
        AudioController.Play(key, volume, delay, 0);
        return (uint)effectSound_type;
    }

    /// <summary>
    /// Looks the ID up in AudioTable_AMFConfig and strips ".ogg" to get the item name, e.g.
    /// "coin.ogg" becomes "coin". Returns 0 when effects are off and not forced, 1 when the table
    /// has no entry or any step throws, and the audio ID on success. Here volume comes before
    /// force_play, unlike the enum overload.
    /// </summary>
    public uint EffectSound_Play(int audioID, float volume = 0.8f, bool force_play = false , float delay = 0.0f)
    {
        if (!force_play && !EnableSound)
            return 0;

        try
        {
            AudioInfo data = AudioTable_AMFConfig.instance.getAudioItemData(audioID);
            if (data == null)
            {
                Debuger.LogError("audioID : " + audioID + " is null");
                return 1;
            }

            string audioName = data.getAudioName().Replace(".ogg", string.Empty);

            if (AudioController.GetCategory(audioName) == null)
            {
                // As in the enum overload, the item is registered and then played in the same call.
                AddNewItem(audioName, false, 1, volume);
            }

            if (audioName == "Play_event_gotscorenow")
            {
                AudioController.Stop("Play_event_gotscore");
            }
            AudioController.Play(audioName, volume, delay, 0);
            return (uint)audioID;
        }
        catch (Exception ex)
        {
            Debuger.LogError(ex.Message);
            return 1;
        }
    }


    public void EffectSound_Stop(EffectSound effectSound_type)
    {
        string key = effectSound_type.ToString();
        if (!AudioController.IsPlaying(key))
            return;
        AudioController.Stop(key);
    }
   public void EffectSound_Stop(int audioID)
    {
        AudioInfo data = AudioTable_AMFConfig.instance.getAudioItemData(audioID);
        string audioName = data.getAudioName().Replace(".ogg", string.Empty);
        if (AudioController.GetCategory(audioName) == null)
            return;
        AudioController.Stop(audioName);
    }

    /// <summary>
    /// Stops every enum value between the two bounds, inclusive and in either order: bounds 5 and 3
    /// are swapped, then 3, 4 and 5 are stopped. Integer values with no named member are included
    /// too; their ToString gives digits.
    /// </summary>
    public void EffectSound_Stop(EffectSound effectSoundStart, EffectSound effectSoundEnd)
    {
        if ((int)effectSoundStart > (int)effectSoundEnd)
        {
            EffectSound tempEffectSound = effectSoundStart;
            effectSoundStart = effectSoundEnd;
            effectSoundEnd = tempEffectSound;
        }

        for (; (int)effectSoundStart <= (int)effectSoundEnd; )
        {
            EffectSound_Stop(effectSoundStart);
            effectSoundStart++;
        }
    }

    /// <summary>
    /// Reverses the enum EffectSound_Play result: the ID is cast back to EffectSound and stopped by
    /// name, with no playing check.
    /// </summary>
    public void EffectSound_StopByPlayingID(uint playingID)
    {
        string key = ((EffectSound)(int)playingID).ToString();
        AudioController.Stop(key);
    }

    /// <summary>
    /// Takes an audio-table ID, the value the int EffectSound_Play overload returns, and resolves
    /// the name the same way. The argument's static type picks the overload: a uint takes the enum
    /// path and an int takes this table path.
    /// </summary>
    public void EffectSound_StopByPlayingID(int playingID)
    {
        AudioInfo data = AudioTable_AMFConfig.instance.getAudioItemData(playingID);
        string audioName = data.getAudioName().Replace(".ogg", string.Empty);
        AudioController.Stop(audioName);
    }

    #region Ambience

    /// <summary>
    /// Records only a non-stop choice; a stop request changes nothing, so MyNowAMBType keeps the
    /// last ambience for EnableBGM to restore. No sound is started or stopped here.
    /// </summary>
    public void AMB_Change(AMB changeType)
    {
        if (changeType != AMB.AMB_Stop)
        {
            MyNowAMBType = changeType;
        }
    }

    public void Init_AMB_Sound()
    {
        AMB_Change(AMB.AMB_Stop);
    }

    #endregion

    #region BGM

    /// <summary>
    /// The enum overloads pass the member name and its group. Only this one and the ID overload
    /// forward a volume; the Sango and Halloween ones use 0.8.
    /// </summary>
    public void BGM_Change(BGM BGMState, float volume = 0.8f)
    {
        BGM_Change(BGMState.ToString(), BGMType.BGM, volume);
    }

    /// <summary>
    /// A failed lookup or playback is logged rather than thrown to the caller.
    /// </summary>
    public void BGM_Change(int audioID, float volume = 0.8f)
    {
        try
        {
            AudioInfo data = AudioTable_AMFConfig.instance.getAudioItemData(audioID);
            string audioName = data.getAudioName().Replace(".ogg", string.Empty);

            BGM_Change(audioName, BGMType.BGM, volume);
        }
        catch (Exception ex)
        {
            Debuger.LogError(ex.Message);
        }
    }

    public void BGM_Change(Sango_BGM BGMState)
    {
        BGM_Change(BGMState.ToString(), BGMType.Sango_BGM);
    }

    public void BGM_Change(Halloween_BGM BGMState)
    {
        BGM_Change(BGMState.ToString(), BGMType.Halloween_BGM);
    }
    public PoolableReference<AudioObject> introLoopOutroAudio;
    private int Circlenum = 1;
    private string TempAudioName = string.Empty;
    /// <summary>
    /// A group change happens only for a non-stop request whose type differs from the current one,
    /// and it happens before anything is played.
    /// </summary>
    public void BGM_Change(string BGMState, BGMType type = BGMType.BGM, float volume = 0.8f)
    {

        if (BGMState != BGM.BGM_Stop.ToString() && m_NowBGMType != type)
        {
            BGM_ChangeGroup(type);
        }

        
        m_NowBGMvolume = volume;

        string audioName = BGMState;
        // Plays one of the three lobby tracks at random and sets RandomAction to run when it has
        // fully played; that requests another random track and so keeps the lobby music going. A
        // track not yet registered is only registered in this call, with no playback or callback.
        // This branch does not read EnableBGM.
        if (BGMState == "Lobby_MU_Random")
        {
            audioName = RandomAudio();
            if (AudioController.GetCategory(audioName) == null)
            {
                AddNewItem(audioName, true, 2, 0.4f);
            }
            else
            {
                introLoopOutroAudio = new PoolableReference<AudioObject>(AudioController.PlayMusic(audioName, 0.4f));
                introLoopOutroAudio.Get().completelyPlayedCallBack(RandomAction);
            }
        }
        else if (BGMState == "Lobby_MU_Circle")
        {
            if (instance.EnableBGM)
            {
                audioName = GetCircle(Circlenum);
                if (AudioController.GetCategory(audioName) == null)
                {
                    AddNewItem(audioName, true, 2, 0.4f);
                }
                else
                {
                    introLoopOutroAudio = new PoolableReference<AudioObject>(AudioController.PlayMusic(audioName, 0.4f));
                    introLoopOutroAudio.Get().completelyPlayedCallBack(CircleAction);
                }
            }
            else
            {
                introLoopOutroAudio = new PoolableReference<AudioObject>(AudioController.PlayMusic(BGM.BGM_Stop.ToString()));
            }
        }
        else if (instance.EnableBGM)
        {
            if (AudioController.GetCategory(audioName) == null)
            {
                AddNewItem(audioName, true, 2, volume);
            }            
            introLoopOutroAudio = new PoolableReference<AudioObject>(AudioController.PlayMusic(audioName, volume));
        }
        else
        {
            introLoopOutroAudio = new PoolableReference<AudioObject>(AudioController.PlayMusic(BGM.BGM_Stop.ToString()));
        }

        if (BGMState != BGM.BGM_Stop.ToString())
        {
            if (BGMState == BGM.event_empty.ToString())
            {
                BGMState = BGM.BGM_Stop.ToString();
            }
            m_NowBGMState = BGMState;
        }        
    }

    private string RandomAudio()
    {
        string _audioName = string.Empty;

        // Random.Range with int arguments excludes the upper bound, so x is 1, 2 or 3 and the
        // empty default is never returned.
        int x = UnityEngine.Random.Range(1, 4);
        switch (x)
        {
            case 1:
                _audioName = "Play_event_LobbyMU01";
                break;
            case 2:
                _audioName = "Play_event_LobbyMU02";
                break;
            case 3:
                _audioName = "Play_event_LobbyMU03";
                break;
        }

        return _audioName;
    }
    /// <summary>
    /// Field initializers cannot use this, so both callbacks go through the static instance;
    /// BGM_Change sets them as completion callbacks.
    /// </summary>
    public Action RandomAction = () =>
    {
        instance.BGM_Change("Lobby_MU_Random", BGMType.BGM, 0.4f);
    };
    public Action CircleAction = () =>
    {
        instance.Circlenum++;

        instance.BGM_Change("Lobby_MU_Circle", BGMType.BGM, 0.4f);       
    };
    /// <summary>
    /// Resets both the parameter and the field once past 3. For example, Circlenum 4 after
    /// CircleAction becomes 1 and gives "Play_event_LobbyMU01". Values below 1 match no case and
    /// give an empty string.
    /// </summary>
    private string GetCircle(int Circlenum)
    {
        string _audioName = string.Empty;

        if (Circlenum > 3)
        {
            Circlenum = 1;
            this.Circlenum = 1;
        }

        switch (Circlenum)
        {
            case 1:
                _audioName = "Play_event_LobbyMU01";
                break;
            case 2:
                _audioName = "Play_event_LobbyMU02";
                break;
            case 3:
                _audioName = "Play_event_LobbyMU03";
                break;
        }

        return _audioName;
    }


    #endregion

    
    #region WWISE ACTION

    // 更換BGM 群組
    public void BGM_ChangeGroup(BGMType changeType)
    {
		// Plays BGM_Stop only when BGMPlayerID is nonzero, then records the new group, which the
		// EnableBGM setter uses to choose that group's stop item.
		if(BGMPlayerID != 0)
		{
            introLoopOutroAudio = new PoolableReference<AudioObject>(AudioController.PlayMusic(BGM.BGM_Stop.ToString()));
			BGMPlayerID = 0;
		}
        m_NowBGMType = changeType;
    }

	/// <summary>
	/// Both calls go through the change methods, so the remembered music and ambience choices are
	/// kept for EnableBGM to replay.
	/// </summary>
	public void Close_BGM_And_AMB_Sound()
	{
        Close_BGM_Sound();
        Close_AMB_Sound();
	}

	public void Close_BGM_Sound()
	{
        BGM_Change(BGM.BGM_Stop);		
	}
	
	public void Close_AMB_Sound()
	{
		AMB_Change(AMB.AMB_Stop);
	}
    public void PlaySound(string param)
    {
    }

    #endregion


    #region Custom_Function

	/// <summary>
	/// Strips ".ogg" and forwards to the component, which takes Islocal before PlayType. Callers
	/// here use play type 1, not looping, for effects and play type 2, looping, for music.
	/// </summary>
	public void AddNewItem(string audioName, bool IsLoop, int PlayType = 0, float volume = 0.8f, bool Islocal = true)
	{
        string newaudioName = audioName.Replace(".ogg", string.Empty);
        m_AudioController.AddNewItem(newaudioName, IsLoop, Islocal, PlayType, volume);
	}

    public void AddNewItemList(List<int> audioList, Action onEnd)
    {
        m_AudioController.AddNewItemList(audioList, onEnd);
    }

	/// <summary>
	/// Null or empty names are ignored; any other name is passed to the component with ".ogg"
	/// stripped.
	/// </summary>
	public void RemoveItem(string audioName)
	{
        if (string.IsNullOrEmpty(audioName))
            return;
        string newaudioName = audioName.Replace(".ogg", string.Empty);
		m_AudioController.RemoveItem(newaudioName);
	}

	/// <summary>
	/// Uses the name exactly as given, without stripping ".ogg".
	/// </summary>
	public bool IsPlaying(string audioName)
	{
		return AudioController.IsPlaying(audioName);
	}
	
	public bool IsPlaying(int audioID)
	{
        // The ".ogg" extension is stripped here, as in the play and stop paths.
        AudioInfo data = AudioTable_AMFConfig.instance.getAudioItemData(audioID);
		string audioName = data.getAudioName().Replace(".ogg", string.Empty);
		return AudioController.IsPlaying(audioName);
    }

	#endregion
	
}
