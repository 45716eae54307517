/*
 * Forwards Unity pointer clicks on a GameObject to a delegate field, passing the clicked object;
 * GetListener reuses a component already on the object, so repeated calls share one delegate,
 * where = replaces the handlers and += adds one.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    /// <summary>
    /// 点击转发：按钮在代码里通过 GetListener 挂上本组件，点击时以按钮物体调用 onPointerClick
    /// </summary>
    public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
    {
        public delegate void UIDelegate(GameObject go);

        public UIDelegate onPointerClick;

        public static EventTriggerListener GetListener(GameObject go)
        {
            EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
            if (listener == null)
            {
                listener = go.AddComponent<EventTriggerListener>();
            }
            return listener;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (onPointerClick != null)
            {
                onPointerClick(gameObject);
            }
        }
    }
}
