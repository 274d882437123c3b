using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The item that a spin rolled, shown on ItemAnimUI: its icon and name stay up for m_ShowTime
/// seconds, then hide and report the end.
/// </summary>
public class ItemAnimSpinControl : MonoBehaviour
{
    public Image m_Icon;
    public Text m_Name;
    public float m_ShowTime = 2f;

    public void SetInfo(ItemData itemData, Action onFinish)
    {
        m_Icon.sprite = ItemBoxController.Instance.getItemIcon(itemData.iconId);
        m_Name.text = itemData.name;
        gameObject.SetActive(true);
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_RewardItem);
        StartCoroutine(Show(onFinish));
    }

    private IEnumerator Show(Action onFinish)
    {
        yield return new WaitForSeconds(m_ShowTime);
        gameObject.SetActive(false);
        if (onFinish != null)
        {
            onFinish();
        }
    }
}
