/*
 * Plays a video from StreamingAssets while loading the GameMain scene in the background, and lets
 * that scene activate when the video ends, fails to open or raises an unhandled event. The first
 * decoded frame starts LoadGameMain, which holds activation back. FinishedPlaying and the fallback
 * branch then switch allowSceneActivation on through the shared async operation. skipBtnAction
 * jumps playback forward so that FinishedPlaying arrives sooner.
 */
using UnityEngine;
using System.Collections;

using Network;

using RenderHeads.Media.AVProVideo;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlatformCallbacks : MonoBehaviour
{
    public MediaPlayer _mediaPlayer;
    public DisplayUGUI _mediaDisplay;
    public Button _skipBtn;
    public Text _verText;

    private string videoName = "logo.mp4";

    /// <summary>
    /// Created by LoadGameMain and read by the event handlers that release activation; it stays
    /// null until LoadGameMain has run.
    /// </summary>
    private AsyncOperation async;

    private float _mediaDurationMs = 0;
    private float _mediaCurrentTimeMs = 0;

    private bool IsVideoFinish = false;

    private WaitForEndOfFrame _waitFrame = new WaitForEndOfFrame();

    void Start()
    {
        _verText.text = string.Empty;
        openVideo();
    }

    void OnApplicationQuit()
    {
        StopCoroutine(LoadGameMain());
    }

    void openVideo()
    {
        bool isOpen = _mediaPlayer.OpenVideoFromFile(MediaPlayer.FileLocation.RelativeToStreamingAssetsFolder, videoName, true);
        if (!isOpen)
        {
            if (async == null)
            {
                // StartCoroutine runs LoadGameMain up to its first yield, so async is already
                // assigned when the next line uses it.
                StartCoroutine(LoadGameMain());
            }
            async.allowSceneActivation = true;
        }
        
    }

    IEnumerator LoadGameMain()
    {
        async = SceneManager.LoadSceneAsync("GameMain");
        async.allowSceneActivation = false;
        // While allowSceneActivation is false, Unity holds progress at 0.9 once loading is done,
        // so this loop waits for the load and then stops until activation is allowed.
        while (async.progress < 0.9f)
        {
            yield return _waitFrame;
        }
        if (async.isDone)
        {
            _mediaPlayer.CloseVideo();
        }
        yield return async;
    }

    public void skipBtnAction()
    {
        _skipBtn.interactable = false;
        
        if (_mediaPlayer.Control.IsPlaying())
        {
            _mediaPlayer.Control.Pause();
        }
        // This stores a fraction, not milliseconds: 1000 ms into a 5000 ms video gives 0.2, which
        // is below 0.9, so playback seeks to 4500 ms and plays on to FinishedPlaying.
        _mediaCurrentTimeMs = _mediaPlayer.Control.GetCurrentTimeMs() / _mediaDurationMs;
        if (_mediaCurrentTimeMs < 0.9f)
        {
            float toSeekValue = _mediaDurationMs * 0.9f;
            _mediaPlayer.Control.Seek(toSeekValue);
        }
        if (_mediaPlayer.Control.IsPaused())
        {
            _mediaPlayer.Control.Play();
        }
        
    }

    // Callback function to handle events
    public void OnVideoEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
    {
        switch (et)
        {
            case MediaPlayerEvent.EventType.MetaDataReady:
                _mediaDurationMs = mp.Info.GetDurationMs();
                Debuger.Log("Media DurationMs = " + _mediaDurationMs);
                break;
            case MediaPlayerEvent.EventType.ReadyToPlay:
                GameSetting gameSetting = UtilityConfig.GetGameSetting();
                int ver = gameSetting.Version;
                // For version 12 this gives "1.0.12"; link modes other than FORMAL append the link
                // and data-loading modes.
                string verStr = string.Format("1.0.{0}", ver);
                LinkMode linkMode = gameSetting.e_LinkMode;
                if(linkMode != LinkMode.FORMAL)
                {
                    verStr += string.Format(" {0} / {1}", linkMode, gameSetting.e_DataLoadingMode);
                }
                _verText.text = verStr;
                break;
            case MediaPlayerEvent.EventType.Started:
                break;
            case MediaPlayerEvent.EventType.FirstFrameReady:
                //播動畫時 進入MJ場景
                StartCoroutine(LoadGameMain());
                break;
            case MediaPlayerEvent.EventType.FinishedPlaying:
                // 影像播完後 解鎖場景，動畫播完才進入(懶的改碼 所以用原來的)
                async.allowSceneActivation = true;
                break;
            case MediaPlayerEvent.EventType.Closing:
                break;
            case MediaPlayerEvent.EventType.Error:
            case MediaPlayerEvent.EventType.SubtitleChange:
            case MediaPlayerEvent.EventType.Stalled:
            case MediaPlayerEvent.EventType.Unstalled:
            // Errors, stalls, subtitle changes and any unlisted event all start GameMain if needed
            // and let it activate immediately, ending the video early.
            default:
                //播動畫防呆
                if (async == null)
                {
                    StartCoroutine(LoadGameMain());
                }
                async.allowSceneActivation = true;
                break;
        }

        Debuger.Log("Event: " + et.ToString());
        if (errorCode != ErrorCode.None)
        {
            Debuger.LogError("Error: " + errorCode.ToString());
        }
    }
}
