/*
 * Groups delegate signatures for loading callbacks: finished and progress callbacks that take a
 * name and extra arguments, result callbacks for a string, an object or an ArrayList, and a
 * callback that takes no arguments.
 */
using UnityEngine;
using System.Collections;

public class LoadingDelegate
{
    public delegate void LoadingFinishedDelegate(UnityEngine.Object obj, string name, params object[] args);
    public delegate void LoadingProgressDelegate(float progress, string name, params object[] args);
    public delegate void LoadingStringFinishedDelegate(string fileName, string result);
    public delegate void LoadingObjectFinishedDelegate(string fileName, object resultObject);
    public delegate void LoadingArrayListFinishedDelegate(string fileName, ArrayList resultList);
    public delegate void VoidDelegate();
}
