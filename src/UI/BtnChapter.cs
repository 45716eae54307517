/*
 * A chapter button: a click asks the shared EndGameBoard to show the chapter list, and SetTitle
 * writes the label text.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UI
{
	public class BtnChapter : MonoBehaviour,IPointerClickHandler {

		bool isShow;
		public Text chapterTitle;

		void Start () {
		      isShow = false; 
		}
		
		public void OnPointerClick( PointerEventData data)
		{
			EndGameBoard.instance.ShowChapter();
		}

		public void SetTitle(string text)
		{
			chapterTitle.text = text;
		}
	}
}
