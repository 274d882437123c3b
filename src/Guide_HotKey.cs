/*
 * Builds hotkey reference texts for the lobby and six game screens the first time the component is
 * enabled. Each static table is a grid of rows by four columns. Cells starting with @ are
 * string-table ids, other cells are shown as written, and empty cells are skipped. CreatText
 * clones the template text into the matching image object and places it by row and column.
 */
using UnityEngine.UI;
using UnityEngine;

public class Guide_HotKey : MonoBehaviour
{
	public GameObject m_LobbyImage;
	public GameObject m_MDGHBetImage;
	public GameObject m_MDGHImage;
	public GameObject m_SlotImage;
	public GameObject m_XaingImage;
	public GameObject m_BacrImage;
	public GameObject m_HunterImage;

	public Text text_base;
	private bool init = false;

	static string[,] LobbyContent =
	{{"@6001018","@6001019","@6001018","@6001019"},
		{"@6001020","C","@21100","L",},
		{"@6001021","Tab","@6001022","ESC"},
		{"@6001023","F11",string.Empty,string.Empty},};

	static string[,] MDGHBetContent =
	{{"@6001018","@6001019","@6001018","@6001019"},
		{"@41305","I","@41304","H",},
		{"@6001024","A","@41300","B"},
		{"@41301","Enter",string.Empty,string.Empty},};
	static string[,] MDGHContent =
	{{"@6001018","@6001019","@6001018","@6001019"},
		{"@6001025","Enter","Donden","Space Bar",},
		{"@6001026","1","@6001027","2"},
		{"@6001028","3","@6001029","4"},
		{"@6001030","5","@6001031","A"},};

	static string[,] SlotContent =
	{{"@6001018","@6001019","@6001018","@6001019"},
		{"@41305","I","@41304","H",},
		{"@42002","A","@21305","B"},
		{"@1906031","M","@6001032","Space Bar"},};

	static string[,] XaingContent =
	{{"@6001018","@6001019","@6001018","@6001019"},
		{"@6001033","1","@6001034","2",},
		{"@6001035","3","@6001036","4"},
		{"@6001037","5",string.Empty,string.Empty},};

	static string[,] BacrContent =
	{{"@6001018","@6001019","@6001018","@6001019"},
		{"@41305","I","@6001038","S"},
		{"@6001039","A","@6001040","D"},
		{"@6001041","1","@6001042","2"},
		{"@6001043","3","@6001044","4"},
		{"@6001045","5","@6001046","R"},
		{"@6001047","Q","@21305","Space Bar"},};

	static string[,] HunterContent =
	{{"@6001018","@6001019","@6001018","@6001019"},
		{"@60200254","1","@60200255","2",},
		{"@60200256","3","@60200257","4"},
		{"@60200258","5",string.Empty,string.Empty},};

	void OnEnable ()
	{

		m_LobbyImage.SetActive (true);
		// Because of the init flag, the texts are built only once; later enables only reactivate
		// the lobby image.
		if (!init) {
			init = true;
			for (int i = 0; i < LobbyContent.GetLength (0); i++) {
				for (int ii = 0; ii < LobbyContent.GetLength (1); ii++) {
					if (LobbyContent [i, ii] == string.Empty) {
						continue;
					}
					CreatText (LobbyContent, i, ii, m_LobbyImage);
				}
			}
			for (int i = 0; i < MDGHBetContent.GetLength (0); i++) {
				for (int ii = 0; ii < MDGHBetContent.GetLength (1); ii++) {
					if (MDGHBetContent [i, ii] == string.Empty) {
						continue;
					}
					CreatText (MDGHBetContent, i, ii, m_MDGHBetImage);
				}
			}
			for (int i = 0; i < MDGHContent.GetLength (0); i++) {
				for (int ii = 0; ii < MDGHContent.GetLength (1); ii++) {
					if (MDGHContent [i, ii] == string.Empty) {
						continue;
					}
					CreatText (MDGHContent, i, ii, m_MDGHImage);
				}
			}
			for (int i = 0; i < SlotContent.GetLength (0); i++) {
				for (int ii = 0; ii < SlotContent.GetLength (1); ii++) {
					if (SlotContent [i, ii] == string.Empty) {
						continue;
					}
					CreatText (SlotContent, i, ii, m_SlotImage);
				}
			}
			for (int i = 0; i < XaingContent.GetLength (0); i++) {
				for (int ii = 0; ii < XaingContent.GetLength (1); ii++) {
					if (XaingContent [i, ii] == string.Empty) {
						continue;
					}
					CreatText (XaingContent, i, ii, m_XaingImage);
				}
			}
			for (int i = 0; i < BacrContent.GetLength (0); i++) {
				for (int ii = 0; ii < BacrContent.GetLength (1); ii++) {
					if (BacrContent [i, ii] == string.Empty) {
						continue;
					}
					CreatText (BacrContent, i, ii, m_BacrImage);
				}
			}
			for (int i = 0; i < HunterContent.GetLength (0); i++) {
				for (int ii = 0; ii < HunterContent.GetLength (1); ii++) {
					if (HunterContent [i, ii] == string.Empty) {
						continue;
					}
					CreatText (HunterContent, i, ii, m_HunterImage);
				}
			}
		}
	}

	void CreatText (string[,] Contents, int i, int ii, GameObject Parent)
	{
		// Each cell is a fresh copy of text_base, so the template's font and style carry over to
		// every cell.
		GameObject text = GameObject.Instantiate<GameObject> (text_base.gameObject);
		Text text_text = text.GetComponent<Text> ();
		if (Contents [i, ii].Length > 0 && Contents[i,ii][0]=='@') {
			int id = 0;
			// An id that does not parse after the @ is removed gives an empty text rather than the
			// raw cell string.
			if (int.TryParse (Contents [i, ii].Replace ("@", string.Empty), out id)) {
				text_text.text = StringTable_AMFConfig.instance.GetString (id);
			} else {
				text_text.text = string.Empty;
			}
		} else {
			text_text.text = Contents [i, ii];
		}
		// Row 0 is drawn in white and every other row in black, which sets the first row apart.
		text_text.color = i < 1 ? Color.white : Color.black;
		text.transform.SetParent (Parent.transform);
		text.transform.localScale = new Vector3 (1f, 1f, 1f);
		text_text.rectTransform.sizeDelta = new Vector2 (250, 50);
		// Using the 250 by 50 size set above, cells start at (-381, 106) with 6 units between
		// columns and 2 between rows. For example, row 2, column 1 lands at x = -381 + 256 = -125
		// and y = 106 - 104 = 2.
		Vector3 temp = new Vector3 (-381 + ii * (text_text.rectTransform.rect.width + 6), 106 - (text_text.rectTransform.rect.height + 2) * i, text_base.transform.localPosition.z);
		text.transform.localPosition = temp;
	}
}
