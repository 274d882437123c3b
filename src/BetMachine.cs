/*
 * Displays the chosen integer from the array as text whenever the index changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BetMachine : Gears<int>
{
    public Text Text;

    public override void OnChange(int t)
    {
        Text.text = t.ToString();
    }
}
