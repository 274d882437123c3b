/*
 * Keeps one button of StateButton's list visible. StateButton reports a change through OnChange,
 * which shows only that button and re-enables it and its EventListener trigger. Clicking a button
 * disables both until the next change.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonStateMachine : MonoBehaviour {

    public StateButton State;

    public ButtonStateMachine()
    {
        State = new StateButton(OnChange);
    }

	private void Awake () {
	   foreach(var btn in State.List)
       {
           // Copied so each handler keeps its own button instead of sharing the loop variable.
           var tBtn = btn;
           EventTriggerListener.Get(btn.gameObject).onClick += (GameObject o) =>
               { 
                   tBtn.interactable = EventListener.Get(tBtn).eventTrigger.enabled = false;
               };
       }
	}

    private void OnChange(Button button)
    {
        foreach (var btn in State.List) btn.gameObject.SetActive(btn == button);
        button.interactable = EventListener.Get(button).eventTrigger.enabled = true;
    }
}
