/*
 * Finds the parent Canvas in Awake, then in Start logs the canvas's Camera component and this
 * object's position and converts that position into canvas-local coordinates.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GetUIPosition : MonoBehaviour {
    private Canvas canvas;
	// Use this for initialization
    void Awake()
    {
        canvas = GetComponentInParent<Canvas>();
    }
	void Start () {
        Debug.Log(canvas.GetComponent<Camera>());
        Debug.Log(transform.position.ToString());
        Vector2 pos;
       if (RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform,transform.position,canvas.GetComponent<Camera>(),out pos))
       {

       }
	}
}
