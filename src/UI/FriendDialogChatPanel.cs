using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// Holds the play-with and player-info buttons. No logic is attached.
    /// </summary>
    public class FriendDialogChatPanel : MonoBehaviour
    {
        public Button PlayWithFriendButton;
        public Button GetPlayerInfoButton;
	    // Use this for initialization
	    void Start () {
		
	    }
	
	    // Update is called once per frame
	    void Update () {
		
	    }
    }
}
