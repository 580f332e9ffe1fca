/*
 * Runs an admin panel on a networked player object. After a short delay, the owning admin gets the
 * console, and every other copy picks up the room's friendly-fire and building settings. The
 * toggles write room properties and then broadcast an RPC, so each client reapplies the setting to
 * its own local player. Money and vehicle grants go as RPCs to one chosen player. That client
 * stores them in its local protected prefs. The two list builders fill the panel with one row per
 * room player.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Joystick_Pack;

public class PlayerAdminConsole : Photon.MonoBehaviour
{
    public GameObject CanvasAdminConsole;
    public Text MoneyForPlayerText;
    public Text ObjectForPlayerText;

    /// <summary>
    /// Rows created by MoneyPlayerList; they are destroyed and rebuilt on each call, so this list
    /// must stay in sync with the spawned rows.
    /// </summary>
    [HideInInspector]
    public List<GameObject> m_ListPlayerGiveMoneys;
    public GameObject SpawnMoneyList;
    public GameObject PrefabPlayerMoney;

    [HideInInspector]
    public List<GameObject> m_ListPlayerGiveObjects;
    public GameObject SpawnObjectList;
    public GameObject PrefabPlayerObject;

    private PlayerSetup s_PlayerSetup;
    /// <summary>
    /// Starts true and is overwritten from the room property only for non-admins, so an admin keeps
    /// building enabled.
    /// </summary>
    public bool b_build = true;

    void Awake()
    {
        s_PlayerSetup = GetComponent<PlayerSetup>();
    }

    void Start()
    {
        StartCoroutine(StartWait());
    }

    private IEnumerator StartWait()
    {
        // The room and role checks below run only once, after this one-second delay.
        yield return new WaitForSeconds(1f);

        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            if (photonView.isMine)
            {
                // The admin owner reads friendly fire but leaves b_build unchanged.
                if (s_PlayerSetup.admin)
                {
                    CanvasAdminConsole.SetActive(true);
                    s_PlayerSetup.s_PlayerShooter.b_friendlyFire = RoomPropertyFunction.GetFriendlyFire();
                }
                else
                {
                    s_PlayerSetup.s_PlayerShooter.b_friendlyFire = RoomPropertyFunction.GetFriendlyFire();
                    b_build = RoomPropertyFunction.GetBuilding();
                }
            }
            else
            {
                // Copies owned by other clients also mirror both room settings.
                s_PlayerSetup.s_PlayerShooter.b_friendlyFire = RoomPropertyFunction.GetFriendlyFire();
                b_build = RoomPropertyFunction.GetBuilding();
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
    }

    public void Immortality(bool active)
    {
        // Turning immortality off resets current HP to a fixed 200, not to any previous value.
        s_PlayerSetup.s_PlayerHealth.immortality = active;
        if (active)
        {
            s_PlayerSetup.s_PlayerHealth.currentHP = 1000000000000f;
        }
        else
        {
            s_PlayerSetup.s_PlayerHealth.currentHP = 200;
        }
    }

    [PunRPC]
    public void RpcFriendlyFire()
    {
        // Applies to the local player from Manager, not to this object, so the All-targets
        // broadcast updates every client's own player.
        Manager.Instance.PlayerSetup.s_PlayerShooter.b_friendlyFire = RoomPropertyFunction.GetFriendlyFire();
    }

    public void FriendlyFire(bool active)
    {
        RoomPropertyFunction.SetFriendlyFire(active);
        photonView.RPC("RpcFriendlyFire", PhotonTargets.All);
    }

    [PunRPC]
    public void RpcBuilding()
    {
        // Admins are skipped so their building flag stays as it was.
        if (!Manager.Instance.PlayerSetup.admin)
        {
            Manager.Instance.PlayerSetup.s_PlayerAdminConsole.b_build = RoomPropertyFunction.GetBuilding();
        }
    }

    public void Building(bool active)
    {
        RoomPropertyFunction.SetBuilding(active);
        photonView.RPC("RpcBuilding", PhotonTargets.All);
    }

    [PunRPC]
    public void RpcGiveMoney(int newMoney, PhotonMessageInfo info)
    {
        // Runs on the receiving client, so the grant is accepted only from the owner of this view
        // whose copy here is marked admin.
        if (info.sender != photonView.owner || !s_PlayerSetup.admin)
        {
            return;
        }
        // Adds to any stored total, for example 500 stored plus 200 gives 700; a negative amount
        // parsed from the text lowers it.
        if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("Coins"))
        {
            int coins = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("Coins");
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Coins", coins + newMoney);
        }
        else
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("Coins", newMoney);
        }
    }

    public void GiveMoney(int newMoney, int playerID)
    {
        // Sent to the single player found by ID, not to the whole room.
        photonView.RPC("RpcGiveMoney", PhotonPlayer.Find(playerID), newMoney);
    }

    [PunRPC]
    public void RpcGiveVechile(string vechilesName, PhotonMessageInfo info)
    {
        if (info.sender != photonView.owner || !s_PlayerSetup.admin)
        {
            return;
        }
        // Stores the typed name as a key set to 1 only when absent, so an existing value is never
        // overwritten.
        if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey(vechilesName))
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt(vechilesName, 1);
        }
    }

    public void GiveVechile(string newVechile, int playerID)
    {
        photonView.RPC("RpcGiveVechile", PhotonPlayer.Find(playerID), newVechile);
    }

    public void MoneyPlayerList()
    {
        foreach (GameObject playerGiveMoney in m_ListPlayerGiveMoneys)
        {
            Destroy(playerGiveMoney);
        }

        m_ListPlayerGiveMoneys.Clear();

        for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
            GameObject GivePlayerMoney = Instantiate(PrefabPlayerMoney, transform.position, Quaternion.identity) as GameObject;
            GivePlayerMoney.transform.SetParent(SpawnMoneyList.transform);
            // SetParent keeps world scale, so the row's scale is reset to one under the list
            // parent.
            GivePlayerMoney.transform.localScale = new Vector3(1f, 1f, 1f);
            PlayerListFunction playerListFunction = GivePlayerMoney.GetComponent<PlayerListFunction>();
            playerListFunction.PlayerID = PhotonNetwork.playerList[i].ID;
            playerListFunction.pLayerName.text = PhotonNetwork.playerList[i].name;
            m_ListPlayerGiveMoneys.Add(GivePlayerMoney);
        }
    }

    public void ObjectPlayerList()
    {
        foreach (GameObject playerGiveObject in m_ListPlayerGiveObjects)
        {
            Destroy(playerGiveObject);
        }

        m_ListPlayerGiveObjects.Clear();

        for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
            GameObject GivePlayerText = Instantiate(PrefabPlayerObject, transform.position, Quaternion.identity) as GameObject;
            // Rows are added only when instantiation returned an object.
            if (GivePlayerText != null)
            {
                GivePlayerText.transform.SetParent(SpawnObjectList.transform);
                GivePlayerText.transform.localScale = new Vector3(1f, 1f, 1f);
                PlayerListFunction playerListFunction = GivePlayerText.GetComponent<PlayerListFunction>();
                playerListFunction.PlayerID = PhotonNetwork.playerList[i].ID;
                playerListFunction.pLayerName.text = PhotonNetwork.playerList[i].name;
                m_ListPlayerGiveObjects.Add(GivePlayerText);
            }
        }
    }
}
