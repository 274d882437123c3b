/*
 * Wraps a GameObject's EventTrigger component, adding one if absent, so callers can attach, detach
 * and fire UI event callbacks per EventTriggerType. The Add overloads all end in
 * Add(EventTriggerType, UnityAction, bool), which finds or creates the entry for that event type
 * and appends the listener; Remove and Invoke look up the same entries. Listeners can be gated so
 * they run only while an attached Button is interactable, or always when there is no Button. Each
 * Get call builds a new wrapper, but wrappers over one object reuse the EventTrigger found on it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;


public class EventListener
{
    public EventTrigger eventTrigger;

    public EventListener(GameObject gameObject)
    {
        // Reusing an existing EventTrigger keeps repeated Get calls from stacking components on
        // the object.
        eventTrigger = gameObject.GetComponent<EventTrigger>();
        if (eventTrigger == null) eventTrigger = gameObject.AddComponent<EventTrigger>();
    }
    public static EventListener Get(GameObject gameObject)
    {
        return new EventListener(gameObject);
    }
    public static EventListener Get(MonoBehaviour component)
    {
        return new EventListener(component.gameObject);
    }
    public static EventListener Get(Transform transform)
    {
        return new EventListener(transform.gameObject);
    }

    /// <summary>
    /// 添加监听的方法 默认监听事件是click
    /// UI的事件方法一般仅传一个 baseEventData参数
    /// </summary>
    /// <param name="call"></param>
    /// <param name="eventType"></param>
    public UnityAction<BaseEventData> Add(Action call, EventTriggerType eventType = EventTriggerType.PointerClick)
    {
        // The parameterless action is adapted to the BaseEventData form, so it inherits the Button
        // interactable gate from the overload below.
        return this.Add((BaseEventData e) =>
        {
            call();
        }, eventType);
    }
    public UnityAction<BaseEventData> Add(Action<BaseEventData> call, EventTriggerType eventType = EventTriggerType.PointerClick)
    {
        UnityAction<BaseEventData> unityAction;
        // The Button is looked up once, when the listener is added; a Button added to the object
        // later is not seen by this gate.
        var button = eventTrigger.GetComponent<Button>();
        unityAction = (baseEventData) =>
        {
            if (button == null || button.interactable)
            {
                call(baseEventData);
            }
        };
        // Passing false avoids wrapping the already gated delegate a second time, so the delegate
        // returned below is the exact one registered and can be handed to Remove.
        this.Add(eventType, unityAction, false);
        return unityAction;
    }
    public void Add(EventTriggerType eventType, UnityAction<BaseEventData> call, bool checkButtonInteractable = true)
    {
        if (call == null)
        {
            return;
        }

        // When wrapping, the registered listener is a new delegate rather than call itself, so
        // only that new delegate matches in RemoveListener.
        if (checkButtonInteractable == true)
        {
            var callTemp = call;

            var button = eventTrigger.GetComponent<Button>();
            // The wrapper runs callTemp when there is no Button or the Button is interactable, and
            // drops the event otherwise.
            call = (baseEventData) =>
            {
                if (button != null && button.interactable)
                {
                    callTemp(baseEventData);
                }
                else if (button == null)
                {
                    callTemp(baseEventData);
                }
            };
        }


        // Triggers may be null on a freshly added component; initialising it here is also what
        // lets GetEntry iterate without its own null check.
        eventTrigger.triggers = eventTrigger.triggers ?? new List<EventTrigger.Entry>();

        // Events of one type share one entry, so a second Add for PointerClick appends another
        // listener to the same callback instead of creating a new entry.
        EventTrigger.Entry entry = this.GetEntry(eventType);
        if (entry == null)
        {
            eventTrigger.triggers.Add(entry = new EventTrigger.Entry());
        }
        entry.eventID = eventType;
        entry.callback = entry.callback ?? new EventTrigger.TriggerEvent();
        entry.callback.AddListener(call);
    }

    /// <summary>
    /// 移除监听 
    /// </summary>
    /// <param name="call"></param>
    /// <param name="eventType"></param>
    public void Remove(UnityAction<BaseEventData> call, EventTriggerType eventType = EventTriggerType.PointerClick)
    {
        // Remove has no effect on a null call or when no entry or callback exists for the type, so
        // removing a listener that was never added does nothing.
        if (call == null)
        {
            return;
        }
        if (eventTrigger.triggers == null)
        {
            return;
        }

        EventTrigger.Entry entry = this.GetEntry(eventType);
        if (entry == null)
        {
            return;
        }
        if (entry.callback == null)
        {
            return;
        }
        entry.callback.RemoveListener(call);
    }


    /// <summary>
    /// 触发监听的方法
    /// </summary>
    /// <param name="eventType"></param>
    public void Invoke(EventTriggerType eventType = EventTriggerType.PointerClick)
    {
        if (eventTrigger.triggers == null)
        {
            return;
        }
        foreach (var entry in eventTrigger.triggers)
        {
            // Listeners are invoked with null event data, so any listener reading its
            // BaseEventData must tolerate null; the Button gate still applies.
            if (entry.eventID == eventType && entry.callback != null)
                entry.callback.Invoke(null);
        }
    }
    private EventTrigger.Entry GetEntry(EventTriggerType eventType)
    {
        EventTrigger.Entry findEntry = null;
        // Requires triggers to be non-null. If several entries share the event type, the last one
        // in the list is returned; Add creates an entry only when none exists.
        foreach (var entry in eventTrigger.triggers)
        {
            if (entry.eventID == eventType)
                findEntry = entry;
        }
        return findEntry;
    }
}
