/*
 * Tracks which tip types are showing and toggles every item of every container whose type matches.
 * ShowTip removes the type before appending it, so showing a tip that is already up moves it to
 * the end, and GetRootTipType reports that last one, or None when the list is empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 提示根：按类型显隐 TipContainer 里的物体。物体上的 TipFadeAction 在显示时淡入淡出，结束后调用 CloseTip。
    /// </summary>
    public class TipRootController : MonoBehaviour
    {
        public static TipRootController instance;

        public TipContainer[] tips = new TipContainer[0];

        // 正在显示的提示，最后一个在最上层
        private List<TipType> shownTips = new List<TipType>();

        void Awake()
        {
            instance = this;
        }

        public void ShowTip(TipType type)
        {
            shownTips.Remove(type);
            shownTips.Add(type);
            SetTipActive(type, true);
        }

        public void CloseTip(TipType type)
        {
            shownTips.Remove(type);
            SetTipActive(type, false);
        }

        public TipType GetRootTipType()
        {
            return shownTips.Count > 0 ? shownTips[shownTips.Count - 1] : TipType.None;
        }

        void SetTipActive(TipType type, bool active)
        {
            foreach (TipContainer tip in tips)
            {
                if (tip.type == type)
                {
                    foreach (GameObject item in tip.items)
                    {
                        // Several containers may share a type; all of them are switched.
                        item.SetActive(active);
                    }
                }
            }
        }
    }
}
