/*
 * Clicking this object returns to the main menu through the static MainMenuBoard instance and
 * plays the button click sound.
 */
using UnityEngine;

namespace UI
{
    public class MainMenuShield : MonoBehaviour
    {
        void Awake()
        {
            EventTriggerListener.GetListener(this.gameObject).onPointerClick = OnPointerClick;
        }
        public void OnPointerClick(GameObject go)
        {
            MainMenuBoard.instance.ShowMainMenu();
            AudioController.Instance.SetAudio(AudioName.Audio_BtnClick, AudioState.Play);
        }
    }

}
