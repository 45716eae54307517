using UnityEngine;
using UnityEngine.EventSystems;

namespace UI
{
    public class TipBackGround_Back : MonoBehaviour, IPointerClickHandler
    {
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
        /// <summary>
        /// Tapping the background closes whichever tip the controller reports as the root tip.
        /// </summary>
        public void OnPointerClick(PointerEventData peData)
        {
            TipRootController.instance.CloseTip(TipRootController.instance.GetRootTipType());
        }

    }
}
