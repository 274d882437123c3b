/*
 * Turns EventTrigger's pointer and selection callbacks into per-object delegate fields, with Get
 * reusing one instance per GameObject. Pointer down, enter, exit and up also drive CursorManager
 * cursor states, and isDownInTargetButton remembers a press so re-entering while held keeps the
 * pressed cursor. A click that follows a right or middle button press is swallowed, and clicks are
 * ignored while UGUIProperty.instance.ScrollRectDraging is set. Update turns a held press on an
 * interactable Button into onPress calls carrying the hold time.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Collections.Generic;

public class EventTriggerListener : EventTrigger
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void VoidPressDelegate(GameObject go, float time);
    public delegate void DragDelegate(PointerEventData go);

    public VoidDelegate onClick;
    public VoidDelegate onDown;
    public VoidDelegate onEnter;
    public VoidDelegate onExit;
    public VoidDelegate onUp;
    public VoidDelegate onSelect;
    public VoidDelegate onUpdateSelect;

    public DragDelegate onDrag;
    public DragDelegate onScroll;

    public VoidDelegate onButtonClick;

    public VoidPressDelegate onPress;

    /// <summary>
    /// Set by a press made with the right or middle mouse button; it suppresses click handling
    /// until a click arrives with neither button held.
    /// </summary>
    private bool isRightCenterDown = false;

    private bool isDownInTargetButton = false;

    /// <summary>
    /// Seconds the current press has been held; reset on each pointer down and capped at 3 in
    /// Update.
    /// </summary>
    private float onPressTime = 0.0f;


    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null) listener = go.AddComponent<EventTriggerListener>();
        return listener;
    }
     
    public override void OnPointerClick(PointerEventData eventData)
    {
        if (UGUIProperty.instance.ScrollRectDraging) return;

        // The click is dropped whether or not the flag clears, so a right or middle press never
        // reaches onClick.
        if (isRightCenterDown)
        {
            if (!Input.GetMouseButton(1) && !Input.GetMouseButton(2))
            {
                isRightCenterDown = false;
            }
            return;
        }

        if (onClick != null) onClick(gameObject);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        CursorManager.instance.SetCursor_ButtonDown();
        isDownInTargetButton = true;
        // Resetting here makes the first Update after a press see onPressTime equal to that
        // frame's deltaTime, which is how Update detects the first frame.
        onPressTime = 0;
        if (Input.GetMouseButton(1) || Input.GetMouseButton(2))
        {
            isRightCenterDown = true;
        }

        if (onDown != null) onDown(gameObject);
    }
     
    public override void OnPointerEnter(PointerEventData eventData)
    {
        // Re-entering while the press is still held shows the pressed cursor instead of the hover
        // cursor.
        if (isDownInTargetButton)
        {
            CursorManager.instance.SetCursor_ButtonDown();
        }
        else
        {
            CursorManager.instance.SetCursor_TouchEventButton();
        }

        if (onEnter != null) onEnter(gameObject);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        CursorManager.instance.SetCursor_originate();

        if (onExit != null) onExit(gameObject);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        isDownInTargetButton = false;
        CursorManager.instance.SetCursor_originate();

        if (onUp != null) onUp(gameObject);
    }

    public override void OnSelect(BaseEventData eventData)
    {
        if (onSelect != null) onSelect(gameObject);
    }

    public override void OnUpdateSelected(BaseEventData eventData)
    {
        if (onUpdateSelect != null) onUpdateSelect(gameObject);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null) onDrag(eventData);
    }

    public override void OnScroll(PointerEventData eventData)
    {
        if (onScroll != null) onScroll(eventData);
    }

    public void Add(EventTriggerType eventType, Action<BaseEventData> call)
    {
        if (call == null)
        {
            return;
        }

        triggers = triggers ?? new List<EventTrigger.Entry>();

        // The last entry matching the type is used; a new one is created only when none exists.
        EventTrigger.Entry entry = null;
        foreach (var item in triggers)
        {
            if (item.eventID == eventType)
                entry = item;
        }

        if (entry == null)
        {
            triggers.Add(entry = new EventTrigger.Entry());
        }
        entry.eventID = eventType;
        entry.callback = entry.callback ?? new EventTrigger.TriggerEvent();
        // The action is wrapped in a new lambda, so passing call back in cannot later match this
        // listener for removal.
        entry.callback.AddListener((e) => call(e));
    }

    void Update()
    {
        // onPress needs both a held press and an interactable Button on this object; without a
        // Button nothing fires.
        if (isDownInTargetButton && onPress != null)
        {
            var button = gameObject.GetComponent<UnityEngine.UI.Button>();
            if (button == null || !button.interactable)
            {
                return;
            }
            onPressTime += Time.deltaTime;
            // Example at 60 fps, deltaTime about 0.0167: frame one gives onPressTime 0.0167, equal
            // to deltaTime, so onPress fires once; frames until the total passes 0.3 s are silent;
            // from then onPress fires every frame, and past 3 s the time stays at 3.
            if (onPressTime > 3.0f)
            {
                onPressTime = 3.0f;
            }
            else if (onPressTime < 0.3f)
            {
                // The equality holds only on the first frame after the reset, since later totals
                // already include an earlier positive delta.
                if (onPressTime == Time.deltaTime)
                {
                    onPress(gameObject, onPressTime);
                }
                return;
            }

            onPress(gameObject, onPressTime);
        }
    }
}
