using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The screen and the input as plain text. show lists the active objects under the UI root that a
/// person reads or uses (each Text, InputField and Toggle with its value, each Button or other object that takes a click,
/// each image that shows a sprite, such as a reel's symbol, with the sprite's name, and a tinted one with its colour), by their
/// path from the root; click, drag, type and key act on them as the engine's input module and a keyboard
/// would. A path is the full one that show prints, or its end when only one object has that end;
/// PATH[n] is the n-th object (from 0; PATH[-1] the last) that the path names, where several have the same path.
/// </summary>
public static class TextScreen
{
    static GameObject s_Hovered;

    public static void Show()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine(string.Format("--- screen at {0:0.0} s ---", Time.realtimeSinceStartup));
        foreach (Transform t in Active(StartScene.UIRoot))
        {
            GameObject go = t.gameObject;
            List<string> parts = new List<string>();
            InputField input = Get<InputField>(go);
            Toggle toggle = Get<Toggle>(go);
            Button button = Get<Button>(go);
            Text text = Get<Text>(go);
            if (input != null) parts.Add("input \"" + Flat(input.text) + "\"");
            if (toggle != null) parts.Add("toggle " + (toggle.isOn ? "on" : "off"));
            if (button != null || input == null && toggle == null && go.GetComponents<IPointerClickHandler>().Any(h => !(h is Behaviour b) || b.enabled)) parts.Add("button");
            Selectable selectable = (Selectable)input ?? (Selectable)toggle ?? button;
            if (selectable != null && !selectable.IsInteractable()) parts.Add("(not interactable)");
            InputField owner = t.parent == null ? null : Get<InputField>(t.parent.gameObject);
            if (text != null && text.enabled && input == null && (owner == null || owner.textComponent != text)) parts.Add("\"" + Flat(text.text) + "\"");
            // An image that shows a sprite (a reel's symbol): the sprite's name; a placeholder's blank
            // sprite, named after the field that it fills, is no picture.
            Image image = Get<Image>(go);
            if (image != null && image.enabled && image.sprite != null && !string.IsNullOrEmpty(image.sprite.name) && image.sprite.name != "m_Sprite") parts.Add("sprite \"" + image.sprite.name + "\"");
            // An image that the code tints (a seat's lights): its colour, where it is neither white nor clear.
            if (image != null && image.enabled && image.color != Color.white && image.color.a > 0) parts.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, "color {0:0.##},{1:0.##},{2:0.##},{3:0.##}", image.color.r, image.color.g, image.color.b, image.color.a));
            // The layers and the screens on them are always listed, so that a screen without text shows too.
            if (parts.Count > 0 || t.parent == StartScene.UIRoot || t.parent.parent == StartScene.UIRoot)
                sb.AppendLine((PathOf(t) + "  " + string.Join(" ", parts)).TrimEnd());
        }
        Console.Write(sb.ToString());
    }

    /// <summary>A left click: pointer enter, down, up and click, as the input module sends them.</summary>
    public static IEnumerator Click(string path)
    {
        GameObject go = Find(path);
        PointerEventData data = new PointerEventData(EventSystem.current);
        Hover(go, data);
        EventSystem es = EventSystem.current;
        if (ExecuteEvents.GetEventHandler<ISelectHandler>(go) != es.currentSelectedGameObject) es.SetSelectedGameObject(null, data);
        GameObject pressed = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler)
            ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
        yield return null;
        if (pressed == null) yield break;
        ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerUpHandler);
        if (pressed == ExecuteEvents.GetEventHandler<IPointerClickHandler>(go))
            ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerClickHandler);
    }

    /// <summary>
    /// A press on the object, a move by DX, DY screen units over five frames and a release, as the input
    /// module sends them: pointer down, begin drag, a drag a frame with that frame's move, pointer up, end drag.
    /// </summary>
    public static IEnumerator Drag(string args)
    {
        string[] words = args.Split(' ');
        GameObject go = Find(string.Join(" ", words.Take(words.Length - 2)));
        Vector2 move = new Vector2(float.Parse(words[words.Length - 2], System.Globalization.CultureInfo.InvariantCulture), float.Parse(words[words.Length - 1], System.Globalization.CultureInfo.InvariantCulture));
        PointerEventData data = new PointerEventData(EventSystem.current) { position = go.transform.position };
        Hover(go, data);
        GameObject pressed = ExecuteEvents.ExecuteHierarchy(go, data, ExecuteEvents.pointerDownHandler);
        GameObject dragged = ExecuteEvents.GetEventHandler<IDragHandler>(go);
        ExecuteEvents.Execute(dragged, data, ExecuteEvents.beginDragHandler);
        for (int i = 0; i < 5; i++)
        {
            yield return null;
            data.delta = move / 5f;
            data.position += data.delta;
            ExecuteEvents.Execute(dragged, data, ExecuteEvents.dragHandler);
        }
        yield return null;
        data.delta = Vector2.zero;
        ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerUpHandler);
        ExecuteEvents.Execute(dragged, data, ExecuteEvents.endDragHandler);
    }

    /// <summary>
    /// Clicks the field, types the text over what it held (a focused field has its text selected),
    /// one character at a time, and ends the edit by leaving the field.
    /// </summary>
    public static IEnumerator Type(string args)
    {
        string path = args, text = "";
        if (args.StartsWith("\""))
        {
            int end = args.IndexOf('"', 1);
            path = args.Substring(1, end - 1);
            text = args.Substring(end + 1).TrimStart();
        }
        else if (args.IndexOf(' ') > 0)
        {
            path = args.Substring(0, args.IndexOf(' '));
            text = args.Substring(path.Length + 1);
        }
        InputField field = Get<InputField>(Find(path));
        if (field == null) throw new ArgumentException(path + " is no InputField");
        IEnumerator click = Click(path);
        while (click.MoveNext()) yield return null;
        yield return null;
        if (!field.isFocused) throw new ArgumentException(path + " does not take input");
        if (text.Length == 0) field.text = "";
        for (int i = 1; i <= text.Length; i++) field.text = text.Substring(0, i);
        yield return null;
        if (EventSystem.current.currentSelectedGameObject == field.gameObject) EventSystem.current.SetSelectedGameObject(null);
    }

    /// <summary>The key is down for one frame, then released.</summary>
    public static IEnumerator Key(string name)
    {
        KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
        Input.PressKey(key);
        yield return null;
        Input.ReleaseKey(key);
    }

    /// <summary>Pointer exit from the objects it leaves and enter to those it comes over.</summary>
    static void Hover(GameObject go, PointerEventData data)
    {
        if (go == s_Hovered) return;
        List<Transform> newChain = Chain(go);
        foreach (Transform t in Chain(s_Hovered).Where(t => !newChain.Contains(t)))
            ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerExitHandler);
        List<Transform> oldChain = Chain(s_Hovered);
        foreach (Transform t in newChain.Where(t => !oldChain.Contains(t)))
            ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerEnterHandler);
        s_Hovered = go;
    }

    /// <summary>The component if the object has it (GetComponent would add it to a placeholder).</summary>
    static T Get<T>(GameObject go) where T : Component
    {
        return go.GetComponents<T>().FirstOrDefault();
    }

    static List<Transform> Chain(GameObject go)
    {
        List<Transform> chain = new List<Transform>();
        for (Transform t = go == null ? null : go.transform; t != null; t = t.parent) chain.Add(t);
        return chain;
    }

    static GameObject Find(string path)
    {
        path = path.Trim('"');
        // PATH[n]: the n-th (from 0, in the order show lists them; from -1, the last) of the objects that PATH names.
        int nth = int.MinValue;
        if (path.EndsWith("]") && path.LastIndexOf('[') > 0)
        {
            nth = int.Parse(path.Substring(path.LastIndexOf('[') + 1).TrimEnd(']'));
            path = path.Substring(0, path.LastIndexOf('['));
        }
        List<Transform> all = Active(StartScene.UIRoot).ToList();
        Transform found = nth == int.MinValue ? all.FirstOrDefault(t => PathOf(t) == path) : null;
        if (found == null)
        {
            // A '*' stands for any part of a name (a player's name with its code: Player02#*).
            System.Text.RegularExpressions.Regex end = new System.Text.RegularExpressions.Regex(
                "/" + System.Text.RegularExpressions.Regex.Escape(path).Replace("\\*", "[^/]*") + "$");
            List<Transform> ends = all.Where(t => end.IsMatch("/" + PathOf(t))).ToList();
            if (nth < 0 && nth != int.MinValue) nth += ends.Count;
            if (nth != int.MinValue) ends = nth >= 0 && nth < ends.Count ? new List<Transform> { ends[nth] } : new List<Transform>();
            if (ends.Count > 1) throw new ArgumentException(path + " names " + ends.Count + " objects (PATH[n] picks one): " + string.Join(", ", ends.Select(PathOf)));
            found = ends.FirstOrDefault();
        }
        if (found == null) throw new ArgumentException("no active object at " + path);
        return found.gameObject;
    }

    static IEnumerable<Transform> Active(Transform root)
    {
        foreach (Transform child in root)
        {
            if (!child.gameObject.activeInHierarchy) continue;
            yield return child;
            foreach (Transform t in Active(child)) yield return t;
        }
    }

    static string PathOf(Transform t)
    {
        string path = t.name;
        for (Transform p = t.parent; p != null && p != StartScene.UIRoot; p = p.parent) path = p.name + "/" + path;
        return path;
    }

    static string Flat(string s)
    {
        return (s ?? "").Replace("\r", "").Replace("\n", "\\n");
    }
}
