/*
 * Click handler that sends a pointer click to the main UI controller according to the configured
 * type: go back one menu, run the controller's dialog-closing action, or show the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace UI
{
    public class CommonBackButton : MonoBehaviour, IPointerClickHandler
    {
        public BackButtonType type = BackButtonType.Back;

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Any type value not listed here does nothing, since the switch has no default case.
            switch (this.type)
            {
                case BackButtonType.Back:
                    MainUIController.Instance.MenuBackButton();
                    break;
                case BackButtonType.CloseDialog:
                    MainUIController.Instance.CloseDialogButton();
                    break;
                case BackButtonType.BackToMain:
                    MainUIController.Instance.Show(MenuType.Main);
                    break;
            }
        }
    }
}
