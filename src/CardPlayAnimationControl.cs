using UnityEngine;

public class CardPlayAnimationControl : MonoBehaviour {

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {}

    /// <summary>
    /// Called from an animation event at the end of the card play clip.
    /// </summary>
    private void CardPlayAnimationFinish()
    {
        UIManager.instance.GetUI<ItemAnimUI>().CardPlayAnimationEvent();
    }
}
