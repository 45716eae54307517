/*
 * Settings for automatic pool clearing and logging; time values are seconds compared against
 * Time.time.
 */
using UnityEngine;

namespace Update.Resource
{
    internal class UFResourceConfig
    {
        public bool AutoClearResourcePool = false;
        public float ClearResourcePoolTimePeriod = 30f;
        public bool IsDebugLog = true;
        public float ResourceObjectToBeClearedThreshholdTime = 30f;
    }
}
