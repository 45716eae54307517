/*
 * Receives pointer clicks through Unity's IPointerClickHandler interface rather than
 * EventTriggerListener.
 */
using UnityEngine;
using UI;
using UnityEngine.EventSystems;

namespace UI
{
    public class LoginButton : MonoBehaviour,IPointerClickHandler
    {
        #region IPointerClickHandler implementation
        public void OnPointerClick (PointerEventData eventData)
        {
        }
        #endregion

        public void testOnClick()
        {

        }
    }
}
