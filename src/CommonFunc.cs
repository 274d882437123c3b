using System;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Small helpers shared across the game: the string carried by an enum value, child lookup and
/// clean-up, and money formatting. The hall entry check is in CommonFunc.HallCondition.cs.
/// </summary>
public static partial class CommonFunc
{
    /// <summary>
    /// The [StringValue] of an enum value, or null when the value carries none. Also callable as
    /// value.GetStringValue().
    /// </summary>
    public static string GetStringValue(this Enum value)
    {
        FieldInfo field = value.GetType().GetField(value.ToString());
        if (field == null)
            return null;
        StringValueAttribute attribute = field.GetCustomAttribute<StringValueAttribute>(false);
        return attribute == null ? null : attribute.StringValue;
    }

    /// <summary>
    /// The first object named name under root, at any depth (depth first), or null.
    /// </summary>
    public static GameObject getGObjChildByName(GameObject root, string name)
    {
        Transform rootTransform = root.transform;
        for (int i = 0; i < rootTransform.childCount; i++)
        {
            GameObject child = rootTransform.GetChild(i).gameObject;
            if (child.name == name)
                return child;
            GameObject found = getGObjChildByName(child, name);
            if (found != null)
                return found;
        }
        return null;
    }

    /// <summary>
    /// Destroys every child of parent (at the end of the frame, as Object.Destroy does).
    /// </summary>
    public static void DestoryAllChild(Transform parent)
    {
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            UnityEngine.Object.Destroy(parent.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Puts a comma between each group of three digits of the whole part: "-1234567.5" gives
    /// "-1,234,567.5".
    /// </summary>
    public static string AddMoneyComma(string money)
    {
        int start = money.StartsWith("-") || money.StartsWith("+") ? 1 : 0;
        int point = money.IndexOf('.');
        int end = point < 0 ? money.Length : point;

        StringBuilder result = new StringBuilder(money.Substring(0, start));
        for (int i = start; i < end; i++)
        {
            if (i > start && (end - i) % 3 == 0)
                result.Append(',');
            result.Append(money[i]);
        }
        result.Append(money.Substring(end));
        return result.ToString();
    }
}
