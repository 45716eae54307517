/*
 * Forwards each frame to UFResource.Update with the current Time.time.
 */
using UnityEngine;

namespace Update.Resource
{
    internal class UFResRootScript : MonoBehaviour
    {
        private void Update()
        {
            UFResource.Update(Time.time);
        }
    }
}
