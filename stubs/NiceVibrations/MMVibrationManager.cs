// Plain stand-in for the phone's vibration plug-in (MoreMountains.NiceVibrations): it logs the
// haptic type it is asked for; no device vibrates.
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { Success, Failure, MediumImpact }

    public static class MMVibrationManager
    {
        public static void Haptic(HapticTypes type)
        {
            Debug.Log("Haptic " + type);
        }
    }
}
