/*
 * Groups UI objects under one container GameObject per Layer, so a UI object's depth comes from
 * its container and not from each child. Init reads the canvas z scale and sets the plane and clip
 * distances. Until Init runs, m_scaleZ stays 1. The first Add for a layer creates its container
 * next to the object and sets its size, UIdepth order, z offset and sibling order. Every Add then
 * moves the object into that container, resets its position and rotation, and raises m_OnShowUI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 每个Layer对应不同的父物体,当需要改变UI层级时,只需改变该物体父物体的深度,而不需要去改变每个子物体的深度
/// 场景中只保留有限层级
/// </summary>
public class DepthManager : InstanceMaker<DepthManager>
{
    private int GetLayerMax()
    {
        // Returns the largest integer value among the Layer members, or 0 if none is positive.
        var ret = 0;
        foreach (Layer i in Enum.GetValues(typeof(Layer)))
        {
            if (ret < (int)i)
            {
                ret = (int)i;
            }
        }
        return ret;
    }
    [HideInInspector]
    public float m_OffSetY = 0;
    Dictionary<Layer, GameObject> m_dic = new Dictionary<Layer, GameObject>();
    private float m_scaleZ = 1;
    public void Init(Canvas canvas)
    {
        m_scaleZ = canvas.gameObject.transform.localScale.z;
        canvas.planeDistance = 300.0f;
        // The layer z offsets have to stay inside this 5-unit gap between the plane and the far
        // clip.
        canvas.worldCamera.farClipPlane = 305.0f;
    }
    public Action<GameObject, Layer> m_OnShowUI;
    public void Add(UIBase ui)
    {
        Add(ui.UIGameObject, ui.Layer);

    }
    public const int Thick = 2;
    public void Add(GameObject gameObject, Layer layer)
    {
        if (!m_dic.ContainsKey(layer))
        {
            var go = new GameObject(string.Format("Layer_{0}", layer.ToString()));
            RectTransform rect = go.AddComponent<RectTransform>();
            RectTransform canves = gameObject.transform.parent.GetComponent<RectTransform>();
            // Copies the size of the object's current parent, or falls back to 1280x720 if the
            // parent has no RectTransform.
            if (canves != null)
                rect.sizeDelta= gameObject.transform.parent.GetComponent<RectTransform>().sizeDelta;
            else
                rect.sizeDelta = new Vector2(1280, 720);


            var uiDepth = go.AddComponent<UIdepth>();
            uiDepth.isUI = true;
            // Example: layer 3 gets order 30.
            uiDepth.order = ((int)layer) * 10;

            go.transform.SetParent(gameObject.transform.parent);
            go.transform.localScale = Vector3.one;
            if(Screen.width %812==0&& Screen.height % 375 == 0)
            {
                // Dividing by the canvas z scale keeps the world-space gap per layer at Thick; for
                // example, layer 3 with scale 1 sits at z -6.
                go.transform.localPosition = new Vector3(0, 0, -(int)layer * Thick / m_scaleZ);
            }
            else
                go.transform.localPosition = new Vector3(0, 0, -(int)layer * Thick / m_scaleZ);

            m_dic.Add(layer, go);
            // Counts the new layer and every existing higher layer. Example: the children are
            // [Layer_5, ui] and the new go is appended at index 2. Adding layer 3 subtracts 2,
            // giving index 0, so Layer_3 comes before Layer_5 and the object not yet moved.
            var index = go.transform.GetSiblingIndex();
            foreach (var l in m_dic.Keys)
            {
                if (layer <= l)
                    index--;
            }
            go.transform.SetSiblingIndex(index);
            if (m_OffSetY != 0)
            {

                var temp = rect.localPosition;
                rect.localPosition = new Vector3(temp.x, temp.y + m_OffSetY, temp.z);
            }
        }
        // Runs for new and existing layers alike, so one container collects every object of that
        // layer.
        gameObject.transform.SetParent(m_dic[layer].transform);
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
        if (m_OnShowUI != null)
        {
            m_OnShowUI(gameObject, layer);
        }
    }

    public void RotateLayerObj(Quaternion rotate)
    {
        foreach (var go in m_dic)
        {
            var temp = go.Value;
            if(temp!=null)
            {
                temp.transform.localRotation = rotate;
            }
        }
    }

}
