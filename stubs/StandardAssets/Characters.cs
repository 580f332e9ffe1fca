// Stand-in for Unity's Standard Assets cameras, first-person controller, aeroplane and image
// effects: small replacements written from this project's calls. Cameras follow their target; the
// first-person controller jumps when m_Jump is set; the rest hold what is set.
using System;
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public abstract class AbstractTargetFollower : MonoBehaviour
    {
        public Transform Target;
        public void SetTarget(Transform newTransform, bool autoTarget) => Target = newTransform;
        protected virtual void LateUpdate()
        {
            if (Target) transform.position = Target.position;
        }
    }

    public class FreeLookCam : AbstractTargetFollower { }

    public class AutoCam : AbstractTargetFollower
    {
        public Transform Pivot;
    }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
    [Serializable]
    public class MouseLook
    {
        public float XSensitivity = 2f;
        public float YSensitivity = 2f;
    }

    public class RigidbodyFirstPersonController : MonoBehaviour
    {
        public Camera cam;
        public MouseLook mouseLook = new MouseLook();
        public bool m_Jump;
        /// <summary>True after a jump started (stand-in record: there is no gravity to land with).</summary>
        public bool Jumping;
        [HideInInspector] public Rigidbody m_RigidBody;
        [HideInInspector] public CapsuleCollider m_Capsule;

        void Awake()
        {
            m_RigidBody = GetComponent<Rigidbody>();
            m_Capsule = GetComponent<CapsuleCollider>();
        }

        void FixedUpdate()
        {
            if (!m_Jump) return;
            Jumping = true;
            m_Jump = false;
        }
    }
}

namespace UnityStandardAssets.Vehicles.Aeroplane
{
    public class AeroplaneController : MonoBehaviour { }
    public class AeroplaneUserControl2Axis : MonoBehaviour { public bool InHeli; }
    public class AeroplaneAudio : MonoBehaviour { }
}

namespace UnityStandardAssets.ImageEffects
{
    public class DepthOfFieldDeprecated : MonoBehaviour { }
    public class ScreenSpaceAmbientOcclusion : MonoBehaviour { }
    public class BloomOptimized : MonoBehaviour { }
}
