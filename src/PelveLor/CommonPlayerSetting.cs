/*
 * Applies player-wide settings once on Awake: it sets the application's target frame rate and,
 * when neverSleep is on, keeps the screen from sleeping.
 */
using UnityEngine;

namespace PelveLor
{
    public class CommonPlayerSetting : MonoBehaviour
    {
        public int targetFrameRate = 60;

        public bool neverSleep = true;

        void Awake()
        {
            Application.targetFrameRate = this.targetFrameRate;
            if (neverSleep)
            {
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
            }
        }
    }
}
