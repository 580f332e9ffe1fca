/*
 * Each LateUpdate, after targets have moved, snaps to the target's position and copies only its
 * yaw, so pitch and roll stay level.
 */
using UnityEngine;

public class FollowTargetCamera : MonoBehaviour
{
    public Transform Target;
    public Camera m_CameraHeli;

    private void LateUpdate()
    {
        if (Target == null)
        {
            return;
        }
        transform.position = Target.position;
        transform.rotation = Quaternion.Euler(0, Target.eulerAngles.y, 0);
    }
}
