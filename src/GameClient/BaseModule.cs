using UnityEngine;
using TorleLia.Data.Json;

namespace GameClient
{
	/// <summary>
	/// Base for client modules; subclasses override InitData to do their setup.
	/// </summary>
	public class BaseModule : MonoBehaviour {
		// Use this for initialization
		void Start () {

		}
		public virtual void InitData()
		{

		}
		// Update is called once per frame
		void Update () {
		
		}
	}

}
