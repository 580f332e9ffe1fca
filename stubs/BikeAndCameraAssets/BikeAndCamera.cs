// Stand-in for the bike and camera store assets (BikeAnimation, BikeCamera, CameraDrag): plain
// stand-ins, not the assets' code. They hold what the project sets.
using UnityEngine;

public class BikeAnimation : MonoBehaviour
{
    public Transform[] IKPoints;
    public float RestTime;
    public GameObject myBike;
    public AudioClip crashSound;
    public Transform eventPoint;
}

public class BikeCamera : MonoBehaviour
{
    public Transform target;
}

public class CameraDrag : MonoBehaviour
{
    public Transform TargetLookAt;
    public Camera cam;
}
