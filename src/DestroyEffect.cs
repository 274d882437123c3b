using UnityEngine;

public class DestroyEffect : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Not called from this class; it is meant to be called by name, such as from an animation
    /// event.
    /// </summary>
    void SelfDestory()
    {
        Destroy(gameObject);
    }
}
