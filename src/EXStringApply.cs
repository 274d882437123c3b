/*
 * Fills the Text on the same GameObject from the exception string table by StringID. The string
 * either goes through HyphenationJpn or has literal \n sequences turned into newlines, and it is
 * optionally formatted with arguments given through StringFormat. Start does the whole lookup, so
 * OnEnable and StringFormat just rerun it.
 */
using UnityEngine;
using UnityEngine.UI;

public class EXStringApply : MonoBehaviour {
    public int StringID;
    public bool FixText;
    public bool stringFormat;

    Text textLabel;
    private object[] args;

	public void Start () 
	{
        textLabel = GetComponent<Text>();
        // If the table instance or the Text component is missing, nothing happens and the label
        // keeps its current text.
        if (StringTable_ExceptionString.instance != null && textLabel != null)
        {
            string exStr = StringTable_ExceptionString.instance.GetExString(StringID);
            if (exStr != null)
            {
                if (FixText)
                {
                    HyphenationJpn hJpn = new HyphenationJpn();
                    textLabel.text = hJpn.GetText(textLabel, exStr);
                }
                else
                    textLabel.text = exStr.Replace("\\n","\n");

                // Formatting runs only after StringFormat has stored arguments; until then a
                // placeholder like {0} stays as literal text.
                if (stringFormat && args != null)
                    textLabel.text = string.Format(textLabel.text, args);
            }
            else
            {
                Debug.Log("例外字串表找不到編號 : " + StringID + "資料");
            }
        }
	}

    void OnEnable()
    {
        // Refills only when Start has already found the Text and its text is null or empty; a
        // label that already shows text is left alone.
        if (textLabel != null && string.IsNullOrEmpty(textLabel.text))
            Start();
    }

    public void StringFormat(params object[] args)
    {
        // The arguments are kept, so later reruns of Start from OnEnable also format with them.
        this.args = args;
        Start();
    }
}
