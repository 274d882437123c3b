/*
 * Pushes one render queue value down a hierarchy of particle systems. Start adds this same
 * component to each particle child and sets that child's queue at once, and the child's own Start
 * later repeats the walk for its children. The Done flag stops a component whose queue a parent
 * already set from setting it again.
 */
using UnityEngine;

public class SetRenderQueueOnEveryParticleChildren : MonoBehaviour {

    public int renderQueue = 3100;
    bool Done = false;

	// Use this for initialization
	void Start () {

        for (int i = 0; i < transform.childCount; i++)
        {
            ParticleSystem par = transform.GetChild(i).GetComponent<ParticleSystem>();
            if (par != null)
            {
                if (transform.GetChild(i).gameObject.GetComponent<SetRenderQueueOnEveryParticleChildren>() == null)
                {
                    transform.GetChild(i).gameObject.AddComponent<SetRenderQueueOnEveryParticleChildren>().renderQueue = renderQueue;
                }
            }
            
            // Children that already carried the component, with or without a particle system, are
            // also given this queue.
            if (transform.GetChild(i).gameObject.GetComponent<SetRenderQueueOnEveryParticleChildren>() != null)
            {
                transform.GetChild(i).gameObject.GetComponent<SetRenderQueueOnEveryParticleChildren>().SetChildRenderQueue(renderQueue);
            }
        }

        if (!Done)
            SetChildRenderQueue(renderQueue);
    }


    public void SetChildRenderQueue(int renderQ)
    {
        Done = true;
        renderQueue = renderQ;
     
        ParticleSystem par = GetComponent<ParticleSystem>();
        // Reading Renderer.material gives this renderer its own material instance, so the queue
        // change stays off objects that share the material.
        if (par != null && par.GetComponent<Renderer>() != null && par.GetComponent<Renderer>().material != null )
        {
            par.GetComponent<Renderer>().material.renderQueue = renderQueue;
        }
    }
	
}
