/*
 * Fills a fixed comparison table for the guide panel each time it is enabled. On every enable it
 * first writes the required experience for each level into the children of m_ParentObj_LvNeedExp,
 * so those values are always refreshed. Then it shows m_Image. Only on the first enable does it
 * clone text_base once for each non-empty cell of content and lay the clones out as a grid under
 * m_Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class Guide_Interests : MonoBehaviour {
	/// <summary>
	/// Parent of every generated cell; it is switched on at each enable.
	/// </summary>
	public GameObject m_Image;
	/// <summary>
	/// Child i, in order, shows the experience for level i+1; children without a Text are skipped.
	/// </summary>
	public GameObject m_ParentObj_LvNeedExp;
	/// <summary>
	/// Template cloned for each cell; its local z is reused for every cell.
	/// </summary>
	public UnityEngine.UI.Text text_base;

	[HideInInspector]
	bool init = false;

	/// <summary>
	/// Rows by columns, 14 by 11; a cell starting with '@' is a string table ID, any other cell is
	/// shown as written, and the one empty cell gets no clone.
	/// </summary>
	private static string[,] content = new string[,] 
    {
        { string.Empty, "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" },
        { "@6010608" ,"0","1","10","30","50","100","200","300","400","500"},
        { "@50001" ,"X","1","1","1","2","2","2","3","3","3"},
        { "@6010318" ,"X","30","60","90","120","180","240","300","360","480"},
        { "@6010319" ,"X","1","1","1","2","3","4","5","6","7"},
        { "@6010320" ,"X","5","5","5","10","15","20","25","30","35"},
        { "@6010321" ,"X","0","0","0","1","1","1","2","2","2"},
        { "@6010321" ,"X","0","0","0","50","100","100","100","100","100"},
        { "@6010322" ,"X","O","O","O","O","O","O","O","O","O"},
        { "@6010323" ,"X","O","O","O","O","O","O","O","O","O"},
        { "@6010324" ,"X","X","X","X","O","O","O","O","O","O"},
        { "@6010325" ,"X","X","X","X","2%","2%","2%","2%","2%","2%"},
        { "@6010326" ,"20,000","X","X","X","X","X","X","X","X","X"}, 
        { "@6010327","X","O","O","O","O","O","O","O","O","O"}
    };

    void OnEnable() {
        if (m_ParentObj_LvNeedExp != null) {
            for( int i = 0; i < m_ParentObj_LvNeedExp.transform.childCount; i++) {
                
                // Child index 0 maps to level 1.
                VIPLevelUpInfo info = LevelInfo_AMFConfig.instance.GetVIPInfo(i + 1);

                Text text = m_ParentObj_LvNeedExp.transform.GetChild(i).GetComponent<Text>();
                if (text == null) continue;
                if (info != null) {
                    // N0 adds group separators and drops decimals, so 12345 shows as 12,345 under
                    // an English culture.
                    text.text = (info.getNeedExp()).ToString("N0");
                }
                else {
                    text.text = "?";
                }
            }
        }

        m_Image.SetActive(true);
        if (init == true) return;
        init = true;

        int width;
        for (int i = 0; i < content.GetLength(0); i++) {        // row
            for (int j = 0; j < content.GetLength(1); j++) {    // col
                if (content[i, j] == string.Empty) continue;
                // Data columns get an extra 50 offset to clear the wider label column.
                if (j < 1) {
                    width = 0;
                }
                else {
                    width = 50;
                }
                

                GameObject g = Instantiate(text_base.gameObject);
                Text text = g.GetComponent<Text>();

                if (content[i, j].Length > 0 && content[i, j][0] == '@') {
                    int stringID = 0;
                    // Every '@' is removed before parsing; text that is not an integer leaves the
                    // cell blank.
                    if (int.TryParse(content[i, j].Replace("@", string.Empty), out stringID)) {
                        text.text = StringTable_AMFConfig.instance.GetString(stringID);
                    }
                    else {
                        text.text = string.Empty;
                    }
                }
                else {
                    text.text = content[i, j];
                }
                // The first two rows are white and the rest are black.
                text.color = i <= 1 ? Color.white : Color.black;

                g.transform.SetParent(m_Image.transform);
                g.transform.localScale = new Vector3(1, 1, 1);
                if (j == 0) {
                    text.rectTransform.sizeDelta = new Vector2(160, 53);
                }
                else {
                    text.rectTransform.sizeDelta = new Vector2(75, 53);   
                }
                // x steps by cell width plus a 9.5 gap. With a 75-wide cell, column 1 sits at -426
                // + 84.5 + 50 = -291.5 and column 2 at -207, while column 0 stays at -426. y drops
                // 53 per row, so row 2 sits at 212.
                Vector3 pos = new Vector3(-426f + j * (9.5f + text.rectTransform.rect.width) + width, 318 - text.rectTransform.rect.height * i, text_base.transform.localPosition.z);
                g.transform.localPosition = pos;
            }
        }
    }
}
