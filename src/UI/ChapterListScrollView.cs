/*
 * Opens and closes the chapter panel by tweening its height with DOTween: Show grows it to 470
 * over half a second and Hide shrinks it to 0, deactivating the object when done.
 */
using UnityEngine;
using DG.Tweening;
namespace UI {
public class ChapterListScrollView : MonoBehaviour {
	private RectTransform rt;
	private Tweener tweener;
	bool isShow;
	private void Awake () {
		rt = GetComponent<RectTransform> ();
		isShow = false;
	}
	private void OnEnable () {
		// Each enable starts collapsed so Show animates from 0.
		rt.sizeDelta = new Vector2 (rt.sizeDelta.x, 0);
	}

	private void OnDisable () {
	}

	// Use this for initialization
	private void Start () {

	}

	public void Show () {
		gameObject.SetActive (true);
		// Kills any running size tween first so opening and closing never fight.
		rt.DOKill ();
		tweener = rt.DOSizeDelta (new Vector2 (rt.sizeDelta.x, 470), 0.5f).SetEase (Ease.OutCirc).OnComplete (
			() => {
				tweener.Kill (true);
				if (tweener == null) {
					Debug.LogError ("show  tweener  is null");
				}
			}
		);
		isShow = true;
	}

	public void Hide () {
		// isShow flips when a tween starts, so Hide straight after Show still closes.
		if (!isShow) {
			return;
		}
		if (rt == null) {
			Debug.LogError ("rt = null");
		}
		rt.DOKill ();
		tweener = rt.DOSizeDelta (new Vector2 (rt.sizeDelta.x, 0), 0.5f).SetEase (Ease.OutCirc).OnComplete (
			() => {
				tweener.Kill (true);
				gameObject.SetActive (false);
				if (tweener == null) {
					Debug.LogError ("hide  tweener  is null");
				}
			}
		);
		isShow = false;
	}
}
}
