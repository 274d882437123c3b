using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Base of every screen: a plain object around the screen's instantiated prefab. UIManager creates
/// it, hands it the object (initUIGObj), places the object on the screen's Layer and calls init
/// once; showUI and hideUI turn the object on and off, and Update runs each frame. As a
/// MessageReceiveBase a screen can listen for server messages.
/// </summary>
public abstract class UIBase : MessageReceiveBase
{
    /// <summary>
    /// Set on a screen that takes part in UIManager's central-screen stack: screens of one group
    /// stack, and showing a screen of another group hides the whole stack.
    /// </summary>
    public class CentralUISetting
    {
        public UIType m_centralUIGroup;
    }

    private readonly Layer m_Layer;

    public UIType uiType;

    /// <summary>
    /// Null for a screen outside the central-screen stack.
    /// </summary>
    public CentralUISetting centralUISetting;

    protected UIBase(Layer layer)
    {
        m_Layer = layer;
    }

    /// <summary>
    /// The depth layer that DepthManager puts the screen's object under.
    /// </summary>
    public Layer Layer
    {
        get { return m_Layer; }
    }

    public GameObject UIGameObject { get; private set; }

    public void initUIGObj(GameObject obj)
    {
        UIGameObject = obj;
    }

    /// <summary>
    /// Runs once, after the object is set and placed: a screen finds its parts here.
    /// </summary>
    public virtual void init()
    {
    }

    public virtual void showUI()
    {
        UIGameObject.SetActive(true);
    }

    /// <summary>
    /// A screen that takes no arguments shows as with no arguments.
    /// </summary>
    public virtual void showUI(params object[] args)
    {
        showUI();
    }

    public virtual void hideUI()
    {
        UIGameObject.SetActive(false);
    }

    public bool IsHide()
    {
        return !UIGameObject.activeSelf;
    }

    public virtual void Update(float dt)
    {
    }

    public bool IsCentralUI()
    {
        return centralUISetting != null;
    }

    public UIType ParentUIType()
    {
        return centralUISetting.m_centralUIGroup;
    }

    /// <summary>
    /// Called by the screen's UITransfer when its show animation has ended.
    /// </summary>
    public virtual void OnShowUITransferFinished()
    {
    }

    /// <summary>
    /// Called by the screen's UITransfer before its hide animation starts.
    /// </summary>
    public virtual void OnHideUITransferStart()
    {
    }

    /// <summary>
    /// The child at path (relative to the screen's object) as a GameObject, a Transform or one of
    /// its components.
    /// </summary>
    public T GetUIComponent<T>(string path)
    {
        Transform child = UIGameObject.transform.Find(path);
        if (typeof(T) == typeof(GameObject))
        {
            return (T)(object)child.gameObject;
        }

        return child.GetComponent<T>();
    }

    /// <summary>
    /// Wires the Button at path: a click calls onClick with the button's object and plays sound;
    /// with chooseSound the pointer entering it plays the choose sound.
    /// </summary>
    protected void SetButton(string path, out Button button, EventTriggerListener.VoidDelegate onClick,
        EffectSound sound = EffectSound.UI_Confirm, bool chooseSound = true)
    {
        SetButton(UIGameObject.transform.Find(path).gameObject, out button, onClick, sound, chooseSound);
    }

    protected void SetButton(GameObject go, out Button button, EventTriggerListener.VoidDelegate onClick,
        EffectSound sound = EffectSound.UI_Confirm, bool chooseSound = true)
    {
        button = go.GetComponent<Button>();
        button.onClick.AddListener(delegate { onClick(go); });
        ButtonEffectSoundListener.SetButtonSound(go, sound, chooseSound ? EffectSound.UI_Choose : EffectSound.None);
    }

    /// <summary>
    /// Makes any object (a mask, a panel) clickable: a click calls onClick and plays sound.
    /// </summary>
    protected void AddButtonEvent(GameObject go, EventTriggerListener.VoidDelegate onClick, EffectSound sound)
    {
        EventTriggerListener.Get(go).onClick += onClick;
        ButtonEffectSoundListener.SetButtonSound(go, sound, EffectSound.None);
    }

    /// <summary>
    /// Finds the InputField at path; onEndEdit receives its text when the player finishes editing.
    /// </summary>
    protected void SetInputFiled(string path, out InputField input, UnityAction<string> onEndEdit)
    {
        input = GetUIComponent<InputField>(path);
        input.onEndEdit.AddListener(onEndEdit);
    }
}
