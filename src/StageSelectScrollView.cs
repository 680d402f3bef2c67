/*
 * Fills the stage-select list with one cell per AddElement call and relays cell taps as stage
 * numbers through OnCellClickEvent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ステージ選択画面のスクロールビュー
/// </summary>
public class StageSelectScrollView : MonoBehaviour
{
	[SerializeField]
	private RectTransform scrollRect;
	[SerializeField]
	private RectTransform content;
	[SerializeField]
	private GameObject panelStagePrefab;

	static readonly float BannerOffsetYForScrollView = 50;

	public void SetUpBottomSize(bool isBannerAdsShow)
	{
		// Only raises the bottom edge by 50 when a banner shows. Passing false leaves any earlier
		// offset in place.
		if(isBannerAdsShow)
		{
			// offsetMin = Bottom
			scrollRect.offsetMin = new Vector2(scrollRect.offsetMin.x, BannerOffsetYForScrollView);
		}
	}

	public void AddElement(StageSelectCell.CellType type, int stageNumber, bool star, bool hint, Color stageColor)
	{
		var obj = Instantiate(panelStagePrefab);
		// Passing false keeps the prefab's local layout values instead of preserving its world
		// position under the new parent.
		obj.transform.SetParent(content, false);
		var cell = obj.GetComponent<StageSelectCell>();
		cell.OnCellClick += OnCellClick;
		
		cell.BgClearColor = stageColor;

		cell.SetType(type).SetStageNumber(stageNumber).SetHintActive(hint).Apply();
	}

	public event Action<int> OnCellClickEvent;

	void OnCellClick(StageSelectCell cell)
	{
		// With no subscribers a tap does nothing.
		if(OnCellClickEvent != null)
		{
			OnCellClickEvent(cell.GetStageNUmber());	
		}
	}
}
