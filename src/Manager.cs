/*
 * Scene-level singleton that chooses between single and networked play, spawns the local player
 * and keeps its PlayerSetup, which Health and the chat depend on. Awake sets Instance and the mode
 * before Start spawns the player, so PlayerSetup stays null until this Start has run. It also
 * picks spawn points, reports the game mode and builds chat lines.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class Manager : MonoBehaviour
{
    public static Manager Instance { get; private set; }

    public enum GameModeS
    {
        solo,
        sendbox,
        coop
    }

    public bool single;
    public Transform[] SpawnPoints;
    public GameObject[] MyVechiles = new GameObject[3];
    [HideInInspector]
    public PlayerSetup PlayerSetup;
    [HideInInspector]
    public ObscuredInt currentPlayerskin;
    public SaveAndLoad s_SaveAndLoad;

    public int GameMode
    {
        // Outside a room the mode is always solo, whose value is 0.
        get { return PhotonNetwork.room != null ? RoomPropertyFunction.GetGameMode() : (int)GameModeS.solo; }
    }

    private void Awake()
    {
        // Each Manager overwrites Instance, so the last one to wake wins.
        Instance = this;
        // Local saves force single play even inside a room.
        single = SavesAllFunctions.Local || PhotonNetwork.room == null;
        currentPlayerskin = ObscuredPrefs.GetInt("CurrentPlayer");
        if (s_SaveAndLoad == null)
        {
            s_SaveAndLoad = GetComponent<SaveAndLoad>();
        }
    }

    private void Start()
    {
        GameObject player;
        if (single)
        {
            player = Instantiate(Resources.Load<GameObject>("Player"), GetRandomPlayerPosition(), Quaternion.identity) as GameObject;
        }
        else
        {
            // The player counts as admin only when the ADMIN1 key exists and holds 1.
            bool admin = ObscuredPrefs.HasKey("ADMIN1") && ObscuredPrefs.GetInt("ADMIN1") == 1;
            // The skin index and the admin flag go to Photon as instantiation data, in that order.
            player = PhotonNetwork.Instantiate("Player", GetRandomPlayerPosition(), Quaternion.identity, 0, new object[] { (int)currentPlayerskin, admin });
        }
        PlayerSetup = player.GetComponent<PlayerSetup>();
    }

    public Vector3 GetRandomPlayerPosition()
    {
        if (SpawnPoints == null || SpawnPoints.Length == 0)
        {
            // Without spawn points, the player appears at the Manager's own position.
            return transform.position;
        }
        // Integer Random.Range excludes its maximum, so any index from 0 to Length-1 can be
        // picked.
        return SpawnPoints[Random.Range(0, SpawnPoints.Length)].position;
    }

    // Leaving a room or being kicked disconnects: back to the menu, as single play goes back itself.
    void OnDisconnectedFromPhoton()
    {
        Application.LoadLevel(1);
        if (SavesAllFunctions.Instance != null)
        {
            Destroy(SavesAllFunctions.Instance.gameObject);
        }
    }

    // A chat line, spawned in both chats like the join and leave notices; admin lines are red.
    public void ChatMessage(string playerName, string text, bool admin, bool connected, bool disconnected)
    {
        if (PlayerSetup == null)
        {
            return;
        }
        PlayerOthers others = PlayerSetup.s_PlayerOthers;
        others.CheckMessage();

        GameObject newMessage = Instantiate(others.m_SpawnTextMessage, others.SpawnPosition.transform.position, Quaternion.identity) as GameObject;
        GameObject newMessageLocal = Instantiate(others.m_SpawnTextMessage, others.SpawnPositionLocal.transform.position, Quaternion.identity) as GameObject;

        newMessage.transform.SetParent(others.SpawnPosition.transform);
        newMessageLocal.transform.SetParent(others.SpawnPositionLocal.transform);

        foreach (GameObject message in new[] { newMessage, newMessageLocal })
        {
            // SetParent keeps the world transform, so local position and scale are reset to fixed
            // values under each parent.
            message.transform.localPosition = new Vector3(1, 1, 1);
            message.transform.localScale = new Vector3(1, 1, 1);
            Text line = message.GetComponent<Text>();
            line.text = playerName + ": " + text;
            if (admin)
            {
                line.color = Color.red;
            }
        }

        others.AllMessageInChat.Add(newMessage);
        others.AllMessageInLocalChat.Add(newMessageLocal);
        // Only the local copy expires, after 10 seconds; the main chat copy stays in its list.
        Destroy(newMessageLocal, 10);
    }
}
