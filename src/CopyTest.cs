/*
 * Copies the text of m_text to the Android clipboard and shows a short in-game notice that fades
 * out. On Android, Start caches the Unity player activity and the application context. The copy
 * and the system toast then run as runnables posted to the activity's UI thread, and the text goes
 * through the input and toastString fields because the runnables take no arguments. On other
 * platforms only the in-game notice appears.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CopyTest : MonoBehaviour
{
    private string toastString;
    private string input;
    public Text m_text;
    public CanvasGroup m_CanvasGroup;
    public Text MessageText;
    private AndroidJavaObject currentActivity;
    private AndroidJavaClass UnityPlayer;
    private AndroidJavaObject context;

    public void Copy()
    {
        this.ToAndroidClipBoard(this.m_text.text);
        this.MessageText.text = StringTable_AMFConfig.instance.GetString(1404020);
        this.m_CanvasGroup.alpha = 1f;
        // The notice stays fully visible for one second, then fades to transparent over the next
        // second.
        this.m_CanvasGroup.DOFade(0f, 1f).SetDelay(1f);
    }

    private void Start()
    {
        // The Java handles stay null on other platforms, which is why ToAndroidClipBoard checks
        // the platform again.
        if (Application.platform == RuntimePlatform.Android)
        {
            this.UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            this.currentActivity = this.UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            this.context = this.currentActivity.Call<AndroidJavaObject>("getApplicationContext", new object[0]);
        }
    }

    public void ToAndroidClipBoard(string s)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Stored for the UI-thread runnable, which reads it when it runs.
            this.input = s;
            this.currentActivity.Call("runOnUiThread", new object[]
            {
                new AndroidJavaRunnable(this.toClipBoardOnUiThread)
            });
        }
    }

    private void toClipBoardOnUiThread()
    {
        AndroidJavaClass contextClass = new AndroidJavaClass("android.content.Context");
        AndroidJavaObject clipboardServiceName = contextClass.GetStatic<AndroidJavaObject>("CLIPBOARD_SERVICE");
        AndroidJavaObject clipboardManager = this.currentActivity.Call<AndroidJavaObject>("getSystemService", new object[]
        {
            clipboardServiceName
        });
        AndroidJavaClass clipDataClass = new AndroidJavaClass("android.content.ClipData");
        // Builds a plain-text clip from a fixed label and the stored text.
        AndroidJavaObject clipData = clipDataClass.CallStatic<AndroidJavaObject>("newPlainText", new object[]
        {
            "deltaBit",
            this.input
        });
        clipboardManager.Call("setPrimaryClip", new object[]
        {
            clipData
        });
        // The toast is posted as a second runnable and uses the application context cached in
        // Start.
        this.showToastOnUiThread("Copied to clipboard:" + this.input);
    }

    private void showToastOnUiThread(string toastString)
    {
        this.toastString = toastString;
        this.currentActivity.Call("runOnUiThread", new object[]
        {
            new AndroidJavaRunnable(this.showToast)
        });
    }

    private void showToast()
    {
        AndroidJavaClass toastClass = new AndroidJavaClass("android.widget.Toast");
        AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", new object[]
        {
            this.toastString
        });
        AndroidJavaObject toast = toastClass.CallStatic<AndroidJavaObject>("makeText", new object[]
        {
            this.context,
            javaString,
            toastClass.GetStatic<int>("LENGTH_SHORT")
        });
        toast.Call("show", new object[0]);
    }
}
