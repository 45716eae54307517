/*
 * Button that quits the application on click, hooking that click through EventTriggerListener in
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class BtnExitGame : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {
            EventTriggerListener.GetListener(gameObject).onPointerClick = onPointerClick;
        }

        void onPointerClick(GameObject go)
        {
            Application.Quit();
        }
    }
}
