using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Cancel and confirm buttons for the play-with dialog. No handlers attached here.
    /// </summary>
    public class PlayWithDialog : MonoBehaviour
    {
        public Button cancel;
        public Button confirm;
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
