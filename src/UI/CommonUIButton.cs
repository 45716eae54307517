/*
 * Click handler that opens a UI screen through the main UI controller. uiType chooses the
 * category, and with it which one of the four enum fields gives the target to show.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using HeavyDutyInspector;

namespace UI
{
    public class CommonUIButton : MonoBehaviour, IPointerClickHandler
    {
        public UIType uiType;

        [HideConditional("uiType", new int[] { (int)UIType.Menu })]
        public MenuType menu;
        [HideConditional("uiType", new int[] { (int)UIType.Dialog })]
        public DialogType dialog;
        [HideConditional("uiType", new int[] { (int)UIType.Load })]
        public LoadType load;
        [HideConditional("uiType", new int[] { (int)UIType.Tip })]
        public TipType tip;
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Each case calls Show with a different enum field, so only the field for the chosen
            // category matters; e.g. with uiType Dialog the dialog value is shown and menu, load
            // and tip are ignored.
            switch (this.uiType)
            {
                case UIType.Menu:
                    MainUIController.Instance.Show(menu);
                    break;
                case UIType.Dialog:
                    MainUIController.Instance.Show(dialog);
                    break;
                case UIType.Load:
                    MainUIController.Instance.Show(load);
                    break;
                case UIType.Tip:
                    MainUIController.Instance.Show(tip);
                    break;
                // Any other uiType value is ignored.
                default:
                    break;
            }
        }
    }
}
