// Stand-in for Standard Assets' touch input (UnityStandardAssets.CrossPlatformInput): a touch button holds
// its axis value while pressed and releases it (back to 0) on pointer up.
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class AxisTouchButton : MonoBehaviour
    {
        public float axisValue = 1;
        public float value;

        public void OnPointerDown(PointerEventData data) => value = axisValue;
        public void OnPointerUp(PointerEventData data) => value = 0;
    }
}
