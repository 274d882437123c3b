/*
 * A lazily created shared instance holding a window focus flag, false until set, and a private
 * rectangle; the constructor is public, so separate instances can still be made.
 */
using UnityEngine;
using System.Diagnostics;
using System.Drawing;
using Debug = Debuger;

public class WindowMod {

    public bool TargetWindow_FocusStatus = false;


    private System.Drawing.Rectangle WindowRect;

    //单例模式
    private static WindowMod mInstance = null;

    public WindowMod()
    { }
    public static WindowMod instance
    {
        get
        {
            if (mInstance == null)
            {
                //第一次检查
                mInstance = new WindowMod();
                //the first focus status is False
                mInstance.TargetWindow_FocusStatus = false;
            }
            return mInstance;
        }
    }

}
