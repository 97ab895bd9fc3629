// Stand-in for Unity's Standard Assets: the camera image effects (behaviours that keep `enabled`,
// no rendering) and the cross-platform input (axes the host or a joystick feeds).
// Written from the game's calls; not Unity's code.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace UnityStandardAssets.ImageEffects
{
    public class EdgeDetection : MonoBehaviour { }
    public class Antialiasing : MonoBehaviour { }
    public class MotionBlur : MonoBehaviour { }
    public class Blur : MonoBehaviour { }
    public class Bloom : MonoBehaviour { }
    public class SunShafts : MonoBehaviour { }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : Input.GetAxis(name);
        /// <summary>The host, or a joystick, sets a virtual axis.</summary>
        public static void SetAxis(string name, float v) { axes[name] = v; }
        public static void ClearAxes() { axes.Clear(); }
    }

    // An on-screen stick: dragged from its start position, it feeds Horizontal and Vertical in -1..1.
    public class Joystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        public int MovementRange = 100;
        public string horizontalAxisName = "Horizontal", verticalAxisName = "Vertical";
        Vector3 start;

        void OnEnable() { start = transform.position; }
        public void changeInitPos(Vector3 pos) { start = pos; }

        public void OnPointerDown(PointerEventData data) { }
        public void OnDrag(PointerEventData data)
        {
            Vector3 d = new Vector3(data.position.x, data.position.y) - start;
            if (d.magnitude > MovementRange) d = d.normalized * MovementRange;
            transform.position = start + d;
            CrossPlatformInputManager.SetAxis(horizontalAxisName, d.x / MovementRange);
            CrossPlatformInputManager.SetAxis(verticalAxisName, d.y / MovementRange);
        }
        public void OnPointerUp(PointerEventData data)
        {
            transform.position = start;
            CrossPlatformInputManager.SetAxis(horizontalAxisName, 0);
            CrossPlatformInputManager.SetAxis(verticalAxisName, 0);
        }
    }
}
