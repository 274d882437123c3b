/*
 * Input field that tracks whether it has selection focus. OnSelect sets the flag behind
 * getHotKeyClose to true and OnDeselect sets it back to false, each after running the base
 * InputField behavior, so callers can check whether this field currently holds focus.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class CustomInputField : UnityEngine.UI.InputField
{
    bool hokKeyClose;

    public bool getHotKeyClose
    {
        get
        {
            return hokKeyClose;
        }
        set
        {
            hokKeyClose = value;
        }
    }

    #region Select

    public override void OnSelect(UnityEngine.EventSystems.BaseEventData eventData)
    {
        base.OnSelect(eventData);
        hokKeyClose = true;
    }
    #endregion

    #region Deselect

    public override void OnDeselect(UnityEngine.EventSystems.BaseEventData eventData)
    {
        base.OnDeselect(eventData);
        hokKeyClose = false;
    }
    #endregion


}
