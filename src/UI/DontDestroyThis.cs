/*
 * Marks its GameObject in Awake so that scene loads don't destroy it.
 */
using UnityEngine;

namespace UI
{
    public class DontDestroyThis : MonoBehaviour
    {
        void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

    }
}
