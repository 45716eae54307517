/*
 * Chapter picker for the end-game screen: Start sizes the container to fit every chapter, spawns
 * one ChapterItem per chapterList entry and highlights the selected chapter; later enables redo
 * the sizing and highlighting. Show raises a shield layer and stops EndGameBoard's scrolling while
 * the picker is open.
 */
using GameClient;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI {
public class ChapterListItem : BaseItem {
	public GameObject shieldLayer;
	public static ChapterListItem instance;
	[HideInInspector]
	public int selectIndex;
	private List<ChapterItem> m_listItem = new List<ChapterItem>();
	private bool isStart;
	private void Awake () {
		instance = this;
		isStart = false;
	}

	private void OnEnable () {
		// Skipped on the first enable, which precedes Start, so sizing waits until rt is assigned
		// and the items exist.
		if (isStart) {
			//根据残局章节数量调整chapterlist的高度
			int count = Client.ModEndGame.chapterList.Count;
			float height = count * (gridLayoutGroup.cellSize.y + gridLayoutGroup.spacing.y);
			// Height never drops below the panel's own height: 3 chapters at 60 + 10 each give
			// 210, raised to the panel height if that is larger.
			if (height < rt.rect.height) {
				height = rt.rect.height;
			}
			rt.sizeDelta = new Vector2 (0, height);
			Show ();
			ReloadData ();
		}
	}

	private void OnDisable () {
		Hide ();
	}

	// Use this for initialization
	private void Start () {
		isStart = true;
		//根据残局章节数量调整chapterlist的高度
		int count = Client.ModEndGame.chapterList.Count;
		float height = count * (gridLayoutGroup.cellSize.y + gridLayoutGroup.spacing.y);
		rt = GetComponent<RectTransform> ();
		if (height < rt.rect.height) {
			height = rt.rect.height;
		}
		rt.sizeDelta = new Vector2 (0, height);
		//根据宽度调整残局章节宽度
		Vector2 cellsSize = gridLayoutGroup.cellSize;
		// Each cell spans the full width of the list.
		cellsSize.x = rt.rect.width;
		gridLayoutGroup.cellSize = cellsSize;

		StartLoadItem (itemName.ToString ());
		Show ();
		ReloadData ();
	}

	public override void StartLoadItem (string ItemName) {
		StartCoroutine (LoadItem (ItemName));
	}
	IEnumerator LoadItem (string itemName) {
		GameObject itemObj = Resources.Load<GameObject> (itemName.ToString ());
		int i = 0;
		foreach (var chatInfo in Client.ModEndGame.chapterList) {
			GameObject insObj = GameObject.Instantiate (itemObj);
			insObj.transform.parent = transform;
			insObj.transform.localScale = new Vector3 (1, 1, 1);
			ChapterItem item = insObj.GetComponent<ChapterItem> ();
			// Each item receives its position i in chapterList along with the chapter entry.
			item.SetData (i, chatInfo);
			m_listItem.Add (item);
			i++;
		}
		// Every item is created before the only yield, so the list is filled during the
		// StartCoroutine call.
		yield return 0;
	}

	public void Show () {
		shieldLayer.SetActive (true);
		EndGameBoard.instance.StopMovement();
	}

	public void Hide () {
		shieldLayer.SetActive (false);
	}

	public void ReloadData () {
		selectIndex = Client.ModEndGame.SelectSection;
		foreach (var item in m_listItem) {
			// Only the item whose index equals SelectSection is highlighted; every item refreshes
			// its unlock display.
			if (item.index == selectIndex) {
				item.ShowSelectOBj (true);
			} else {
				item.ShowSelectOBj (false);
			}
			item.ReloadUnlockObj ();
		}
	}
}
}
