/*
 * Fills the prompt text once in Start by formatting the values 5 and 5000 into it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
	public class RateMeDialog : MonoBehaviour
	{
		public Text tipText;
		// Use this for initialization
		void Start ()
		{
			tipText.text = string.Format("喜欢我们就给{0}星好评吧，为此我们会送上{1}个铜钱作为奖励，么么哒！！",5,5000);
		}
	}
}
