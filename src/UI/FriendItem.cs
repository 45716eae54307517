using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Friend row display fields on a CommonUIButton. Empty lifecycle methods.
    /// </summary>
    public class FriendItem : CommonUIButton
    {
        public Image headerIcon;
        public Image stateLight;
        public Transform chatPanel;
        public Text level;
        public Text nickName;
        public Text stateText;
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
