/*
 * A yes/no dialog with a checkbox. Each open resets the box to unticked and binds Esc to NoClick,
 * and Yes saves the tick state to LoginConfig before running the stored callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Quanotra_RestartMessage : MonoBehaviour 
{
    public Image Chose_Image;

    private bool IsSelect = false;
    /// <summary>
    /// Set through setCallBack and kept across openings; Yes invokes it with null, and only when it
    /// has been set.
    /// </summary>
    private VoidDelegate CallBack = null;

    void OnEnable()
    {
        Chose_Image.gameObject.SetActive(false);
        IsSelect = false;
        HotKeyManager.Escmanger.Add(NoClick);
    }

    void OnDisable()
    {
        HotKeyManager.Escmanger.Remove(NoClick);
    }

    public void YesClick ()
    {
        LoginConfig.IsQuanotraRestartDontAsk = IsSelect;

        if (CallBack != null)
            CallBack.Invoke(null);

        gameObject.SetActive(false);
    }

    public void NoClick()
    {
        gameObject.SetActive(false);
    }

    public void SelectClisk ()
    {
        setIsSelect(!IsSelect);
    }

    private void setIsSelect(bool value)
    {
        IsSelect = value;
        Chose_Image.gameObject.SetActive(IsSelect);
    }

    public void setCallBack(VoidDelegate callBack)
    {
        CallBack = callBack;
    }
}
