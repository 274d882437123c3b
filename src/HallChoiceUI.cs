using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hall-selection panel on the last UI layer; it can be cleared and hidden.
/// </summary>
public class HallChoiceUI : UIBase, MainStageUI.MainStageInterface
{
	private Dictionary<string, object> Dir_TableObjectList = new Dictionary<string, object>();
	private Transform GridPlane;
	private string lastClass;

	public HallChoiceUI() : base(Layer.Last)
	{


	}
	
	public void Clear()
	{
		lastClass = null;
		// Children of GridPlane are destroyed only while the dictionary has entries, so GridPlane
		// must be assigned by then.
		if (Dir_TableObjectList.Count != 0)
		{
			for(int i = 0; i < GridPlane.childCount; i++)
			{
				// Destroy is deferred to end of frame, so childCount stays stable during this
				// loop.
				Object.Destroy(GridPlane.GetChild(i).gameObject);
			}
			
			Dir_TableObjectList.Clear();
		}	
	}

	public Dictionary<string, object> GetTableList
	{
		get{ return Dir_TableObjectList;}
	}

	/// <summary>
	/// One tile T for each table name under GridPlane, made from the prefab named as T; tiles of
	/// another kind are cleared first and tiles already there are kept. The tiles by table name.
	/// </summary>
	public Dictionary<string, object> Init<T>(List<string> tableNames) where T : Component
	{
		GridPlane = GridPlane ?? UIGameObject.transform.Find("GridPlane");
		if (lastClass != typeof(T).Name)
		{
			Clear();
			lastClass = typeof(T).Name;
		}
		foreach (string tableName in tableNames)
		{
			if (Dir_TableObjectList.ContainsKey(tableName))
			{
				continue;
			}
			GameObject tile = (GameObject)Object.Instantiate(ResourceCenter.instance.getResource(typeof(T).Name));
			tile.name = tableName;
			tile.transform.SetParent(GridPlane, false);
			Dir_TableObjectList.Add(tableName, tile.GetComponent<T>());
		}
		return Dir_TableObjectList;
	}

	public override bool HandleEvent(GameEventArgs evt)
	{

		// Reports every event as handled.
		return true;
	}
	
	//上一頁
	public void LastPage()
	{
		BackMainStage();
	}
	/// 回上一頁
	public void BackMainStage()
	{
		UIGameObject.SetActive(false);
	}

    public bool isPlaying()
    {
        return false;
    }


}
