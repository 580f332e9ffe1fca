/*
 * Lets the player carry and delete items by aiming the camera. While Fire is held, the first free
 * Item-layer object hit within TakeDistance is claimed and kept HoldDistance in front of the
 * camera; releasing Fire drops it. Holding Delete with nothing carried flags the aimed item in
 * m_delObject. The item is destroyed once CanvasDelObj is full; this class never raises that fill,
 * it only resets it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerGravyGun : MonoBehaviour
{
    public Image CanvasDelObj;
    [HideInInspector]
    public bool m_delObject;
    public float TakeDistance = 15f;
    public float HoldDistance = 4f;

    private PlayerSetup s_PlayerSetup;
    private ItemFunctions m_TakeObject;
    private int ItemMask;

    private void Awake()
    {
        s_PlayerSetup = GetComponent<PlayerSetup>();
        // Rays only see colliders on the Item layer.
        ItemMask = LayerMask.GetMask("Item");
    }

    public void UpdateGravyGun()
    {
        Transform cam = s_PlayerSetup.m_Camera.transform;
        if (CrossPlatformInputManager.GetButton("Fire"))
        {
            if (m_TakeObject == null)
            {
                ItemFunctions item = ItemInFront(cam);
                if (item != null && !item.m_Take)
                {
                    // In a networked room, ownership is requested for an item owned elsewhere so
                    // that this client can move it.
                    if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode && !item.photonView.isMine)
                    {
                        item.photonView.RequestOwnership();
                    }
                    item.m_Take = true;
                    m_TakeObject = item;
                }
            }
            if (m_TakeObject != null)
            {
                m_TakeObject.transform.position = cam.position + cam.forward * HoldDistance;
                // Only yaw follows the camera, so a held item stays upright when the player looks
                // up or down.
                m_TakeObject.transform.rotation = Quaternion.Euler(0, cam.eulerAngles.y, 0);
            }
        }
        else if (m_TakeObject != null)
        {
            DropObject(false);
        }

        if (CrossPlatformInputManager.GetButton("Delete") && m_TakeObject == null)
        {
            ItemFunctions item = ItemInFront(cam);
            // Aiming at nothing, or at a carried item, clears the flag on every call.
            m_delObject = item != null && !item.m_Take;
            if (m_delObject && CanvasDelObj.fillAmount >= 1)
            {
                m_delObject = false;
                // The fill goes back to 0, so the next delete needs a full fill again.
                CanvasDelObj.fillAmount = 0;
                if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
                {
                    if (!item.photonView.isMine)
                    {
                        item.photonView.RequestOwnership();
                    }
                    PhotonNetwork.Destroy(item.gameObject);
                    // RemoveItemScore is called only for networked deletes, not for local ones.
                    RoomPropertyFunction.RemoveItemScore();
                }
                else
                {
                    Destroy(item.gameObject);
                }
            }
        }
        else
        {
            m_delObject = false;
        }
    }

    // Lets go of the carried item; it keeps its speed only when asked to.
    public void DropObject(bool keepVelocity)
    {
        if (m_TakeObject == null)
        {
            m_TakeObject = null;
            return;
        }
        m_TakeObject.m_Take = false;
        Rigidbody body = m_TakeObject.GetComponent<Rigidbody>();
        // Example: DropObject(false) stops the body where it is, while DropObject(true) lets it
        // keep its current velocity.
        if (body != null && !keepVelocity)
        {
            body.velocity = Vector3.zero;
        }
        m_TakeObject = null;
    }

    ItemFunctions ItemInFront(Transform cam)
    {
        RaycastHit hit;
        if (Physics.Raycast(cam.position, cam.forward, out hit, TakeDistance, ItemMask))
        {
            // The ray may hit a child collider, so ItemFunctions is looked up only on the root of
            // the hierarchy.
            return MyExtensions.GetPerent(hit.transform).GetComponent<ItemFunctions>();
        }
        return null;
    }
}
