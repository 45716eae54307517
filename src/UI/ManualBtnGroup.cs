/*
 * Keeps the five manual-play buttons consistent: Begin and End set the states for the first and
 * last positions, Forward and Back re-enable the buttons for the direction just left, and the
 * remaining methods pass through to the auto button. Other code reaches it through the static
 * instance assigned in Awake.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using GameClient;

namespace UI
{
	public class ManualBtnGroup : MonoBehaviour {

		public static ManualBtnGroup instance;
		
		public BtnManualBegin btnBegin;
		public BtnManualEnd btnEnd;
		public BtnManualBack btnBack;
		public BtnManualForward btnForward;
		public BtnManualAuto btnAuto;
		
		void Awake(){
			
			instance = this;
		}
		
		public void Begin(){
			// At the first position stepping back is off, stepping forward and auto play are on,
			// and any running auto play is stopped.
			btnBegin.EnableBtn(false);
			btnBack.EnableBtn(false);
			btnEnd.EnableBtn(true);
			btnForward.EnableBtn(true);
			btnAuto.StopAutoPlay();
			btnAuto.EnableBtn(true);

		}
		
		public void End(){
			btnBegin.EnableBtn(true);
			btnBack.EnableBtn(true);
			btnEnd.EnableBtn(false);
			btnForward.EnableBtn(false);
			// At the last position nothing can move forward, so auto play is stopped and its
			// button disabled.
			btnAuto.StopAutoPlay();
			btnAuto.EnableBtn(false);
			
			
		}
		
		public void Forward(){
			// Only enables; buttons for the other direction keep whatever state they had.
			btnBack.EnableBtn(true);
			btnBegin.EnableBtn(true);
			btnAuto.EnableBtn(true);
		}
		
		public void Back(){
			btnForward.EnableBtn(true);
			btnEnd.EnableBtn(true);
			btnAuto.EnableBtn(true);
		}
		
		public void AutoPlay(){
			
			btnAuto.AutoPlay();
			
		}
		
		/// <summary>
		/// The auto button's state is left untouched here.
		/// </summary>
		public void DisAbleMoveBtn(){
			btnBegin.EnableBtn(false);
			btnBack.EnableBtn(false);
			btnEnd.EnableBtn(false);
			btnForward.EnableBtn(false);
		}
		
		public void StopAutoPlay(){
			
			btnAuto.StopAutoPlay();
			
		}
		
		public bool IsAuto(){
			
			if(btnAuto.IsAuto)
				return true;
			else
				return false;
		}
		
		public void ShowAllMoveBtn(){
			btnBegin.EnableBtn(true);
			btnBack.EnableBtn(true);
			btnEnd.EnableBtn(true);
			btnForward.EnableBtn(true);
		}
		
		
	}
}
