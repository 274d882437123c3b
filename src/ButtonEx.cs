/*
 * A Button subclass that replaces Unity's built-in state visuals. Each transition first resets the
 * image tint to white, then picks a material, and in sprite-swap mode a sprite, for the new state.
 * toHightLigt and toNormal let other code put the highlight material on or take it off directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonEx : Button
{
    void Start()
    {
        // With navigation off, arrow-key or gamepad input never moves selection onto or off this
        // button.
        navigation = new Navigation { mode = Navigation.Mode.None };
    }

    protected override void DoStateTransition(SelectionState state, bool instant)
    {
        // Resetting to white first stops the gray tint that only Pressed applies from lingering
        // into the next state.
        image.color = Color.white;//強迫重設
        switch (state)
        {
            case SelectionState.Disabled:
                if (base.transition == Transition.SpriteSwap)
                {
                    if (spriteState.disabledSprite != null)
                    {
                        image.sprite = spriteState.disabledSprite;
                    }
                }
                image.material = UtilityConfig.GetGameSetting().GaryMat;
                break;
            case SelectionState.Normal:
                if (base.transition == Transition.SpriteSwap)
                {
                    if (spriteState.highlightedSprite != null)
                    {
                        image.sprite = spriteState.highlightedSprite;
                    }
                }
                image.material = null;
                break;
            case SelectionState.Highlighted:
                image.material = UtilityConfig.GetGameSetting().HightLightMat;
                break;

            case SelectionState.Pressed:
                image.material = null;
                image.color = Color.gray;
                break;
        }
    }

    /// <summary>
    /// Uses the same material as the Highlighted state without changing the selection state, so the
    /// next DoStateTransition call can overwrite it.
    /// </summary>
    public void toHightLigt()
    {
        image.material = UtilityConfig.GetGameSetting().HightLightMat;
    }

    public void toNormal()
    {
        image.material = null;
    }
}
