/*
 * Three small helpers: a serializable record holding one id, a UnityEvent that carries a name, and
 * float equality through Mathf.Approximately.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class WidgetData
{
    public int Id;
}

/// <summary>An event the HUD raises by name (CarParkUICtrl.OnTriggerTipEvent).</summary>
[Serializable]
public class TipEvent : UnityEvent
{
    public string eventName;
}

namespace ExtensityMethodLibrary
{
    public static class FloatExtension
    {
        public static bool FloatEqule(this float a, float b)
        {
            return UnityEngine.Mathf.Approximately(a, b);
        }
    }
}
