/*
 * Exposes the most recently awakened HUDRoot through the static ins field.
 */
using UnityEngine;

namespace UI
{
    public class HUDRoot : MonoBehaviour
    {
        public static HUDRoot ins;

        private void Awake()
        {
            ins = this;
        }
	}
}
