/*
 * Loads the "MainMenuEff" prefab from Resources and parents copies under this object at local
 * position zero and unit scale. ShowLeaf and HideLeaf share one cached copy and toggle its active
 * state, while ShowBirdAndSmoke adds a new copy on each call.
 */
using UnityEngine;

public class MenuEffectRoot : MonoBehaviour {

	public static MenuEffectRoot instance;
	private GameObject leafObject;

	void Awake () {
		// The static field points at whichever MenuEffectRoot ran Awake most recently.
		instance = this;

        leafObject = null;
	}
    
    void Start () {
	}
	
	public void ShowLeaf()
    {
        // The first call instantiates and parents the prefab. Later calls only reactivate the
        // cached object, so repeated calls reuse one copy.
        if(leafObject == null) {
            var prefab = Resources.Load<GameObject>("MainMenuEff");
            leafObject = GameObject.Instantiate(prefab);
            leafObject.transform.parent = this.transform;
            leafObject.transform.localPosition = Vector3.zero;
            leafObject.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else {
            leafObject.SetActive(true);
        }
    }
    public void HideLeaf()
    {
        if(leafObject != null) {
            leafObject.SetActive(false);
        }
    }

	public void ShowBirdAndSmoke()
	{
		// Unlike ShowLeaf, each call creates a new copy that is not stored, so HideLeaf cannot
		// hide it.
		var prefab = Resources.Load<GameObject>("MainMenuEff");
		var eff = GameObject.Instantiate(prefab);
		eff.transform.parent = this.transform;
		eff.transform.localPosition = Vector3.zero;
		(eff.transform as RectTransform).anchoredPosition = Vector2.zero;
		eff.transform.localScale = new Vector3(1f, 1f, 1f);
	}
}
