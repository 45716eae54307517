/*
 * Exposes the last awakened instance statically so that callers can show or hide this backdrop.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
	public class DialogBlackBG : MonoBehaviour
	{
		public static DialogBlackBG instance;

		void Awake ()
		{
			instance = this;
		}
		public void Hide()
		{
			gameObject.SetActive(false);
		}
		public void Show()
		{
			gameObject.SetActive(true);
		}
	}
}
