/*
 * Enumerates UI categories, implicitly numbered upward from None at zero.
 */
using UnityEngine;
using TorleLia;

namespace UI
{
    public enum UIType
    {
        None,
        Tip,
        Load,
        Menu,
        Dialog
    }
}
