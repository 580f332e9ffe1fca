/*
 * Moves a bus around a loop of checkpoints. Only the client that owns its photon view drives it,
 * and only while its Health, if it has one, is alive; NextCheckPoint moves the target on and wraps
 * back to the first.
 */
using UnityEngine;

public class BusRP : Photon.MonoBehaviour
{
    public Transform[] CheckPoints;
    public float Speed = 8f;
    /// <summary>
    /// Recorded in Awake and not read anywhere in this class.
    /// </summary>
    [HideInInspector]
    public Vector3 startPos;
    [HideInInspector]
    public Quaternion startRot;
    private int currentCheckPoint;
    private Health s_Health;

    private void Awake()
    {
        startPos = transform.position;
        startRot = transform.rotation;
        s_Health = GetComponent<Health>();
    }

    // Drives on towards the current checkpoint; the waypoints' triggers move it on.
    private void FixedUpdate()
    {
        if (CheckPoints.Length == 0 || !photonView.isMine || (s_Health != null && s_Health.isDead))
        {
            return;
        }
        Vector3 target = CheckPoints[currentCheckPoint].position;
        // Skipped once the bus sits on the target, since LookRotation of a zero vector has no
        // direction.
        if (target != transform.position)
        {
            transform.rotation = Quaternion.LookRotation(target - transform.position);
        }
        transform.position = Vector3.MoveTowards(transform.position, target, Speed * Time.deltaTime);
    }

    public void NextCheckPoint()
    {
        // Wraps around: with four checkpoints, index 3 goes back to 0.
        currentCheckPoint = (currentCheckPoint + 1) % CheckPoints.Length;
    }
}
