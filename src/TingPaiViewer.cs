/*
 * Each call to Show destroys the previous row of tile displays, builds a new row centred on
 * tingPaiPos and sizes the background to fit.
 */
using UnityEngine;
using System.Collections.Generic;

public class TingPaiViewer : MonoBehaviour
{
	public MGDH_Controller main;
	public RectTransform scaleBG;
	public RectTransform tingPaiPos;
	List<GameObject> tiles = new List<GameObject>();
	
	private int tileWidth=93;
	
	/// <summary>
	/// 设置听牌牌桌ui
	/// </summary>
	/// <param name="tileIDs"></param>
	public void Show(List<int> tileIDs)
	{
		foreach(GameObject go in tiles)
		{
			Destroy(go);
		}
		tiles.Clear();
		
		// Four tiles span 372 units, so the row starts at -186 and the tiles sit at 0, 93, 186 and
		// 279.
		float originX = tileIDs.Count*tileWidth/2f;
		Vector2 vec = tingPaiPos.anchoredPosition;
		vec.x = -originX;
		tingPaiPos.anchoredPosition = vec;
		for(int i =0;i<tileIDs.Count;++i)
		{
			GameObject go = main.CreateDisplayTile(tingPaiPos, tileIDs[i], i*tileWidth, 0f, i);
			TileData td = go.GetComponent<TileData>();
			td.Show(true);
			tiles.Add(go);
		}
		float baseX=tileIDs.Count*tileWidth+80;
		// The width is the tile span plus 80, with a minimum of 300: two tiles give 266, so the
		// width becomes 300.
		baseX = baseX <300f? 300f : baseX;
		scaleBG.sizeDelta = new Vector2(baseX, scaleBG.sizeDelta.y);
		gameObject.SetActive(true);
	}
	
	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
