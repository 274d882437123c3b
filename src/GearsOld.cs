/*
 * Keeps a list of values and a current selection, Gear, that only the Index setter changes.
 */
using System;
using System.Collections.Generic;

public class GearsOld<T>
{
    public Action<T> OnChange;
    public List<T> List = new List<T>();
    public GearsOld(Action<T> onChange = null)
    {
        OnChange += onChange;
    }

    public T Gear { get; private set; }

    /// <summary>
    /// First position of Gear, or -1 when absent; setting it out of range throws.
    /// </summary>
    public int Index
    {
        get
        {
            if (!List.Contains(Gear))
            {
                return -1;
            }

            return List.IndexOf(Gear);
        }
        set
        {
            Gear = List[value];
            if (OnChange == null)
            { return; }
            OnChange(Gear);
        }
    }
}
