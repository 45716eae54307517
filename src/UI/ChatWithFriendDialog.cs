using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Chat window fields only. No behaviour is attached yet.
    /// </summary>
    public class ChatWithFriendDialog : MonoBehaviour
    {
        public FriendItem topPanel;
        public Transform chatList;
        public InputField chatInput;
        public Button sendButton;
        public Button closeButton;
	    // Use this for initialization
	    void Start () {
		
	    }
	
	    // Update is called once per frame
	    void Update () {
		
	    }
    }
}
