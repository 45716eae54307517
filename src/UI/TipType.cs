/*
 * Enumerates kinds of UI tip, with None as zero and explicit consecutive values up to 7.
 */
using UnityEngine;
using UnityEngine.Serialization;
using TorleLia;
using UnityEngine.UI;

namespace UI 
{
    public enum TipType
    {
        None = 0,
        Notice = 1,
        Waiting = 2,
        Logo = 3,
        Shield = 4,
        Reward = 5,
        OutOfEndGame = 6,
        MoveTip = 7
    }
}
