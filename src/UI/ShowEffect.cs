/*
 * Wraps one effect object that replays each time Show is called; the positioned overload needs
 * Start to have cached the RectTransform.
 */
using UnityEngine;
using UnityEngine.UI;


namespace UI
{
public class ShowEffect : MonoBehaviour {

		public GameObject effectObject;
		RectTransform rect;

    // Use this for initialization
		void Start () {
			effectObject.SetActive (true);
			rect = this.GetComponent<RectTransform>();
		}

		public void Show(bool show)
		{
			// Turning the object off and then on restarts it, so a repeat call replays the effect.
			effectObject.SetActive (false);
			effectObject.SetActive (true);
		}

		public void Show(bool show,Vector2 to)
		{
			rect.anchoredPosition = to;
			effectObject.SetActive (false);
			effectObject.SetActive (true);
		}
	}
}
