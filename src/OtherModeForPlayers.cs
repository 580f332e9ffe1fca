/*
 * Runs only on the locally owned player and turns contact with tagged level pieces into jump
 * state. Start removes the component from remote copies. Touching a JumpBlock briefly hides that
 * block, then sets the rigidbody controller's jump flag and the animator's Jump_b. Entering an
 * UnJumpBlock trigger clears both again. Hitting the object named ShieldFieldDM sends a TakeDamage
 * RPC to every client. Jump and UnJump run through Invoke, so only the most recently scheduled of
 * the two takes effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OtherModeForPlayers : MonoBehaviour {

    /// <summary>
    /// Filled in Start and read by every handler, so the object must also carry a PlayerSetup.
    /// </summary>
    private PlayerSetup playerSetupl;
    public List<GameObject> jumpCollider = new List<GameObject>();
    private void Start()
    {
        playerSetupl = GetComponent<PlayerSetup>();
        if (!playerSetupl.photonView.isMine)
        {
            Destroy(this);
        }
    }

    private void OnCollisionEnter(Collision collider)
    {
        if (collider.gameObject.tag == "JumpBlock")
        {
            if (playerSetupl.photonView.isMine || Manager.Instance.single)
            {
                StartCoroutine("SetActiveObject", collider.gameObject);
                // Cancels a pending UnJump or Jump so that two quick contacts cannot leave an
                // older call running after the newer one.
                CancelInvoke();
                Invoke("Jump", .01f);
            }
        }
        else
        {
            if (collider.gameObject.name == "ShieldFieldDM")
            {
                if (playerSetupl.photonView.isMine || Manager.Instance.single)
                {
                    // Sent to all clients with a damage amount of 500 and a zero vector as the
                    // second argument.
                    playerSetupl.photonView.RPC("TakeDamage", PhotonTargets.All, 500f, Vector3.zero);
                }
            }
        }
    }

    private void OnTriggerEnter(Collider collider)
    {
        Debug.Log("Дотронулся");
        if (collider.gameObject.tag == "UnJumpBlock")
        {
            CancelInvoke();
            Invoke("UnJump", .01f);
        }
    }

    private void Jump()
    {
        playerSetupl.s_RigidibodyFPSController.m_Jump = true;
        playerSetupl.anim.SetBool("Jump_b", true);
    }

    private void UnJump()
    {
        playerSetupl.s_RigidibodyFPSController.m_Jump = false;
        playerSetupl.anim.SetBool("Jump_b", false);
    }

    /// <summary>
    /// Waits 0.15 seconds, hides the touched block for one second, then shows it again. During that
    /// second it cannot trigger another jump.
    /// </summary>
    private IEnumerator SetActiveObject(GameObject obj)
    {
        yield return new WaitForSeconds(.15f);
        obj.gameObject.SetActive(false);
        yield return new WaitForSeconds(1f);
        obj.SetActive(true);
    }
}
