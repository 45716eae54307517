/*
 * One row in the chapter list. SetData fills the index and name, refreshes the lock overlay and
 * marks the row selected; a click closes the list and switches the board section.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UI
{
	public class ChapterItem : MonoBehaviour,IPointerClickHandler {
		public int index;
        public Text nameLabel;
		public GameObject selectObj;
		public GameObject unlockObj;
	
		public void SetData(int index,string name)
		{
			this.index = index;
			nameLabel.text = name;
			ReloadUnlockObj();
			ShowSelectOBj(true);
		}

		public void ShowSelectOBj(bool isShow)
		{
			selectObj.SetActive(isShow);
		}

		public void ReloadUnlockObj()
		{
			// Example: UnlockCount 120 gives 120/50 = 2, so indexes 0 to 2 hide the lock overlay.
			if(index <= GameClient.Client.ModEndGame.UnlockCount/50)
			{
				unlockObj.SetActive(false);
			}
			else
			{
				unlockObj.SetActive(true);
			}
		}

		public void OnPointerClick (PointerEventData data) 
		{
			EndGameBoard.instance.HideChapter();
			EndGameBoard.instance.ChangeSection(index);
		}
	}
}
