/*
 * Tabbed guide window on the third layer. init wires the mask and close button to hide the window
 * and builds one tab per TagName entry by cloning the first tab. showUI registers Esc to hide,
 * runs string-table conversion and opens tab 0. Switching tabs starts a coroutine on GameMain that
 * highlights the chosen tab, shows only its content panel and, after a frame, sizes the scroll
 * content to that panel's height.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GuideUI : UIBase
{
	public GuideUI () : base (Layer.Third)
	{
	}

	int m_tagCount;
	/// <summary>
	/// These initializers read the string table when the instance is created, so
	/// StringTable_AMFConfig must already be loaded when GuideUI is constructed.
	/// </summary>
	string[] TagName = {	StringTable_AMFConfig.instance.GetString(6010608),
		StringTable_AMFConfig.instance.GetString(7000050),
		StringTable_AMFConfig.instance.GetString(7000047),
		StringTable_AMFConfig.instance.GetString(7000048),
		StringTable_AMFConfig.instance.GetString(21102),
		StringTable_AMFConfig.instance.GetString(7000052)};


	public override void init ()
	{
		SetCloseListener ();
		SetTags ();
	}

	public override void showUI ()
	{
		base.showUI ();
		HotKeyManager.Escmanger.Add (hideUI);
		StringTools.StringTableConver (UIManager.instance.GetUI<GuideUI> ().UIGameObject);
		OnChangeTag (0);
	}

	private void SetCloseListener ()
	{
		foreach (var item in new string[]{"Mask", "Frame/CloseBtn"}) {
			EventListener.Get (GetUIComponent<GameObject> (item)).Add ((baseEventData) => {
				hideUI ();
			}, EventTriggerType.PointerClick);
		}
	}

	private void SetTags ()
	{
		Transform Tags = GetUIComponent<Transform> ("Frame/Frame/Tags");
		GameObject Tag_Base = Tags.Find ("Tag (0)").gameObject;

		for (int i = 0; i < TagName.Length; i++) {
			// index copies i so each click lambda captures its own tab number instead of the loop
			// variable's final value.
			int index = i;
			GameObject Tag;
			if (i > 0) {
				Tag = GameObject.Instantiate <GameObject> (Tag_Base);
				Tag.transform.SetParent (Tags.transform);
				// Clones are placed 120 units apart to the right of the base tab; for example, tab
				// 3 sits at base x + 360.
				Tag.transform.localPosition = new Vector3 (Tag_Base.transform.localPosition.x + 120 * i, Tag_Base.transform.localPosition.y, 0);
				Tag.transform.localRotation = Tags.transform.localRotation;
				Tag.name = string.Format ("Tag ({0})", i);
				Tag.transform.localScale = Vector3.one;

				EventTriggerListener.Get (Tag).onClick = (o) => {
					OnChangeTag (index);
				};
			} else {
				Tag = Tag_Base;

				EventTriggerListener.Get (Tag_Base).onClick = (o) => {
					OnChangeTag (index);
				};
			}
			Tag.transform.Find ("Text").gameObject.GetComponent<Text> ().text = TagName [i];

			if (i == 5) {//隱藏(只支援繁中，簡中沒問題)
				Tag.SetActive (false);
			}

		}
		// The count is taken from the container's children, including the hidden sixth tab, so
		// IEOnChangeTag expects a Content (i) panel for every child.
		m_tagCount = Tags.childCount;
	}

	public void ChangeTag (int index)
	{
		OnChangeTag (index);
	}

	private void OnChangeTag (int index)
	{
		GameMain.instance.StartCoroutine (IEOnChangeTag (index));
	}

	IEnumerator IEOnChangeTag (int index)
	{
		for (int i = 0; i < m_tagCount; i++) {
			GetUIComponent<SpriteSheet> (string.Format ("Frame/Frame/Tags/Tag ({0})", i)).State.Index = i == index ? 1 : 0;
			GetUIComponent<Text> (string.Format ("Frame/Frame/Tags/Tag ({0})/Text", i)).color = i == index ? Color.black : new Color (0.75f, 0.75f, 0.75f);

			GetUIComponent<RectTransform> (string.Format ("Frame/Frame/ScrollRect_Content/Viewport/Content/Content ({0})", i)).gameObject.SetActive (i == index);
		}

		GetUIComponent<ScrollRect> ("Frame/Frame/ScrollRect_Content").horizontalNormalizedPosition = 1;
		GetUIComponent<ScrollRect> ("Frame/Frame/ScrollRect_Content").verticalNormalizedPosition = 1;
		VerticalLayoutGroup verticlayoutgroupobj = GetUIComponent<VerticalLayoutGroup> (string.Format ("Frame/Frame/ScrollRect_Content/Viewport/Content/Content ({0})", index));
		ContentSizeFitter contentsizefitterobj = GetUIComponent<ContentSizeFitter> (string.Format ("Frame/Frame/ScrollRect_Content/Viewport/Content/Content ({0})", index));

		// Waiting until the end of the frame lets the newly activated panel take part in layout
		// before its height is recalculated and copied to the scroll content.
		yield return new WaitForEndOfFrame ();
		if (verticlayoutgroupobj != null) {
			verticlayoutgroupobj.CalculateLayoutInputVertical ();
			verticlayoutgroupobj.SetLayoutVertical ();
		}
		if (contentsizefitterobj != null) {
			contentsizefitterobj.SetLayoutVertical ();
		}


		float height = GetUIComponent<RectTransform> (string.Format ("Frame/Frame/ScrollRect_Content/Viewport/Content/Content ({0})", index)).rect.height;

		GetUIComponent<ScrollRect> ("Frame/Frame/ScrollRect_Content").content.sizeDelta = new Vector2 (0, height);
	}

	/// <summary>
	/// 監聽接收訊息事件
	/// </summary>
	/// <param name="evt"></param>
	public override bool HandleEvent (GameEventArgs evt)
	{
		return true;
	}

	public override void hideUI ()
	{
		base.hideUI ();
		// Clear removes every Esc handler, not only this window's hideUI.
		HotKeyManager.Escmanger.Clear ();
	}
}
