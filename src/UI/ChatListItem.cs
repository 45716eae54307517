/*
 * Builds the chat phrase list: Start sizes the container and grid cells from DataDef.chatInfo,
 * then a coroutine instantiates one ChatItem prefab per phrase.
 */
using UnityEngine;
using System.Collections;


namespace UI
{
	public class ChatListItem : BaseItem  {
		
		
		// Use this for initialization
		void Start () {

			int count = DataDef.chatInfo.Count;
			// Example: 8 phrases with cell height 60 and spacing 10 give a height of 8 * 70 = 560.
			float height = count * (gridLayoutGroup.cellSize.y + gridLayoutGroup.spacing.y);

			rt.sizeDelta = new Vector2(0, height);
			
			Vector2 cellSize = gridLayoutGroup.cellSize;
			// Cells take the container's own width, so each phrase fills a full row.
			cellSize.x = rt.rect.width;

			gridLayoutGroup.cellSize = cellSize;
			StartLoadItem(itemName.ToString());
		}
		
		public override void StartLoadItem(string ItemName)
		{
			StartCoroutine(LoadItem(ItemName));
		}
		
		IEnumerator LoadItem(string itemName)
		{
			GameObject itemObj = (GameObject)Resources.Load(itemName.ToString());
			int index = 0;
			foreach(string chatInfo in DataDef.chatInfo){
			
				// All items are created in one frame; index matches the phrase's position in
				// DataDef.chatInfo, which BtnOnlineChat later sends.
				GameObject insObj = (GameObject)GameObject.Instantiate(itemObj);
				insObj.transform.parent = this.transform;
				// Reset after reparenting so each item keeps unit scale under this transform.
				insObj.transform.localScale = new Vector3(1,1,1);

				ChatItem item = insObj.GetComponent<ChatItem>();
				item.SetChatInfo(chatInfo,index);
			
				index++;
			}
			
			
			
			yield return 0;
		}
		
	}
}
