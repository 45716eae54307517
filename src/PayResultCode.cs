/*
 * Result codes for payment setup, payment outcome and waiting indicator changes.
 */
using UnityEngine;
using UI;

public enum PayResultCode
{
    None,
    NotSupport,
    PayInitSuccess,
    PayInitFailed,
    PaySuccess,
    PayFailed,
    ShowWaiting,
    CloseWaiting
}
