/*
 * An empty class whose name hides UnityEngine.ScreenCapture inside namespace UI.
 */
using UnityEngine;


namespace UI
{
    public class ScreenCapture
    {
    }
}
