using UnityEngine;

/// <summary>
/// Draws lines over its own rect: each line is a child object with a UIMeshLine.
/// </summary>
public class LinesController : MonoBehaviour
{
    public UIMeshLine AddLine(Line line)
    {
        GameObject go = new GameObject("Line", typeof(RectTransform));
        go.transform.SetParent(transform, false);
        UIMeshLine meshLine = go.AddComponent<UIMeshLine>();
        meshLine.line = line;
        return meshLine;
    }
}
