/*
 * Shows UIInfo.NoticeStr, read on each enable, so callers set it before showing.
 */
using UnityEngine;
using UnityEngine.UI;


namespace UI
{
	public class NoticeDialog : MonoBehaviour
	{
		public Text tipLabel;

		void OnEnable()
		{
			tipLabel.text = UIInfo.NoticeStr;
		}
		// Use this for initialization
		void Start ()
		{
			
		}
	}
}
