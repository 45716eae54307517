/*
 * Moves this RectTransform 30 units down when ads are removed and the screen is relatively short,
 * always measured from the position cached in Awake.
 */
using UnityEngine;
using GameClient;

namespace UI
{
	public class GameBtnGroupAdapt : MonoBehaviour {

		RectTransform rt;
		Vector2 sourceAnchorPosition;
		
		void Awake () {
			
			rt = GetComponent<RectTransform>();
			sourceAnchorPosition = rt.anchoredPosition;
		}
		
		void OnEnable()
		{
			if (Client.ModAds.RemoveAds)
            {
                // Cast first to avoid integer division; 1536x2048 gives 1.33 and shifts, 1080x1920
                // gives 1.78 and does not.
                float rate = (float)Screen.height / Screen.width * 1f;
                if (rate <= 1.55f)
                {
					rt.anchoredPosition = new Vector2(sourceAnchorPosition.x,sourceAnchorPosition.y - 30);
                }
			}
		}
	}
}
