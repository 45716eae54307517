/*
 * Applies an online JSON configuration to the ad, game and plugin modules once the client has
 * finished initialising.
 */
using UnityEngine;
using System.Collections;
using TorleLia.Data.Json;

namespace GameClient
{
	public class ConfigAds : MonoBehaviour {
		
		private IEnumerator SetConfigData(string jsonConfig)
		{
			// Waits on Client.Instance.Inited so the modules exist before their properties are
			// assigned; the ModAds setters also persist each changed value.
			yield return Client.Instance.Inited;
			var json = JObject.Parse (jsonConfig);
			Client.ModAds.InterCount = json["interCount"].AsInt();
			Client.ModAds.AdmobBanRate = json["admobBanRate"].AsFloat();
			Client.ModAds.AdmobInterRate = json["admobInterRate"].AsFloat();
			Client.ModAds.VungleVideoRate = json["vungleVideoRate"].AsFloat();
			
			Client.ModGame.GameVersion = json["gameVersion"].AsString();
			Client.ModGame.MinVersion = json["minVersion"].AsString();
			Client.ModGame.IsDiaplayRate = json["displayrateme"].AsBool();
			
			Client.ModGame.IsDiaplayRate = json["displayrateme"].AsBool ();
			Client.ModPlugin.CyveZoUpdateUrl = json["xiaoxiupdateurl"].AsString();
		}
		
		public void UpdateOnlineConfig(string jsonConfig)
		{
			StartCoroutine (SetConfigData (jsonConfig));
		}
	}	
}
