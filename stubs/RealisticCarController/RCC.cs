// Stand-in for the Realistic Car Controller asset (RCC_*): a plain stand-in, not the asset's code.
// It holds what the project sets; the camera takes the player's car as its target.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public GameObject AllAudioSources;
}

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
    public Camera cam;
    public Transform Target { get; private set; }
    public void GetPlayerCar() => Target = playerCar;
}

public class RCC_UIController : MonoBehaviour { }
