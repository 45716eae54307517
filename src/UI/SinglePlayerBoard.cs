using GameClient;
using UI;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Hides the banner whenever the single-player board is shown.
    /// </summary>
    public class SinglePlayerBoard : MonoBehaviour
    {
        void OnEnable()
        {
            Client.ModAds.HideBanner();
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
