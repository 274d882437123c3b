/*
 * Creates grid item objects lazily for keyed data, so a long scroll list does not instantiate
 * every item at once. StartUpdate, or scrolling far enough, sets a flag. The next Update then
 * instantiates up to 20 items for keys that have no object yet and passes each its data through
 * SetInfo. Nothing is created until SetGridPrefab has supplied a prefab, and data and created
 * objects are kept in two dictionaries under the same keys.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollPanelManager : MonoBehaviour
{
    public int m_GridCountPerPage;                                             //一片畫面要show多少個GRID
    public float m_HeightPerGrid;                                              //每一個GRID多高
    private Dictionary<string, object> m_GridDataList =                        //所有GRID的DATA
        new Dictionary<string, object>();
    private Dictionary<string, GameObject> m_GridList =                        //己經建立的GAMEOBJECT
        new Dictionary<string, GameObject>();
    private GameObject m_GridPrefab = null;
    private bool m_UpdateGridList = false;

    private void Update()
    {
        if (m_GridDataList.Count > 0 && m_GridPrefab != null)
        {
            if (m_UpdateGridList == true)
            {
                // count starts at 1 and the check is count > 20, so at most 20 objects are made
                // per pass; keys that already have objects do not count.
                int count = 1;
                foreach (KeyValuePair<string, object> data in m_GridDataList)
                {
                    if (count > 20)
                    {
                        break;
                    }
                    if (!m_GridList.ContainsKey(data.Key))
                    {
                        CreateGridPrefab(data.Value, data.Key);
                        count++;
                    }
                }
                m_UpdateGridList = false;
            }

            // Requests another batch once the panel has scrolled past three quarters of the
            // created rows' height while data without objects remains. For example, 20 rows of
            // height 100 trigger above 1500.
            if (GetComponent<RectTransform>().localPosition.y > m_GridList.Count * m_HeightPerGrid * 0.75f
                && m_GridList.Count < m_GridDataList.Count)
            {
                m_UpdateGridList = true;
            }
        }
    }
    private void CreateGridPrefab(object gridData, string key)
    {
        // The prefab must carry a ScrollGridFrameBase-derived component, or the SetInfo call
        // fails.
        GameObject agridPrefab = Instantiate(m_GridPrefab);
        agridPrefab.transform.SetParent(transform, false);
        agridPrefab.transform.localScale = Vector3.one;
        m_GridList.Add(key, agridPrefab);
        agridPrefab.GetComponent<ScrollGridFrameBase>().SetInfo(gridData);
    }

    public void StartUpdate()
    {
        m_UpdateGridList = true;
    }
    /// <summary>
    /// Set GridSideObject 在系統初始設定
    /// </summary>
    /// <param name="obj"></param>
    public void SetGridPrefab(GameObject obj)
    {
        m_GridPrefab = obj;
    }
    /// <summary>
    /// Add GridData To  List 加入資料
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="key"></param>
    public void AddGridToList(object obj, string key)
    {
        // Replacing data for a key leaves an already created object showing its old info, since
        // SetInfo runs only at creation.
        if (m_GridDataList.ContainsKey(key))
        {
            m_GridDataList[key] = obj;
        }
        else
        {
            m_GridDataList.Add(key, obj);
        }
    }
    /// <summary>
    /// 刪除物件
    /// </summary>
    public void DeleteGridFromList(string key)
    {
        // Destroys the key's object if one exists and forgets its data; an unknown key changes
        // nothing.
        if (m_GridList.ContainsKey(key))
        {
            Destroy(m_GridList[key]);
            m_GridList.Remove(key);
        }
        m_GridList.Remove(key);
        m_GridDataList.Remove(key);
    }
    /// <summary>
    /// 清除物件
    /// </summary>
    public void ClearGridList()
    {
        // Destroys every created object and drops all data, but the prefab set by SetGridPrefab is
        // kept.
        foreach (KeyValuePair<string, GameObject> data in m_GridList)
        {
            Destroy(data.Value);
        }
        m_GridList.Clear();
        m_GridDataList.Clear();
    }

    public Dictionary<string, GameObject> GetAllGridGameObject()
    {
        // Returns the internal dictionary itself, so changes made by callers affect this manager.
        return m_GridList;
    }

    public object GetGridDataByKey(string key)
    {
        // Returns null for an unknown key.
        if (m_GridDataList.ContainsKey(key))
        {
            return m_GridDataList[key];
        }
        else
        {
            return null;
        }
    }
}
