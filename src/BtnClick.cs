using DG.Tweening;
using UnityEngine;

public class BtnClick : MonoBehaviour 
{

    public RectTransform tt;
    public float x;
    public float y;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void testClick(GameObject obj)
    {
        // Moves tt's anchored position to (x, y) over one second with a cubic ease-out.
        tt.DOAnchorPos(new Vector2(x, y), 1).SetEase(Ease.OutCubic);
    }
}
