/*
 * Plays UI effects by name. Each EffectType is turned into its enum name; on first use, the prefab
 * of that name is loaded from Resources and instantiated under this object. Its ShowEffect is then
 * cached in effectDic for later plays.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
	public class EffectManager : MonoBehaviour
	{
		public static EffectManager instance;
	
		public Dictionary<string,ShowEffect> effectDic = new Dictionary<string, ShowEffect>();

		// Use this for initialization
		void Awake ()
		{
			instance = this;
		}

		void Start ()
		{
		}

		ShowEffect LoadEffect(string pName)
	 	{
			GameObject effect = Resources.Load<GameObject>(pName);
			GameObject effectObj = Instantiate(effect);
			effectObj.transform.SetParent(this.transform);
			((RectTransform)effectObj.transform).localScale = new Vector3(1,1,1);
			ShowEffect showEffect =	effectObj.GetComponent<ShowEffect>();
			// Dictionary.Add throws on a duplicate key, so LoadEffect may run only for names not
			// yet cached, which PlayEffect checks first.
			effectDic.Add(pName, showEffect);
			return showEffect;
		}
		/// <summary>
		/// A cached effect is replayed; an uncached one is loaded, cached and then played.
		/// </summary>
		public void PlayEffect(EffectType type)
		{
			if(effectDic.ContainsKey(type.ToString()))
			{
				ShowEffect load = effectDic[type.ToString ()];
                load.Show(true);
			}
			else
			{
				var showEffect = LoadEffect(type.ToString ());
                showEffect.Show(true);
			}
		}
		public void PlayEffect(EffectType type,Vector2 point)
		{
			if(effectDic.ContainsKey(type.ToString()))
			{
				ShowEffect load = effectDic[type.ToString ()];
			}
		}
	}
}
