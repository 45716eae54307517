/*
 * Static facade that forwards Show requests to MainUIController.Instance, with one overload each
 * for TipType, LoadType, MenuType and DialogType.
 */
using UnityEngine;

namespace UI
{
    public class UIManager : MonoBehaviour
    {
        /// <summary>
        /// Checked on every Show call. When no MainUIController instance exists, it logs an error
        /// and the request is dropped rather than queued.
        /// </summary>
        static bool IsMainUI
        {
            get
            {
                if (MainUIController.Instance == null)
                {
                    Debug.LogError("****** UIRoot is null ******");
                    return false;
                }
                return true;
            }
        }

        public static void Show(TipType _type)
        {
            if (IsMainUI)
            {
                MainUIController.Instance.Show(_type);
            }
        }

        public static void Show(LoadType _type)
        {
            if (IsMainUI)
            {
                MainUIController.Instance.Show(_type);
            }
        }

        public static void Show(MenuType _type)
        {
            if (IsMainUI)
            {
                MainUIController.Instance.Show(_type);
            }
        }

        public static void Show(DialogType _type)
        {
            if (IsMainUI)
            {
                MainUIController.Instance.Show(_type);
            }
        }

    }
}
