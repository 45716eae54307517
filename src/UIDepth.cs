/*
 * Applies order as a sorting order once, in Start. For UI, it adds a Canvas if none exists and
 * overrides its sorting. Otherwise, it sets every child renderer's sortingOrder.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour
{
    public int order;
    public bool isUI = true;

    void Start()
    {
        if (isUI)
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
            }
            // Without this, a nested canvas inherits its parent's sorting and sortingOrder has no
            // effect.
            canvas.overrideSorting = true;
            canvas.sortingOrder = order;
        }
        else
        {
            Renderer[] renderes = GetComponentsInChildren<Renderer>();
            foreach (Renderer r in renderes)
            {
                r.sortingOrder = order;
            }
        }
    }
}
