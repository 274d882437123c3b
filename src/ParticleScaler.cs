/*
 * Sends the same _Position and _Scale values as ParticleScale, but fetches the Renderer on every
 * render callback instead of caching it.
 */
using UnityEngine;

public class ParticleScaler : MonoBehaviour {

	void OnWillRenderObject ()
	{ 
		GetComponent<Renderer>().material.SetVector("_Position", Camera.current.worldToCameraMatrix.MultiplyPoint(transform.root.position));
		GetComponent<Renderer>().material.SetVector ("_Scale", new Vector3 (transform.localScale.x * (transform.lossyScale.x < 0 ? -1 : 1), transform.localScale.y * (transform.lossyScale.y < 0 ? -1 : 1), transform.localScale.z * (transform.lossyScale.z < 0 ? -1 : 1)));
	}
}
