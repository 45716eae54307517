/*
 * Makes a UI element follow the mouse: each frame the cursor's screen position is converted into
 * the parent canvas's local space through the canvas's world camera and written as the element's
 * anchored position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SetPoint : MonoBehaviour {

    private RectTransform rectTransform;
    private Canvas canvas;
    void Awake()
    {
        canvas = gameObject.GetComponentInParent<Canvas>();
    }
	// Use this for initialization
	void Start () {

        rectTransform = transform as RectTransform;
       
	}
	
	// Update is called once per frame
	void Update () {

        Vector2 pos;
        if (RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, Input.mousePosition, canvas.worldCamera, out pos))
        {
            rectTransform.anchoredPosition = pos;
        }
	}
}
