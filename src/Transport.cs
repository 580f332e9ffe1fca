/*
 * Vehicle seat handling and network sync on top of TransportHealth. Seats are a list of player
 * names where an empty string is free and slot 0 is the driver. Awake sizes the list and sets
 * starting health. OnPhotonSerializeView exchanges the occupied flag, health, death state and
 * seats. When a player exits or disconnects, the list is compacted so remaining players move
 * toward slot 0, and a local player who ends up in slot 0 requests ownership.
 */
using System.Collections.Generic;
using UnityEngine;

public class Transport : TransportHealth
{
    protected ItemFunctions ItemFunctions;
    public int maxPlayersInCar;
    public bool b_PlayerInCar;

    public List<string> playerInCar;
    public bool ObjectIsKinematic;
    public GameObject playerOwner;
    public Rigidbody Rigidibody;

    /// <summary>
    /// In a networked room only the owning client fills health; offline, or with no room, every
    /// instance starts at MaxHP.
    /// </summary>
    protected virtual void Awake()
    {
        ItemFunctions = GetComponent<ItemFunctions>();
        for (int i = 0; i < maxPlayersInCar; i++)
        {
            playerInCar.Add(string.Empty);
        }
        Rigidibody = GetComponent<Rigidbody>();

        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            if (photonView.isMine)
            {
                currentHP = MaxHP;
            }
        }
        else
        {
            currentHP = MaxHP;
        }
    }

    // Update is called once per frame
    void Update()
    {


    }

    /// <summary>
    /// The order is occupied flag, health, death state, then seats, and the reader must match it.
    /// The reader reads as many seats as it holds, so both sides need the same maxPlayersInCar. An
    /// occupied vehicle is made kinematic on remote copies; this method does not turn kinematic off
    /// again.
    /// </summary>
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            // We own this player: send the others our data
            stream.SendNext(b_PlayerInCar);
            stream.SendNext((float)currentHP);
            stream.SendNext((bool)isDead);
            for (int i = 0; i < playerInCar.Count; i++)
            {
                stream.SendNext(playerInCar[i]);
            }
        }
        else
        {
            // Network player, receive data
            b_PlayerInCar = (bool)stream.ReceiveNext();
            currentHP = (float)stream.ReceiveNext();
            isDead = (bool)stream.ReceiveNext();
            for (int i = 0; i < playerInCar.Count; i++)
            {
                playerInCar[i] = (string) stream.ReceiveNext();
            }
            if (b_PlayerInCar)
            { 
                    Rigidibody.isKinematic = true;
            }
        }
    }

    /// <summary>
    /// SetSlider runs only on entering. The owner reference is stored either way and used later by
    /// OnDisable and SetSlid.
    /// </summary>
    public virtual void SitDownOrQuitInCar(bool active, bool driver,GameObject owner)
    {
        b_PlayerInCar = active;
        if (active)
            SetSlider();
        playerOwner= owner;
    }
    /// <summary>
    /// Same slot rules as seating elsewhere: duplicate names are ignored, and a full vehicle drops
    /// the name.
    /// </summary>
    public void SitDownCar(string playerName)
    {
        if (!playerInCar.Contains(playerName))
        {
            for (int i = 0; i < maxPlayersInCar; i++)
            {
                if (playerInCar[i] == string.Empty)
                {
                    playerInCar[i] = playerName;
                    break;
                }
            }
        }
    }

    public void ExitCar(string playerName)
    {
        if (playerInCar.Contains(playerName))
        {
            for (int i = 0; i < maxPlayersInCar; i++)
            {
                if (playerInCar[i] == playerName)
                {
                    playerInCar[i] = string.Empty;
                    break;
                }
            }
        }
        // Compacting first means slot 0 holds whoever is now first, so CarDriver can decide if the
        // local player has become driver.
        SortPlayer();
        OwnerShip(CarDriver());
    }


    /// <summary>
    /// Moves empty slots toward the end while keeping the order of names; one pass per slot is
    /// enough. For example, ["", "A", "", "B"] becomes ["A", "B", "", ""].
    /// </summary>
    public void SortPlayer()
    {
        string nameStr = string.Empty;
        for (int j = 0; j < playerInCar.Count; j++)
        {
            for (int i = 0; i < playerInCar.Count - 1; i++)
            {
                if (playerInCar[i] == string.Empty)
                {
                   nameStr = playerInCar[i + 1];
                    playerInCar[i + 1] = playerInCar[i];
                    playerInCar[i] = nameStr;
                }
            }
        }
    }

    /// <summary>
    /// A false argument does nothing, so losing the driver seat never releases ownership here.
    /// </summary>
    private void OwnerShip(bool active)
    {
        if (active)
        {
            if (!photonView.isMine)
            {
                photonView.RequestOwnership();
            }
            ItemFunctions.m_Take = active;
            b_PlayerInCar = active;
        }
    }

    /// <summary>
    /// Compares slot 0 with the local player's name, so it is true only for the local driver.
    /// </summary>
    public bool CarDriver()
    {
        if (playerInCar.Count > 0 && playerInCar[0] == PhotonNetwork.playerName)
        {
            return true;
        }
        return false;
    }

    public int PlayerInVechileCurrent()
    {
        int playerCurr = 0;
        foreach(string i in playerInCar)
        {
            if (i != string.Empty)
                playerCurr++; 
        }
        return playerCurr;
    }
    /// <summary>
    /// A driver leaving clears the occupied flag. On the owning client the take flags are also
    /// cleared, and after compaction the next player in line may become driver and take ownership.
    /// </summary>
    void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
    {
        if (playerInCar.Contains(otherPlayer.name))
        {
            for (int i = 0; i < maxPlayersInCar; i++)
            {
                if (playerInCar[i] == otherPlayer.name)
                {
                    playerInCar[i] = string.Empty;
                    if (i == 0)
                        b_PlayerInCar = false;
                    break;
                }
            }
        }
        if (photonView.isMine && gameObject != null)
        {
            ItemFunctions.m_Take = false;
            b_PlayerInCar = false;
        }
        SortPlayer();
        OwnerShip(CarDriver());
    }

    /// <summary>
    /// Hands the owner player out of the vehicle with its current velocity when the vehicle is
    /// disabled.
    /// </summary>
    private void OnDisable()
    {
        if (playerOwner != null)
            playerOwner.GetComponent<PlayerSetup>().OutWithCar(gameObject, Rigidibody.velocity);
    }
    public override void SetSlid()
    {
        if (playerOwner != null)
            SetSlider();
    }
}
