/*
 * Rotates pos by rotate degrees per second, so the default turns once per second about z.
 */
using UnityEngine;

namespace UI
{
    public class RotateLoop : MonoBehaviour
    {
        public Transform pos;
        public Vector3 rotate = new Vector3(0,0,-360);

        void Update()
        {
            pos.Rotate(rotate * Time.deltaTime);
        }
    }
}
