/*
 * Provides static Unity helpers for building a GameObject's hierarchy path, decoding Base64 text,
 * and running web requests and delays as coroutines through CoroutineManager. The integer handle
 * each coroutine start returns is what Stop, Pause and Resume take. Each request coroutine yields
 * until the request finishes and then passes the request object to the callback, which must check
 * it for errors itself. CreateCaptchaSprite draws random noise and lines onto a new texture and
 * returns it as a Sprite along with a random number.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;
using Utility.CommonTool;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public static class Methods
{
    /// <summary>
    /// 取得元件路徑。
    /// </summary>
    /// <param name="obj">元件。</param>
    /// <returns>路徑。</returns>
    public static string GetGameObjectPath(GameObject obj)
    {
        // Builds the path leaf-first by prepending each parent's name, e.g. Leaf under Child under
        // Root gives "/Root/Child/Leaf".
        string path = "/" + obj.name;
        while (obj.transform.parent != null)
        {
            obj = obj.transform.parent.gameObject;
            path = "/" + obj.name + path;
        }
        return path;
    }

    /// <summary>
    /// 將加密過的Base64字串解碼。
    /// </summary>
    /// <param name="base64EncodedData">會轉為Base64的字串資料。</param>
    /// <returns>回傳解密完成的字串。</returns>
    public static string Base64Decode(string base64EncodedData)
    {
        // Invalid Base64 input makes Convert.FromBase64String throw FormatException; valid bytes
        // are then read as UTF-8.
        var data = Convert.FromBase64String(base64EncodedData);
        return System.Text.Encoding.UTF8.GetString(data);
    }

    public static int StartCoroutineWWW(string URL, WWWCallBack callBack)
    {
        return CoroutineManager.StartCoroutine(CoroutineWWW, URL, callBack);
    }
    static IEnumerator CoroutineWWW(string URL, WWWCallBack callBack)
    {
        WWW www = null;
        www = new WWW(URL);
        while (!www.isDone)
        {
            yield return www;
        }
        if (callBack != null)
        {
            callBack(www);
        }
    }

    public static int LoadingStartCoroutineWWW(string URL, WWWCallBack callBack)
    {
        return CoroutineManager.StartCoroutine(LoadingCoroutineWWW, URL, callBack);
    }
    static IEnumerator LoadingCoroutineWWW(string URL, WWWCallBack callBack)
    {
        WWW www = null;
        www = new WWW(URL);
        while (!www.isDone)
        {
            yield return www;
            // Progress goes to the LoadingUI after each yield, so that UI must be registered with
            // UIManager while loading.
            UIManager.instance.GetUI<LoadingUI>().HandleProgress(www.progress);
        }
        if (callBack != null)
        {
            callBack(www);
        }
    }

    public static int StartCoroutinePostWWW(string URL, string postData, string userAgent, WWWCallBack callBack)
    {
        return CoroutineManager.StartCoroutine(PostWWW, URL, postData, userAgent, callBack);
    }
    static IEnumerator PostWWW(string URL, string postData, string userAgent, WWWCallBack callBack)
    {
        var headers = new Dictionary<string, string>();
        // The User-Agent header is added only for a non-empty value; the body is sent as the UTF-8
        // bytes of postData.
        if (!String.IsNullOrEmpty(userAgent))
        {
            headers.Add("User-Agent", userAgent);
        }
        var data = System.Text.Encoding.UTF8.GetBytes(postData);
        WWW www = null;
        www = new WWW(URL, data, headers);
        while (!www.isDone)
        {
            yield return www;
        }
        if (callBack != null)
        {
            callBack(www);
        }
    }
	
	public static int StartCoroutinePostRedircetWWW(string URL, string postData, string userAgent, WWWRedircetCallBack callBack)
    {
        return CoroutineManager.StartCoroutine(PostRedircetWWW, URL, postData, userAgent, callBack);
    }
    static IEnumerator PostRedircetWWW(string URL, string postData, string userAgent, WWWRedircetCallBack callBack)
    {
		UnityEngine.Networking.UnityWebRequest www = UnityEngine.Networking.UnityWebRequest.Post(URL,postData);
		// The userAgent value is sent in a header named client rather than User-Agent.
		www.SetRequestHeader("client", userAgent);
        while (!www.isDone)
        {
			yield return www.Send();
        }
        if (callBack != null)
        {
            callBack(www);
        }
    }
	
	/// <summary>
	/// 開始計時後回呼
	/// </summary>
	/// <params name="dealayTime">延遲時間</params>
	/// <params name="callBack">回呼動作</params>
	public static int StartCoroutineCallMethod(float dealayTime, Action callBack) {
		return CoroutineManager.StartCoroutine(DelayCallMethod, dealayTime, callBack);
	}
	static IEnumerator DelayCallMethod(float delayTime, Action callBack) {
		// WaitForSeconds(0) resumes about once per frame, so elapsed time is summed from Time.time
		// differences between resumes.
		var yieldObj = new WaitForSeconds(0);
		float NowShowSeconds = 0;
		float lastTime = Time.time;
		
		// Example: delayTime 1 at 60 fps needs about 60 resumes, while a delayTime of 0 or less
		// skips the loop and calls back at once. Time.time follows Time.timeScale, so a zero time
		// scale holds the delay.
		while (NowShowSeconds < delayTime) {
			float AddTime = Time.time - lastTime;
			lastTime = Time.time;
			NowShowSeconds += AddTime;
			yield return yieldObj;
		}
		
		if (callBack != null) {
			callBack();
		}
	}
	
	/// <summary>
	/// Takes the handle returned by any of the Start methods here.
	/// </summary>
	public static void StopCoroutineWWW(int taskHandleID)
    {
        CoroutineManager.Stop(taskHandleID);
    }

    public static void PauseCoroutineWWW(int taskHandleID)
    {
        CoroutineManager.Pause(taskHandleID);
    }

    public static void ResumeCoroutineWWW(int taskHandleID)
    {
        CoroutineManager.Resume(taskHandleID);
    }
    public static Sprite CreateCaptchaSprite(out int verifyCode, int codeWidth = 100, int codeHight = 50)
    {   // *做验证码大小固定，图形缩放太大会显示黑块
        Sprite image = null;
        
        System.Random random = new System.Random(); //产生随机数  
        Texture2D tex = new Texture2D(codeWidth, codeHight, TextureFormat.ARGB32, false);
        tex.DrawTextureColor(Color.white);
        #region 麻花
        // Random.Range with ints excludes its upper bound, so 150 to 199 noise pixels are drawn.
        int randomcount = Random.Range(150, 200);//设置噪点数  
        for (int i = 0; i < randomcount; i++)
        {
            //随机设置噪点数的坐标点  
            int x = Random.Range(0, tex.width);
            int y = Random.Range(0, tex.height);
            Color color = Random.ColorHSV();//随机颜色  
            tex.DrawPixel(x, y, color);//绘制噪点  
        }
        #endregion
        #region 直线
        // Draws 15 to 19 lines between random points.
        int linecounts = Random.Range(15, 20);
        for (int i = 0; i < linecounts; i++)
        {//绘制直线  
            int startX = Random.Range(0, tex.width);
            int startY = Random.Range(0, tex.height);
            int endX = Random.Range(0, tex.width);
            int endY = Random.Range(0, tex.height);
            Color color = Random.ColorHSV();//随机颜色  
            tex.DrawLine(startX, startY, endX, endY, color);
        }
        #endregion

        // The int upper bound is exclusive, so the code is between 1000 and 9998.
        verifyCode = Random.Range(1000, 9999);//产生一个1000到9999之间的整数  
        tex.Apply();//提交  
        // A zero pivot puts the sprite's origin at its bottom-left corner.
        image = Sprite.Create(tex, new Rect(0f, 0f, codeWidth, codeHight), Vector2.zero);
        return image;
    }
}
