using UnityEngine;

namespace GameClient{
	/// <summary>
	/// Hides its GameObject as soon as it wakes, so the object starts inactive.
	/// </summary>
	public class AutoDisableGameObject : MonoBehaviour {
		// Use this for initialization
		void Awake () {

			this.gameObject.SetActive(false);
		}
	}
}
