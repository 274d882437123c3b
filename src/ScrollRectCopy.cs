using UnityEngine.UI;

/// <summary>
/// The scroll list of the chat rooms: the engine's ScrollRect under the game's own name, which the
/// chat rooms and their rows look it up by.
/// </summary>
public class ScrollRectCopy : ScrollRect
{
}
