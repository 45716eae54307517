using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GameClient;



namespace UI
{
	public class BtnEndGameItem : MonoBehaviour,IPointerClickHandler
	{
		
		// Use this for initialization
		void Start () 
		{
		}
		// Update is called once per frame
		void Update () 
		{
		
		}


		/// <summary>
		/// Empty body, so clicks reach this handler and do nothing.
		/// </summary>
		public void OnPointerClick (PointerEventData eventData) 
		{
		}


	}
}
