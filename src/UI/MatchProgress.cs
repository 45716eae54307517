using GameClient;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// This class has no members.
    /// </summary>
    public class MatchProgress : MonoBehaviour
    {
    }
}
