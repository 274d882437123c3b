using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Puts the string table's text of StringID into the Text beside it. Start is public so that a
/// language switch (StringTable_AMFConfig) can run it again.
/// </summary>
public class StringApply : MonoBehaviour
{
    public int StringID;

    public void Start()
    {
        Text textLabel = GetComponent<Text>();
        if (textLabel != null)
            textLabel.text = StringTable_AMFConfig.instance.GetString(StringID);
    }
}
