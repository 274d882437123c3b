using System;
using UnityEngine.Events;

/// <summary>
/// An event field that is wired in the editor (or by code) and raised with Invoke.
/// </summary>
[Serializable]
public class EventField : UnityEvent
{
}
