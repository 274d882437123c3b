/*
 * Runs callbacks in order, each starting only when the previous one calls the continuation it was
 * given; one form passes a value along.
 */
using System;
using System.Collections.Generic;

public class Series
{
    public static void InvokeSeries(params Action<object, Action<object>>[] actions)
    {
        InvokeSeries(new List<Action<object, Action<object>>>(actions), actions.Length - 1, x =>
        {
        });
    }
    
    /// <summary>
    /// Builds wrappers from the last action back: for A0, A1, A2, A0 gets null, its continuation
    /// runs A1, and A2 gets a no-op. Needs at least one action.
    /// </summary>
    static void InvokeSeries(List<Action<object, Action<object>>> listAction, int index, Action<object> series)
    {
        if (index == 0)
        {
            listAction[index](null, series);
        }
        else
        {
            Action<object> seriesTemp = series;
            series = obj =>
                {
                    listAction[index](obj, seriesTemp);
                };
            InvokeSeries(listAction, index - 1, series);
        }
    }

    /// <summary>
    /// An action that never calls its continuation ends the chain there.
    /// </summary>
    static void invokeSeries(Action<Action>[] actions,int index)
    {
        actions[index](() =>
            {
                if (index == actions.Length - 1)
                    return;
                invokeSeries(actions, index + 1);
            });    
    }

    public static void InvokeSeries(params Action<Action>[] actions)
    {
        invokeSeries(actions, 0);
    }
}
