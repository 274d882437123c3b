/*
 * Before each camera renders it, passes the material the root's view-space position and a
 * sign-corrected scale.
 */
using UnityEngine;

public class ParticleScale : MonoBehaviour
{
    Renderer render;

    private void Start()
    {
        render = GetComponent<Renderer>();
    }

    private void OnWillRenderObject()
    {
        render.material.SetVector("_Position", Camera.current.worldToCameraMatrix.MultiplyPoint(transform.root.position));
        // Each local axis takes the sign of the world scale: localScale (2,1,1) under lossyScale
        // (-2,1,1) gives (-2,1,1).
        render.material.SetVector("_Scale", new Vector3(transform.localScale.x * (transform.lossyScale.x < 0 ? -1 : 1), transform.localScale.y * (transform.lossyScale.y < 0 ? -1 : 1), transform.localScale.z * (transform.lossyScale.z < 0 ? -1 : 1)));
    }
}
