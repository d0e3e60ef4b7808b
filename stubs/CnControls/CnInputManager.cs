// Stand-in for CnControls' CnInputManager: the touch axes that its on-screen controls set.
using System.Collections.Generic;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
    }
}
