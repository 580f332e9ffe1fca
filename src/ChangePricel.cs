/*
 * Swaps the crosshair for a sniper scope overlay and narrows the camera's field of view while
 * zoomed.
 */
using UnityEngine;

public class ChangePricel : MonoBehaviour
{
    public GameObject Pricel;
    public GameObject SniperScope;
    public Camera m_Camera;
    public float ZoomFieldOfView = 15f;
    private float normalFieldOfView = 60f;

    private void Awake()
    {
        if (m_Camera != null)
        {
            // Keeps the camera's own field of view so that unzooming restores it; 60 is used only
            // when no camera is assigned.
            normalFieldOfView = m_Camera.fieldOfView;
        }
    }

    public void AWPZoom(bool zoom)
    {
        SniperScope.SetActive(zoom);
        Pricel.SetActive(!zoom);
        m_Camera.fieldOfView = zoom ? ZoomFieldOfView : normalFieldOfView;
    }
}
