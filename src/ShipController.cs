/*
 * Steers a ship on each physics step from the shared ShipContollerAxis input: x turns it and y
 * sets its forward speed.
 */
using UnityEngine;

public class ShipController : MonoBehaviour
{
    public float Speed = 12f;
    public float TurnSpeed = 40f;
    private Rigidbody m_Rigidbody;

    private void Awake()
    {
        m_Rigidbody = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        ShipContollerAxis axis = ShipContollerAxis.Instance;
        if (axis == null)
        {
            return;
        }
        transform.rotation = transform.rotation * Quaternion.Euler(0, axis.x * TurnSpeed * Time.deltaTime, 0);
        // Velocity is replaced on every step, vertical part included; for example, a y of 0.5 at
        // Speed 12 gives 6 units per second.
        m_Rigidbody.velocity = transform.forward * axis.y * Speed;
    }
}
