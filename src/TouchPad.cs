/*
 * Turns pointer drags on a UI element into two virtual input axes. OnPointerDown and OnDrag store
 * the latest pointer delta and the frame it arrived on, and OnPointerUp zeroes it. Each Update
 * clears a delta that is more than two frames old, scales it and pushes it into the axes.
 * CreateVirtualAxes must run before the first Update, because the axes it fills are used there.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;

public class TouchPad : Photon.MonoBehaviour, IPointerDownHandler, IEventSystemHandler, IPointerUpHandler, IDragHandler
    {

        // Назнвание оси
        public string horizontalAxisName = "Mouse X"; 
        // ось
        public string verticalAxisName = "Mouse Y";
        public float MaxY = 14;
        [HideInInspector]
        public bool NowTouch;
        public float x;
        public float y;
        bool drag;
        int lastDragFrameNumber;

        /// <summary>
        /// Static, so these are shared by all instances, and the last CreateVirtualAxes call
        /// decides which axes are updated.
        /// </summary>
        public static CrossPlatformInputManager.VirtualAxis m_HorizontalVirtualAxis;
        public static CrossPlatformInputManager.VirtualAxis m_VerticalVirtualAxis;

        

        public void CreateVirtualAxes()
        {
            // горизонт
            m_HorizontalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(horizontalAxisName);
            CrossPlatformInputManager.RegisterVirtualAxis(m_HorizontalVirtualAxis);
            // вертикаль
            m_VerticalVirtualAxis = new CrossPlatformInputManager.VirtualAxis(verticalAxisName);
            CrossPlatformInputManager.RegisterVirtualAxis(m_VerticalVirtualAxis);

        }

        public void OnDrag(PointerEventData eventData)
        {
            drag = true;
            Vector3 delta = eventData.delta;
            x = delta.x;
            y = delta.y;
            lastDragFrameNumber = Time.renderedFrameCount;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            drag = false; 
            x = 0; // если корает мышки нету тогда смещение равно 0
            y = 0;
        }

        /// <summary>
        /// Feeds the press position's delta through OnDrag so the axes respond on the first frame.
        /// </summary>
        public void OnPointerDown(PointerEventData eventData)
        {
            drag = true;
            OnDrag(eventData);
        }

        private void Update()
        {
            // OnDrag fires only when the pointer moves, so a held but still pointer would
            // otherwise repeat its last delta. For example, a delta from frame 100 is zeroed at
            // frame 103, because 100 < 103 - 2.
            if (drag && lastDragFrameNumber < Time.renderedFrameCount - 2)
            {
                x = 0;
                y = 0;
            }
            UpdateVirtualAxes(new Vector3(x, y, 0));    
        }

        private void UpdateVirtualAxes(Vector3 value)
        {
            // Scales the delta by 0.1, so a 20-pixel drag gives an axis value of 2.
            value = value * 0.01f * 10;
            m_HorizontalVirtualAxis.Update(value.x);
            m_VerticalVirtualAxis.Update(value.y);
        }

        private void OnDisable()
        {

        }
}
