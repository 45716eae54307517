/*
 * Toggles one game or audio setting, chosen by sType, and shows its state by enabling exactly one
 * Outline in textList. In Start, InitData syncs the outlines from the current setting.
 * OnPointerClick flips or cycles the setting and then re-syncs the outlines the same way.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace UI
{
	public class BtnSettingSwitch:MonoBehaviour
	{
		/// <summary>
		/// Needs two entries for on/off settings and three for Set_AiLevel. Index 0 marks on (for
		/// music and sound, not paused) or SIMPLE, index 1 marks off or NORMAL, and index 2 marks
		/// HARD. With fewer entries, the indexer throws.
		/// </summary>
		public List<Outline> textList=new List<Outline>();
		public SettingType sType;
		// Use this for initialization
		void Start ()
		{
			EventTriggerListener.GetListener(gameObject).onPointerClick=new EventTriggerListener.UIDelegate(OnPointerClick);
			InitData();
		}

		void InitData()
		{
			// Any sType not listed here leaves textList unchanged.
			switch(sType)
			{
			case SettingType.Set_Music:
			{
				// Music and sound store paused flags, so index 0 takes the negated value; the
				// other settings use their flag directly.
				textList[0].enabled=!AudioController.Instance.IsMusicPause;
				textList[1].enabled=AudioController.Instance.IsMusicPause;
				break;
			}
			case SettingType.Set_Sound:
			{
				textList[0].enabled=!AudioController.Instance.IsAudioPause;
				textList[1].enabled=AudioController.Instance.IsAudioPause;
				break;
			}
			case SettingType.Set_Tip:
			{
				textList[0].enabled=GameClient.Client.ModGame.ChessTip;
				textList[1].enabled=!GameClient.Client.ModGame.ChessTip;
				break;
			}
			case SettingType.Set_WhoFirst:
			{
				textList[0].enabled=GameClient.Client.ModGame.AIFirst;
				textList[1].enabled=!GameClient.Client.ModGame.AIFirst;
				break;
			}
			case SettingType.Set_AiLevel:
			{
				textList[0].enabled=GameClient.Client.ModGame.AiLevel==GameClient.AILEVEL.SIMPLE;
				textList[1].enabled=GameClient.Client.ModGame.AiLevel==GameClient.AILEVEL.NORMAL;
				textList[2].enabled=GameClient.Client.ModGame.AiLevel==GameClient.AILEVEL.HARD;
				break;
			}
			case SettingType.Set_OpenWaterWave:
			{
				textList[0].enabled=GameClient.Client.ModGame.IsOpenWaterWave;
				textList[1].enabled=!GameClient.Client.ModGame.IsOpenWaterWave;
				break;
			}
			}
		}

		public void OnPointerClick(GameObject obj)
		{
			switch(sType)
			{
			case SettingType.Set_Music:
			{
				// Flips the setting first, then reads it back to set the outlines.
				AudioController.Instance.IsMusicPause=!AudioController.Instance.IsMusicPause;
				textList[0].enabled=!AudioController.Instance.IsMusicPause;
				textList[1].enabled=AudioController.Instance.IsMusicPause;
				break;
			}
			case SettingType.Set_Sound:
			{
				AudioController.Instance.IsAudioPause=!AudioController.Instance.IsAudioPause;
				textList[0].enabled=!AudioController.Instance.IsAudioPause;
				textList[1].enabled=AudioController.Instance.IsAudioPause;
				break;
			}
			case SettingType.Set_Tip:
			{
				GameClient.Client.ModGame.ChessTip=!GameClient.Client.ModGame.ChessTip;
				textList[0].enabled= GameClient.Client.ModGame.ChessTip;
				textList[1].enabled= !GameClient.Client.ModGame.ChessTip;
				break;
			}
			case SettingType.Set_WhoFirst:
			{
				GameClient.Client.ModGame.AIFirst= !GameClient.Client.ModGame.AIFirst; 
				textList[0].enabled= GameClient.Client.ModGame.AIFirst;
				textList[1].enabled= !GameClient.Client.ModGame.AIFirst;
				break;
			}
			case SettingType.Set_AiLevel:
			{
				// Steps the enum's int value by one and wraps 3 back to 0. For example, value 2
				// gives index 3, which is stored as 0, while value 1 gives 2.
				int index= (int)GameClient.Client.ModGame.AiLevel+1;
				GameClient.Client.ModGame.AiLevel=(GameClient.AILEVEL)(index==3?0:index);
				textList[0].enabled= GameClient.Client.ModGame.AiLevel== GameClient.AILEVEL.SIMPLE; 
				textList[1].enabled= GameClient.Client.ModGame.AiLevel== GameClient.AILEVEL.NORMAL;
				textList[2].enabled= GameClient.Client.ModGame.AiLevel== GameClient.AILEVEL.HARD;
				break;
			}
			case SettingType.Set_OpenWaterWave:
			{
				GameClient.Client.ModGame.IsOpenWaterWave=!GameClient.Client.ModGame.IsOpenWaterWave;
				textList[0].enabled= GameClient.Client.ModGame.IsOpenWaterWave;
				textList[1].enabled= !GameClient.Client.ModGame.IsOpenWaterWave;
				break;	
			}
			}
		}
	}
}
