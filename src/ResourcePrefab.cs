/*
 * Instantiates a UI prefab by name as a child of this object, first through ResourceCenter and, if
 * that throws, from the Resources folder under Prefabs/UI/. It keeps the instance so that Destory
 * can remove it and unload assets that are no longer referenced.
 */
using UnityEngine;

/// <summary>
/// 掛在要載入Resource目錄下的類別
/// </summary>
public class ResourcePrefab : MonoBehaviour
{
    public string prefabName;
    GameObject prefabGameObject;

    public bool haveObject
    {
        get
        {
            return prefabGameObject != null;
        }
    }
    public GameObject getprefabGameObject
    {
        get
        {
            return prefabGameObject;
        }
    }

    public T Load<T>()
    {
        try
        {
            // A second Load replaces the stored instance without destroying the earlier one, so
            // Destory only removes the newest.
            prefabGameObject = (GameObject)(object)Instantiate(ResourceCenter.instance.getResource(prefabName, ".prefab", "Prefabs/UI/"));
        }
        catch
        {
            prefabGameObject = Instantiate(Resources.Load("Prefabs/UI/" + prefabName)) as GameObject;
        }


        // Passing false keeps the prefab's local position, rotation and scale relative to this
        // parent.
        prefabGameObject.transform.SetParent(transform, false);
        return prefabGameObject.GetComponent<T>();
    }

    public void Destory()
    {
        if (prefabGameObject == null) return;
        Destroy(prefabGameObject);
        prefabGameObject = null;
        Resources.UnloadUnusedAssets();
    }

    public void LoadGameObject()
    {
        Load<Transform>();
    }
}
