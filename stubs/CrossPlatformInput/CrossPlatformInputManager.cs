// Stand-in for Unity Standard Assets' CrossPlatformInputManager: the virtual axes and buttons that on-screen controls set.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, int> buttons = new Dictionary<string, int>();

        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static bool GetButton(string name) { return buttons.ContainsKey(name); }
        /// <summary>True in the frame after the button went down.</summary>
        public static bool GetButtonDown(string name) { return buttons.TryGetValue(name, out int frame) && frame == Time.frameCount; }
        public static void SetButtonDown(string name) { buttons[name] = Time.frameCount + 1; }
        public static void SetButtonUp(string name) { buttons.Remove(name); }
    }
}
