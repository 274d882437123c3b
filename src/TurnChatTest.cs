/*
 * Debug keys: T and G switch the chat window, the layer rotation and the friend-list direction to
 * portrait or landscape, and Y plays a sound effect.
 */
using UnityEngine;

public class TurnChatTest : MonoBehaviour {
    const string test = "[SamplePlayer@00]";
	// Use this for initialization
	void Start () 
    {

	}
	// Update is called once per frame
    void Update()
    {
    	if (Input.GetKeyDown("t"))
        {
            // Applies only if the chat window already exists; the rotation and direction change
            // happen either way.
            if (UIManager.instance.IsUIExist<ChatWindow>()) {
                UIManager.instance.GetUI<ChatWindow>().SetTurnType(MobileTurnType.PORTRAIT);
            }

            // Portrait turns the layer -90 degrees about z; landscape restores 0.
            InstanceMaker<DepthManager>.Instance.RotateLayerObj(Quaternion.Euler(0f, 0f, -90f));
            Group_Friend.Direction = "VER";
        }
        if (Input.GetKeyDown("g"))
        {
            if (UIManager.instance.IsUIExist<ChatWindow>()) {
                UIManager.instance.GetUI<ChatWindow>().SetTurnType(MobileTurnType.LANDSCAPE);
            }
            InstanceMaker<DepthManager>.Instance.RotateLayerObj(Quaternion.Euler(0f, 0f, 0f));
            Group_Friend.Direction = "HOR";

        }
        if (Input.GetKeyDown("y"))
        {
            AudioManager.instance.EffectSound_Play(EffectSound.Play_event_Xiang_cannon, false, 0, 0.8f);
        }
	}
}
