/*
 * Gives this object's renderer its own copy of its material with a chosen render queue, so objects
 * sharing the original keep theirs, and destroys that copy along with the component.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour {

    Material mMat;
    /// <summary>
    /// Materials with a higher queue value are drawn after those with lower ones.
    /// </summary>
    public int renderQueue = 3100;

    void OnEnable()
    {
        Renderer ren = GetComponent<Renderer>();
        if (ren == null)
        {
            ParticleSystem par = GetComponent<ParticleSystem>();
            if (par != null)
            {
              ren = par.GetComponent<Renderer>();
            }
        }

        if (ren != null)
        {
            mMat = new Material(ren.sharedMaterial);
            mMat.renderQueue = renderQueue;
            ren.material = mMat;
        }
    }

    void OnDestroy()
    {
        if (mMat != null)
        {
            GameObject.Destroy(mMat);
        }
    }
}
