/*
 * On every enable, sets the render queue on each MeshRenderer on this object and its active
 * children, working on each renderer's own material instance.
 */
using UnityEngine;

public class SetRenderQueueOnMeshRenderer : MonoBehaviour
{
    
    public int renderQueue = 3100;

    void OnEnable()
    {
        Component[] renders = GetComponentsInChildren(typeof(MeshRenderer));
        for (int i = 0; i < renders.Length; i++)
        {
            ((MeshRenderer)(renders[i])).material.renderQueue = renderQueue;
        }
    }
}
