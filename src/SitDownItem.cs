/*
 * Tracks which players occupy the seats of a sit-down object. Seats are slots in a name list, and
 * an empty string marks a free seat. Awake creates one child point per seat from the configured
 * positions and rotations. Names are written to the first free slot by SitDownObject, directly or
 * through its RPC. ExitObject and player disconnects clear them. OnPhotonSerializeView keeps the
 * slot list the same on every client. When the object is disabled, the recorded owner player is
 * taken out through PlayerSetup.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

public class SitDownItem : Photon.MonoBehaviour {

    /// <summary>
    /// Awake appends one empty entry per seat, and the seat methods index slots 0 to
    /// m_maxPlayersSitDown - 1 of this list.
    /// </summary>
    public List<string> m_playerSitDownNow;
    public int m_maxPlayersSitDown;
    private ItemFunctions s_ItemFunctions;
    public GameObject[] sitDownPoints;
    public Vector3[] sitDownPointPosition;
    public Quaternion[] sitDownPoinRotation;
    public GameObject playerOwner;
    public int myPlace;
    public int AnimmationNumber;
    // Use this for initialization
    protected virtual void Awake()
    {
        // Needs an ItemFunctions on the same GameObject and gives it a reference back to this
        // component.
        s_ItemFunctions = GetComponent<ItemFunctions>();
        s_ItemFunctions.s_SitDownItem = this;
        sitDownPoints = new GameObject[m_maxPlayersSitDown];
        // sitDownPointPosition and sitDownPoinRotation must each have at least m_maxPlayersSitDown
        // entries, or indexing them throws here.
        for (int i = 0; i < m_maxPlayersSitDown; i++)
        {
            m_playerSitDownNow.Add(string.Empty);
            sitDownPoints[i] = new GameObject();
            sitDownPoints[i].transform.SetParent(gameObject.transform);
            sitDownPoints[i].transform.localPosition = new Vector3(sitDownPointPosition[i].x, sitDownPointPosition[i].y, sitDownPointPosition[i].z);
            sitDownPoints[i].transform.localRotation = sitDownPoinRotation[i];
        }
    }
    [UsedImplicitly, PunRPC]
    public void SitDownObjectRPC(string playerName)
    {
        SitDownObject(playerName);
    }
    [UsedImplicitly, PunRPC]
    public void ExitObjectRPC(string playerName)
    {
        ExitObject(playerName);
    }

    public void SitDownObject(string playerName)
    {
        // A name already seated is ignored. When every slot is taken, the name is silently not
        // added.
        if (!m_playerSitDownNow.Contains(playerName))
        {
            for (int i = 0; i < m_maxPlayersSitDown; i++)
            {
                if (m_playerSitDownNow[i] == string.Empty)
                {
                    m_playerSitDownNow[i] = playerName;
                    break;
                }
            }
        }
    }

    public void ExitObject(string playerName)
    {
        // Only the first slot holding the name is cleared.
        if (m_playerSitDownNow.Contains(playerName))
        {
            for (int i = 0; i < m_maxPlayersSitDown; i++)
            {
                if (m_playerSitDownNow[i] == playerName)
                {
                    m_playerSitDownNow[i] = string.Empty;
                    break;
                }
            }
        }
    }

    public void PlayerSitDown(GameObject player)
    {
        playerOwner = player;
    }
    [UsedImplicitly]
    public void OnDisable()
    {
        if (playerOwner != null)
            playerOwner.GetComponent<PlayerSetup>().OutWithObject2();
    }

    /// <summary>
    /// Sends every slot name in order. The reader reads as many values as its own list holds, so
    /// every client must have the same seat count for the stream to line up.
    /// </summary>
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            foreach (var playerName in m_playerSitDownNow)
            {
                stream.SendNext(playerName);
            }
        }
        else
        {
            for (int i = 0; i < m_playerSitDownNow.Count; i++)
            {
                m_playerSitDownNow[i] = (string)stream.ReceiveNext();
            }
        }
    }
    /// <summary>
    /// Frees the seat of a player who left, matched by name.
    /// </summary>
    void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        if (m_playerSitDownNow.Contains(otherPlayer.name))
        {
            for (int i = 0; i < m_maxPlayersSitDown; i++)
            {
                if (m_playerSitDownNow[i] == otherPlayer.name)
                {
                    m_playerSitDownNow[i] = string.Empty;
                    break;
                }
            }
        }
    }

}
