/*
 * Each time the dialog is enabled, fills the tip label with the unlock prompt, formatting the
 * fixed price 3000 into it.
 */
using UnityEngine;
using UnityEngine.UI;
using GameClient;

namespace UI
{
	public class UnlockManualDialog : MonoBehaviour {

		public Text tipLabel;
		public Text descLabel;
		
		void OnEnable(){
			
			string tipInfo = string.Format("是否花费{0}铜钱解锁打谱?","3000");
			
			tipLabel.text = tipInfo;
			
		}
		
	}
}
