using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The list of auto-play round counts under AutoPlayUI's round button: each child button is one
/// choice, and picking one closes the list and hands the choice's label to onChange (AutoPlayUI
/// reads the "unlimited" label as int.MaxValue and any other label as a number).
/// </summary>
public class AutoPlayPopUI : MonoBehaviour
{
    public Action<string> onChange;

    void Awake()
    {
        foreach (Button button in GetComponentsInChildren<Button>(true))
        {
            Button choice = button;
            choice.onClick.AddListener(delegate ()
            {
                Choose(choice);
            });
        }
    }

    public void OpenAutoPlayPopUI()
    {
        gameObject.SetActive(true);
    }

    private void Choose(Button choice)
    {
        string label = choice.GetComponentInChildren<Text>().text;
        gameObject.SetActive(false);
        if (onChange != null)
            onChange(label);
    }
}
