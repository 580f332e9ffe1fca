// Stand-in for Unity's Standard Assets cross-platform input (and the project's modified Joystick):
// a small working replacement written from this project's calls. Virtual axes and buttons are real
// state; a button pressed by the host (SetButtonDown) reads as down in the next frame.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public class VirtualAxis
        {
            public string name { get; }
            public float GetValue { get; private set; }
            public VirtualAxis(string name) { this.name = name; }
            public void Update(float value) => GetValue = value;
        }

        class Button { public bool held; public int down = -1, up = -1; }

        static readonly Dictionary<string, VirtualAxis> axes = new Dictionary<string, VirtualAxis>();
        static readonly Dictionary<string, Button> buttons = new Dictionary<string, Button>();

        static Button Get(string name)
        {
            if (!buttons.TryGetValue(name, out Button b)) buttons[name] = b = new Button();
            return b;
        }

        public static void RegisterVirtualAxis(VirtualAxis axis) => axes[axis.name] = axis;
        public static float GetAxis(string name) => axes.TryGetValue(name, out VirtualAxis a) ? a.GetValue : 0f;
        public static bool GetButton(string name) => Get(name).held;
        public static bool GetButtonDown(string name) => Get(name).down == Time.frameCount;
        public static bool GetButtonUp(string name) => Get(name).up == Time.frameCount;
        public static void SetButtonDown(string name) { Button b = Get(name); b.held = true; b.down = Time.frameCount + 1; }
        public static void SetButtonUp(string name) { Button b = Get(name); b.held = false; b.up = Time.frameCount + 1; }
        /// <summary>Forgets every button (stand-in call for tests); registered axes stay.</summary>
        public static void ResetButtons() => buttons.Clear();
    }

    /// <summary>The on-screen stick: registers its two virtual axes.</summary>
    public class Joystick : MonoBehaviour
    {
        public string horizontalAxisName = "Horizontal";
        public string verticalAxisName = "Vertical";
        public static CrossPlatformInputManager.VirtualAxis m_HorizontalVirtualAxis;
        public static CrossPlatformInputManager.VirtualAxis m_VerticalVirtualAxis;

        public void CreateVirtualAxes()
        {
            m_HorizontalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(horizontalAxisName);
            CrossPlatformInputManager.RegisterVirtualAxis(m_HorizontalVirtualAxis);
            m_VerticalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(verticalAxisName);
            CrossPlatformInputManager.RegisterVirtualAxis(m_VerticalVirtualAxis);
        }
    }
}
