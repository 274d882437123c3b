/*
 * Builds an item guide list once, on the first enable. It first sizes the grid's layout height and
 * stretches three background strips by the row count. Then, for each row of LobbyContent, it
 * clones a description text, an icon and a name text into m_Grid. Each clone sits at its
 * template's position, moved down 159 units per row. Texts come from the string table by numeric
 * ID, and icons come from ItemBoxController by item ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class Guide_ItemPack : MonoBehaviour 
{
    /// <summary>
    /// Vertical step between rows; row 3 lands 477 below its template.
    /// </summary>
    private const float itemheighvalue = 159f;
	//需要物品
	public GameObject m_Grid;
	/// <summary>
	/// Background strips whose heights are multiplied by the row count.
	/// </summary>
	public GameObject m_PlaidImage;
	public GameObject m_PlaidName;
	public GameObject m_PlaidInfo;
	/// <summary>
	/// Templates for the icon, name and description; clones are made from them and the templates
	/// themselves are not moved.
	/// </summary>
	public UnityEngine.UI.Image m_ItemImage;
	public UnityEngine.UI.Text m_ItemName;
	public UnityEngine.UI.Text m_ItemInfo;
    /// <summary>
    /// Fixed extra height added to the grid's preferred height.
    /// </summary>
    private const int GridBaseHeigh = 100;
	/// <summary>
	/// Each row holds a name string ID, an item ID for ItemBoxController and a description string
	/// ID. Columns 0 and 2 must parse as integers, because int.Parse throws otherwise.
	/// </summary>
	private static string[,] LobbyContent = new string[,] 
    {
        { "60200113","GOOD_LUCK" , "8000220" },
        { "60200114","BROADCAST" , "8000221" },
        { "60200115","SILENT" , "8000222" },
        { "60200116","CRYSTAL" , "8000223" },
        { "60200123","GOLD_COIN" , "8000230" },
        { "6000033","ADVANCED_BET_KEY" , "6000034" },
        { "60200431","ELF_BONUS_GAME" , "60200432" },
        { "60200315","DOGGY_FREE_GAME" , "60200316" },
        { "60200317","DOGGY_DIG_GAME" , "60200318" },
        { "60200280","HOLMES_BONUS_GAME" , "60200282" },
        { "60200281","HOLMES_FREE_GAME" , "60200283" },
        { "60200265","HUNTER_BONUS_GAME" , "60200266" },
        { "60200195","WARSHIP_BONUS_GAME" , "60200194" },
        { "6000035","BOXING_BOMB_GAME" , "6000036" },
        { "6000037","BOXING_BONUS_GAME" , "6000038" },
        { "60200124","FARM_FREE_GAME" , "6020007" },
        { "60200122","BALL_BONUS_GAME" , "1906911" },
        { "60200117","MAGIC_BONUS_WAND" , "8000224" },
        { "60200118","YZWZ_BONUS_GAME" , "8000225" },
        { "60200119","LNSN_BONUS_GAME" , "8000226" },
        { "60200120","ZCJB_BONUS_GAME" , "8000227" },
        { "60200121","FRUIT_FREE_GAME" , "8000228" }
    };

    /// <summary>
    /// Set only after every row is built, so the size changes below are applied once.
    /// </summary>
    [HideInInspector]
    bool init = false;

    void OnEnable() {
        if (init == true) return;
        int count_lobbyCon = LobbyContent.GetLength(0); 

        RectTransform imagerect = m_PlaidImage.transform.GetComponent<RectTransform>();
        RectTransform namerect = m_PlaidName.transform.GetComponent<RectTransform>();
        RectTransform inforect = m_PlaidInfo.transform.GetComponent<RectTransform>();

        // Uses the strip's scaled height before the next line enlarges it; swapping the two lines
        // would count the rows twice. For example, a strip 53 high at scale 1 with 22 rows gives
        // 100 + 1166 = 1266.
        m_Grid.gameObject.GetComponent<LayoutElement>().preferredHeight = GridBaseHeigh + count_lobbyCon * imagerect.sizeDelta.y * imagerect.localScale.y;
        // Heights grow from one row to all rows, for example 53 to 1166 for 22 rows, while widths
        // stay the same.
        imagerect.sizeDelta = new Vector2(imagerect.sizeDelta.x, imagerect.sizeDelta.y * count_lobbyCon);
        namerect.sizeDelta = new Vector2(namerect.sizeDelta.x, namerect.sizeDelta.y * count_lobbyCon);
        inforect.sizeDelta = new Vector2(inforect.sizeDelta.x, inforect.sizeDelta.y * count_lobbyCon);

        // The call order in a row only sets sibling order under m_Grid, and so which clone draws
        // on top; positions do not depend on it.
        for (int i = 0; i < LobbyContent.GetLength(0); i++ ) {
            CreatText_Info(LobbyContent[i,2], i);
            CreatImage(LobbyContent[i,1], i);
            CreatText_Name(LobbyContent[i,0], i);
        }

        init = true;
    }

    void CreatText_Info(string stringID, int count) {
        GameObject g = Instantiate(m_ItemInfo.gameObject);
        // The template may be inactive, so each clone is turned on.
        g.SetActive(true);
        Text text = g.GetComponent<Text>();

    string infoValue = StringTable_AMFConfig.instance.GetString(int.Parse(stringID));
        text.text = infoValue;
        text.color = Color.black;
        // SetParent keeps the world transform, so the scale is then reset to 1 and the local
        // position is set afterwards.
        g.transform.SetParent(m_Grid.transform);
        g.transform.localScale = new Vector3(1, 1, 1);

        // Same x and z as the template, with y moved down one row step per index.
        Vector3 pos = new Vector3(m_ItemInfo.transform.localPosition.x, m_ItemInfo.transform.localPosition.y - itemheighvalue * count, m_ItemInfo.transform.localPosition.z);
        g.transform.localPosition = pos;
    }

    /// <summary>
    /// Follows the same steps as CreatText_Info, for the name column.
    /// </summary>
    void CreatText_Name(string stringID, int count) {
        GameObject g = Instantiate(m_ItemName.gameObject);
        g.SetActive(true);
        Text text = g.GetComponent<Text>();

        string nameValue = StringTable_AMFConfig.instance.GetString(int.Parse(stringID));
        text.text = nameValue;
        text.color = Color.black;
        g.transform.SetParent(m_Grid.transform);
        g.transform.localScale = new Vector3(1, 1, 1);

        Vector3 pos = new Vector3(m_ItemName.transform.localPosition.x, m_ItemName.transform.localPosition.y - itemheighvalue * count, m_ItemName.transform.localPosition.z);
        g.transform.localPosition = pos;
    }

    /// <summary>
    /// Places the icon the same way as the texts, then sets its sprite from the item's icon ID.
    /// </summary>
    void CreatImage(string itemid, int count) {
        GameObject g = Instantiate(m_ItemImage.gameObject);
        g.SetActive(true);

        g.transform.SetParent(m_Grid.transform);
        g.transform.localScale = new Vector3(1, 1, 1);

        Vector3 pos = new Vector3(m_ItemImage.transform.localPosition.x, m_ItemImage.transform.localPosition.y - itemheighvalue * count, m_ItemImage.transform.localPosition.z);
        g.transform.localPosition = pos;

        Image image = g.GetComponent<Image>();

    // The item is looked up by the string in column 1.
    ItemData itemdata = ItemBoxController.Instance.GetItem(itemid);
    image.sprite = ItemBoxController.Instance.getItemIcon(itemdata.iconId);

    }


    /// <summary>
    /// 設定Size
    /// </summary>
    void setSize(int count) {
        this.gameObject.GetComponent<RectTransform>().sizeDelta 
        = new Vector2(1105, (2340 + 265 * count));
        m_Grid.GetComponent<RectTransform>().sizeDelta
        = new Vector2(1059, (370 + 265 * count));
        m_PlaidImage.GetComponent<RectTransform>().sizeDelta
        = new Vector2(170, (54 + 53 * count));
    }



}
