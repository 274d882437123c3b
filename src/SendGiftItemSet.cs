/*
 * Fills one gift item cell from an item id. It looks the item up and writes its name and count
 * through properties that also update the Name and Count labels. It sets the icon only when one is
 * found and shows the background that matches the item type. An unknown id only logs an error.
 */
using UnityEngine;
using UnityEngine.UI;

public class SendGiftItemSet : MonoBehaviour {
	
	string m_sItemName;
	int m_iItemCount;
	
	public void SGItemSet( string sItemID , int iItemCount ) 
	{
		// 檔案讀取
		ItemData item = ItemBoxController.Instance.GetItem( sItemID ) ;

		if ( item != null )
		{
			ItemName = item.name;
			ItemCount = iItemCount;

			Sprite iconSprite = ItemBoxController.Instance.getItemIcon( item.iconId ) ;
			
			if( iconSprite != null )
				transform.Find( "Icon" ).GetComponent<Image>().sprite = iconSprite ;

			SetItemType( (ItemType)item.type );
		}
		else 
		{
			Debuger.LogError( "There are no ItemBasic info!!" );
		}
	}
	
	public string ItemName
	{
		get { return m_sItemName; }
		set { m_sItemName = value; transform.Find( "Name" ).GetComponent<Text>().text = m_sItemName; }
	}
	
	public int ItemCount
	{
		get { return m_iItemCount; }
		set { m_iItemCount = value; transform.Find( "Count" ).GetComponent<Text>().text = m_iItemCount.ToString(); }
	}
	
	/// <summary>
	/// Sets the type of the item from this ItemBasic .
	/// </summary>
	void SetItemType( ItemType type ) 
	{
		// All three backgrounds are hidden first, so exactly one shows for BONUS, PLAYER or GAME
		// and none for any other type.
		GameObject bonusBG = transform.Find( "BG/Bonus" ).gameObject;
		GameObject playerBG = transform.Find( "BG/Player" ).gameObject;
		GameObject gameBG = transform.Find( "BG/Game" ).gameObject;

		bonusBG.SetActive( false );
		playerBG.SetActive( false );
		gameBG.SetActive( false );
		
		switch( type ) 
		{
		case ItemType.BONUS:
			bonusBG.SetActive( true );
			break;
		case ItemType.PLAYER:
			playerBG.SetActive( true );
			break;
		case ItemType.GAME:
			gameBG.SetActive( true );
			break;
		}				
	}
}
