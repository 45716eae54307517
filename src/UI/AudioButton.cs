using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
	/// <summary>
	/// Plays audioName on click only when audioEvent is OnClick. With None the button stays silent.
	/// </summary>
	public class AudioButton : MonoBehaviour,IPointerClickHandler {
		/// <summary>
		/// 音效状态
		/// </summary>
		public AudioEvent audioEvent = AudioEvent.None;
		public AudioName  audioName;

		void Awake () {
		
		}
		
		// Use this for initialization
		void Start () {
		}
		
		
		/// <summary>
		/// 播放音频
		/// </summary>
		public void OnPointerClick (PointerEventData eventData) {
			if(audioEvent == AudioEvent.OnClick)
			{
				AudioController.Instance.SetAudio(audioName,AudioState.Play);
			}
		}



		public enum AudioEvent
		{
			None,
			/// <summary>
			/// 点击后
			/// </summary>
			OnClick 
		}
	}
}
