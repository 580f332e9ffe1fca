/*
 * Drives the multiplayer menu. It connects to a Photon region chosen from saved prefs and joins
 * the lobby once the master server answers. It builds rooms from the menu's dropdowns and sliders,
 * lists the lobby's rooms as UI entries, and loads the matching scene after a room is joined. The
 * dropdown handlers keep m_GameMode, m_GameMap, m_TimeDay and CurrentPlayersInRoom current.
 * CreateRoom packs these into room properties that UpdateServerList reads back and OnJoinedRoom
 * turns into a scene. ChangeGameMap must run after the mode is set, and ChangeGameMode calls it
 * for that reason.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Awake stores the latest instance in Instance, so a later instance replaces an earlier one.
/// </summary>
public class PhotonMultiplayer : MonoBehaviour
{
    // Our client version
    // Наша версия для клиента
    // 我们对客户端的版本
    public ObscuredString versionPhoton;
    // input field for the servername
    // Поля ввода для названия сервера
    // 为服务器的名称的输入字段
    public InputField ServerNameInputField;
    /// <summary>
    /// Its text becomes the room's Password property; an empty field makes a room that
    /// UpdateServerList lists without a lock image.
    /// </summary>
    public InputField PasswrodFieldCreate;
    // input field for the playername
    // Поля ввода для имени игрока
    // 输入字段的球员姓名
    public InputField PlayerNameInputField;

    // drop down for the game mode, map, time of day
    // соскользнуть за игровой режим, карта, время суток
    // 下降的游戏模式，地图，白天时间
    public Dropdown GameModDropDown;
    /// <summary>
    /// Shows PhotonNetwork.countOfPlayers and is refreshed each time UpdateServerList runs.
    /// </summary>
    public Text PlayersInLobby;
    public Dropdown TimeDropdown;

    // текстовые объекты для списка серверов
    public GameObject ServerInfo;
    /// <summary>
    /// Parent under which UpdateServerList instantiates one ServerInfo entry per room.
    /// </summary>
    public GameObject ServerList;

    // тачПад
    // тачПад
    public TouchPad TouchPad;

    // маленькие выпадающий список
    // 小拖放列表
    public Dropdown FreeDropDown;
    /// <summary>
    /// ChangeGameMode shows only one map dropdown at a time, the one matching the mode, and
    /// ChangeGameMap reads that one.
    /// </summary>
    public Dropdown BunyHopDropDown;
    public Dropdown DeathMachDropDown;
    public Dropdown RolePlayDropDown;

    public Slider PlayerCountSlider;
    public Text PlayerCountTextSlider;
    public Text PropsCountTextSlider;

    /// <summary>
    /// Codes are 1-based, the dropdown index plus one; modes 1 and 4 share the sixteen free maps,
    /// while modes 2, 3 and 5 each have one map.
    /// </summary>
    public ObscuredInt m_GameMode = 1;
    public ObscuredInt m_GameMap = 1;
    /// <summary>
    /// Max players and max props for the next room created; they stay at 4 and 250 until the
    /// sliders move.
    /// </summary>
    private ObscuredInt CurrentPlayersInRoom = 4;
    private ObscuredInt CurrentPropsInRoom = 250;
    /// <summary>
    /// Day-time code sent to the lobby as the TimeDay room property.
    /// </summary>
    public ObscuredInt m_TimeDay = 1;

    public GameObject PasswordMenu;
    public InputField PasswrodFieldJoin;
    // 服务器列表
    public List<GameObject> m_ServerList;
    [HideInInspector]
    public ServerInfo serverInfo;

    public SavesAllFunctions m_SavesAllFunct;

    public static PhotonMultiplayer Instance { get; private set; }

    private void Awake()
    {
        Instance = this;

        // The virtual axes are created only when either one is missing, so a TouchPad that already
        // has both is left unchanged.
        if (TouchPad.m_HorizontalVirtualAxis == null || TouchPad.m_VerticalVirtualAxis == null)
            TouchPad.CreateVirtualAxes();
        // Keeps the saves object alive across the scene loads that OnJoinedRoom and
        // LoadingSingleScene start.
        DontDestroyOnLoad(m_SavesAllFunct.transform.gameObject);
        // A saved name fills the field and becomes the Photon name; without one, EnterName makes a
        // random name and saves it.
        if (ObscuredPrefs.HasKey("NamePlayer"))
        {
            PlayerNameInputField.text = ObscuredPrefs.GetString("NamePlayer");
            PhotonNetwork.playerName = (string)ObscuredPrefs.GetString("NamePlayer");
        }
        else
            EnterName();

        // The admin flag raises the player slider cap to 30, but any later ChangeGameMode call
        // overwrites maxValue with the mode's own cap.
        if (ObscuredPrefs.HasKey("ADMIN1") && ObscuredPrefs.GetInt("ADMIN1") == 1)
            PlayerCountSlider.maxValue = 30f;
    }

    /// <summary>
    /// Stores the map code directly; the next ChangeGameMap call overwrites it from the visible
    /// dropdown.
    /// </summary>
    public void SetGameMap(int value) { m_GameMap = value; }
    // Disconnect from server
    // Отключиться от сервера
    // 断开与服务器
    public void DisconnectForLoby()
    {
        PhotonNetwork.Disconnect();
    }

    /// <summary>
    /// Photon callback after the master server connection. Because ConnectToLobby turns
    /// autoJoinLobby off, the lobby is joined explicitly here, which is needed for the room list to
    /// arrive. Local is set false here and set true by LoadingSingleScene.
    /// </summary>
    void OnConnectedToMaster()
    {
        PhotonNetwork.networkingPeer.OpJoinLobby(TypedLobby.Default);
        SavesAllFunctions.Local = false;
    }

    /// <summary>
    /// autoJoinLobby must be off before connecting, so that OnConnectedToMaster does the lobby join
    /// itself.
    /// </summary>
    public void ConnectToLobby()
    {
        // switching off automatic lobby connection
        // выключение автоматического соединения лобби
        // 自动切断该连接的包间
        PhotonNetwork.autoJoinLobby = false;
        //connecting to a matchmaking server
        //подключение к матчмейкинг серверу
        //连接到Matchmaking服务器
        SelectRegion();
    }

    public void SelectRegion()
    {
        // Region2 holds 1 to 7 as stored by ChangeRegion: 1 eu, 2 us, 3 au, 4 asia, 5 jp, 6 sa, 7
        // cae. Any other stored number starts no connection, and a missing key goes to eu.
        // versionPhoton is passed as the game version, so only clients with the same value meet.
        if (ObscuredPrefs.HasKey("Region2"))
        {
            int getVer = ObscuredPrefs.GetInt("Region2");
            if (getVer == 1)
                PhotonNetwork.ConnectToRegion(CloudRegionCode.eu, versionPhoton);
            if (getVer == 2)
                PhotonNetwork.ConnectToRegion(CloudRegionCode.us, versionPhoton);
            if (getVer == 3)
                PhotonNetwork.ConnectToRegion(CloudRegionCode.au, versionPhoton);
            if (getVer == 4)
                PhotonNetwork.ConnectToRegion(CloudRegionCode.asia, versionPhoton);
            if (getVer == 5)
                PhotonNetwork.ConnectToRegion(CloudRegionCode.jp, versionPhoton);
            if (getVer == 6)
                PhotonNetwork.ConnectToRegion(CloudRegionCode.sa, versionPhoton);
            if (getVer == 7)
                PhotonNetwork.ConnectToRegion(CloudRegionCode.cae, versionPhoton);
        }
        else
            PhotonNetwork.ConnectToRegion(CloudRegionCode.eu, versionPhoton);
    }

    public void CreateRooomOnline()
    {
        // Clears LoadMap before creating the room; LoadingSingleScene also clears it after an
        // offline load.
        ObscuredPrefs.SetString("LoadMap", string.Empty);
        CreateRoom();
    }

    public void CreateRoom()
    {
        // setting the room parameters
        // настройка параметров комнаты
        // 设置房间的参数
        RoomOptions roomOptions = new RoomOptions()
        {
            maxPlayers = (byte)(int)CurrentPlayersInRoom,
            customRoomProperties = new ExitGames.Client.Photon.Hashtable()
        };

        // C1 holds the mode and C0 the map, and UpdateServerList reads them back by these keys.
        // The slider count is cast to byte for maxPlayers, and the slider's caps of at most 30 fit
        // easily.
        roomOptions.customRoomProperties.Add("C1", (int)m_GameMode);
        roomOptions.customRoomProperties.Add("C0", (int)m_GameMap);
        roomOptions.customRoomProperties.Add("Password", PasswrodFieldCreate.text);
        roomOptions.customRoomProperties.Add("MaxProps", (int)CurrentPropsInRoom);
        // CurrentProps starts at 0, next to the MaxProps cap taken from the props slider.
        roomOptions.customRoomProperties.Add("CurrentProps", 0);
        roomOptions.customRoomProperties.Add("FriendlyFire", true);
        roomOptions.customRoomProperties.Add("Buildin", true);
        roomOptions.customRoomProperties.Add("TimeDay", (int)m_TimeDay);
        // Only these four keys go to the lobby's room list, which is why UpdateServerList can read
        // them from RoomInfo. MaxProps, CurrentProps, FriendlyFire and Buildin are seen only after
        // joining.
        roomOptions.customRoomPropertiesForLobby = new string[] { "C1", "C0", "Password", "TimeDay" };
        // The room name comes from the input field, and because the creator also joins,
        // OnJoinedRoom follows a successful creation.
        PhotonNetwork.CreateRoom(ServerNameInputField.text, roomOptions, TypedLobby.Default);
    }

    // changing the region
    // смена региона
    // 改变区域
    public void ChangeRegion(int regionNumber)
    {
        // Only stores the choice; it takes effect on the next SelectRegion.
        ObscuredPrefs.SetInt("Region2", regionNumber);
    }

    public void ChangeMaxPlayerInRoomSlider(float value)
    {
        // RoundToInt turns the slider float into a count, so 7.6 becomes 8. The count is stored
        // and echoed in the label.
        ObscuredInt votecount = (int)Mathf.RoundToInt(value);
        CurrentPlayersInRoom = (int)votecount;
        PlayerCountTextSlider.text = string.Empty + votecount;
    }

    public void ChangeMaxPropsInRoomSlider(float value)
    {
        // Same rounding as the player slider; the count becomes MaxProps in the next CreateRoom.
        ObscuredInt votecount = (int)Mathf.RoundToInt(value);
        CurrentPropsInRoom = votecount;
        PropsCountTextSlider.text = string.Empty + votecount;
    }

    public void ChangeTimeDay()
    {
        // Dropdown index 0 gives TimeDay 1.
        m_TimeDay = TimeDropdown.value + 1;
    }

    public void ChangeGameMode()
    {
        // changing gamemode
        // смена режима игры
        // 改变游戏模式
        m_GameMode = GameModDropDown.value + 1;

        // The dropdown index has just been shifted to a 1-based mode code, so the first option
        // gives mode 1. Each case caps the player slider and shows only that mode's map dropdown;
        // a code outside 1 to 5 changes neither.
        switch ((int)m_GameMode)
        {
            case 1:
            case 4:
                // With a cap of 10.4, the rounding in ChangeMaxPlayerInRoomSlider yields at most
                // 10; the caps of 20.4, 16.4 and 15.4 below give 20, 16 and 15 in the same way.
                PlayerCountSlider.maxValue = 10.4f;
                // Re-applies the stored count so the label shows it; the stored count is not
                // clamped to the new cap here.
                ChangeMaxPlayerInRoomSlider(CurrentPlayersInRoom);
                BunyHopDropDown.gameObject.SetActive(false);
                DeathMachDropDown.gameObject.SetActive(false);
                RolePlayDropDown.gameObject.SetActive(false);
                FreeDropDown.gameObject.SetActive(true);
                break;
            case 2:
                PlayerCountSlider.maxValue = 20.4f;
                ChangeMaxPlayerInRoomSlider(CurrentPlayersInRoom);
                FreeDropDown.gameObject.SetActive(false);
                DeathMachDropDown.gameObject.SetActive(false);
                RolePlayDropDown.gameObject.SetActive(false);
                BunyHopDropDown.gameObject.SetActive(true);
                break;
            case 3:
                PlayerCountSlider.maxValue = 16.4f;
                ChangeMaxPlayerInRoomSlider(CurrentPlayersInRoom);
                FreeDropDown.gameObject.SetActive(false);
                BunyHopDropDown.gameObject.SetActive(false);
                RolePlayDropDown.gameObject.SetActive(false);
                DeathMachDropDown.gameObject.SetActive(true);
                break;
            case 5:
                PlayerCountSlider.maxValue = 15.4f;
                ChangeMaxPlayerInRoomSlider(CurrentPlayersInRoom);
                FreeDropDown.gameObject.SetActive(false);
                BunyHopDropDown.gameObject.SetActive(false);
                DeathMachDropDown.gameObject.SetActive(false);
                RolePlayDropDown.gameObject.SetActive(true);
                break;
        }
        // Refreshes m_GameMap from the dropdown now shown, keeping map and mode paired.
        ChangeGameMap();
    }

    public void ChangeGameMap()
    {
        // The resulting code must match the tables in OnJoinedRoom and GameMapInt. For example,
        // mode 3 with dropdown index 0 gives map 1, which is dm_Battlepost.
        switch ((int)m_GameMode)
        {
            case 1:
            case 4:
                m_GameMap = FreeDropDown.value + 1;
                break;
            case 2:
                m_GameMap = BunyHopDropDown.value + 1;
                break;
            case 3:
                m_GameMap = DeathMachDropDown.value + 1;
                break;
            case 5:
                m_GameMap = RolePlayDropDown.value + 1;
                break;
        }
    }

    //after we joined a room the game scene is loaded
    //после того как мы присоединились команада игровая сцену загружается
    //在加入的情况下维尔加载游戏
    void OnJoinedRoom()
    {
        // Time stays stopped while the scene change is started and is restored at the end of this
        // method.
        Time.timeScale = 0f; // freezing the game
        //loading the gamescene
        //загрузка игровой сцены
        //装载gamescene
        switch ((int)m_GameMode)
        {
            // Modes 1 and 4 pick from sixteen Loading scenes, modes 2 and 3 load a named level
            // through PhotonNetwork.LoadLevel, and mode 5 has only BigCity. A mode and map pair
            // with no case loads nothing, so the current scene stays.
            case 1:
            case 4:
                switch ((int)m_GameMap)
                {
                    case 1:
                        Loading.LoadSingle(LoadingScene.f_desert, false);
                        break;
                    case 2:
                        Loading.LoadSingle(LoadingScene.f_underground, false);
                        break;
                    case 3:
                        Loading.LoadSingle(LoadingScene.f_port, false);
                        break;
                    case 4:
                        Loading.LoadSingle(LoadingScene.f_Airport, false);
                        break;
                    case 5:
                        Loading.LoadSingle(LoadingScene.f_SnowMap, false);
                        break;
                    case 6:
                        Loading.LoadSingle(LoadingScene.f_RacerMap, false);
                        break;
                    case 7:
                        Loading.LoadSingle(LoadingScene.f_SandGround, false);
                        break;
                    case 8:
                        Loading.LoadSingle(LoadingScene.f_Ruin, false);
                        break;
                    case 9:
                        Loading.LoadSingle(LoadingScene.f_Mars, false);
                        break;
                    case 10:
                        Loading.LoadSingle(LoadingScene.f_SandTrain, false);
                        break;
                    case 11:
                        Loading.LoadSingle(LoadingScene.f_BigCity, false);
                        break;
                    case 12:
                        Loading.LoadSingle(LoadingScene.f_SnowMountains, false);
                        break;
                    case 13:
                        Loading.LoadSingle(LoadingScene.f_SpaceStation, false);
                        break;
                    case 14:
                        Loading.LoadSingle(LoadingScene.f_Samurai, false);
                        break;
                    case 15:
                        Loading.LoadSingle(LoadingScene.f_Island, false);
                        break;
                    case 16:
                        Loading.LoadSingle(LoadingScene.f_Egypt, false);
                        break;
                }
                break;
            case 2:
                switch ((int)m_GameMap)
                {
                    case 1:
                        PhotonNetwork.LoadLevel("b_OrangeMap");
                        break;
                }
                break;
            case 3:
                switch ((int)m_GameMap)
                {
                    case 1:
                        PhotonNetwork.LoadLevel("dm_Battlepost");
                        break;
                }
                break;
            case 5:
                switch ((int)m_GameMap)
                {
                    case 1:
                        Loading.LoadSingle(LoadingScene.f_BigCity, false);
                        break;
                }
                break;
        }
        Time.timeScale = 1f;// set the speed to the normal level
    }

    /// <summary>
    /// Offline start: loads the same sixteen maps as modes 1 and 4, by number, passing true where
    /// OnJoinedRoom passes false. It then sets Local and clears LoadMap, and a number outside 1 to
    /// 16 loads nothing but still does both.
    /// </summary>
    public void LoadingSingleScene(int numberScene)
    {
        Time.timeScale = 0f;
        switch (numberScene)
        {
            case 1:
                Loading.LoadSingle(LoadingScene.f_desert, true);
                break;
            case 2:
                Loading.LoadSingle(LoadingScene.f_underground, true);
                break;
            case 3:
                Loading.LoadSingle(LoadingScene.f_port, true);
                break;
            case 4:
                Loading.LoadSingle(LoadingScene.f_Airport, true);
                break;
            case 5:
                Loading.LoadSingle(LoadingScene.f_SnowMap, true);
                break;
            case 6:
                Loading.LoadSingle(LoadingScene.f_RacerMap, true);
                break;
            case 7:
                Loading.LoadSingle(LoadingScene.f_SandGround, true);
                break;
            case 8:
                Loading.LoadSingle(LoadingScene.f_Ruin, true);
                break;
            case 9:
                Loading.LoadSingle(LoadingScene.f_Mars, true);
                break;
            case 10:
                Loading.LoadSingle(LoadingScene.f_SandTrain, true);
                break;
            case 11:
                Loading.LoadSingle(LoadingScene.f_BigCity, true);
                break;
            case 12:
                Loading.LoadSingle(LoadingScene.f_SnowMountains, true);
                break;
            case 13:
                Loading.LoadSingle(LoadingScene.f_SpaceStation, true);
                break;
            case 14:
                Loading.LoadSingle(LoadingScene.f_Samurai, true);
                break;
            case 15:
                Loading.LoadSingle(LoadingScene.f_Island, true);
                break;
            case 16:
                Loading.LoadSingle(LoadingScene.f_Egypt, true);
                break;
        }
        Time.timeScale = 1f;// set the speed to the normal level
        SavesAllFunctions.Local = true;
        ObscuredPrefs.SetString("LoadMap", string.Empty);
    }

    /// <summary>
    /// Rebuilds the list from scratch: old entries are destroyed first, then one entry is made per
    /// room in Photon's lobby list. Each room must carry C1, C0, TimeDay and Password as CreateRoom
    /// sets them, since the casts read those keys directly.
    /// </summary>
    public void UpdateServerList()
    {
        PlayersInLobby.text = PhotonNetwork.countOfPlayers.ToString();
        foreach (GameObject go in m_ServerList)
        {
            Destroy(go);
        }
        m_ServerList.Clear();
        foreach (RoomInfo game in PhotonNetwork.GetRoomList())
        {
            GameObject pInfo = Instantiate(ServerInfo, transform.position, Quaternion.identity) as GameObject;
            pInfo.transform.SetParent(ServerList.transform);
            // Scale is forced back to 1 after parenting, since SetParent keeps the world scale and
            // can change the local one.
            pInfo.transform.localScale = new Vector3(1f, 1f, 1f);
            ServerInfo si = pInfo.GetComponent<ServerInfo>();
            si.NameServer.text = game.name;
            si.GameMode.text = GameModeInt((int)game.customProperties["C1"]);
            si.GameMap.text = GameMapInt((int)game.customProperties["C0"], (int)game.customProperties["C1"]);
            si.SetTimeDay((int)game.customProperties["TimeDay"]);
            si.GameRoomInfo = game;
            // The stored password and the lock image are set only for protected rooms; open rooms
            // keep the prefab's defaults.
            if ((string)game.customProperties["Password"] != string.Empty)
            {
                si.Password = (string)game.customProperties["Password"];
                si.PasswordImage.SetActive(true);
            }
            si.name = game.name;
            // Shows occupancy such as 3/10.
            si.playerNumber.text = game.playerCount + "/" + game.maxPlayers;
            m_ServerList.Add(pInfo);
        }
    }

    // Game mode text
    public string GameModeInt(int ModNumber)
    {
        ObscuredString Text = string.Empty;
        // An unknown code returns an empty string.
        switch (ModNumber)
        {
            case 1:
                Text = "Free";
                break;
            case 2:
                Text = "Bunny Hop";
                break;
            case 3:
                Text = "DeathMach";
                break;
            case 4:
                Text = "Private";
                break;
            case 5:
                Text = "Role Play(Beta)";
                break;
        }
        return Text;
    }

    /// <summary>
    /// Maps a mode and map code to the scene name that OnJoinedRoom loads for the same pair; for
    /// example, (2, 1) gives b_OrangeMap. Unmatched pairs give an empty string, and this table must
    /// stay in step with OnJoinedRoom and ChangeGameMap.
    /// </summary>
    public string GameMapInt(int MapNumber, int ModNumber)
    {
        ObscuredString Text = string.Empty;
        switch (ModNumber)
        {
            case 1:
            case 4:
                switch (MapNumber)
                {
                    case 1:
                        Text = "f_desert";
                        break;
                    case 2:
                        Text = "f_underground";
                        break;
                    case 3:
                        Text = "f_port";
                        break;
                    case 4:
                        Text = "f_Airport";
                        break;
                    case 5:
                        Text = "f_SnowMap";
                        break;
                    case 6:
                        Text = "f_RacerMap";
                        break;
                    case 7:
                        Text = "f_SandGround";
                        break;
                    case 8:
                        Text = "f_Ruin";
                        break;
                    case 9:
                        Text = "f_Mars";
                        break;
                    case 10:
                        Text = "f_SandTrain";
                        break;
                    case 11:
                        Text = "f_BigCity";
                        break;
                    case 12:
                        Text = "f_SnowMountains";
                        break;
                    case 13:
                        Text = "f_SpaceStation";
                        break;
                    case 14:
                        Text = "f_Samurai";
                        break;
                    case 15:
                        Text = "f_Island";
                        break;
                    case 16:
                        Text = "f_Egypt";
                        break;
                }
                break;
            case 2:
                switch (MapNumber)
                {
                    case 1:
                        Text = "b_OrangeMap";
                        break;
                }
                break;
            case 3:
                switch (MapNumber)
                {
                    case 1:
                        Text = "dm_Battlepost";
                        break;
                }
                break;
            case 5:
                switch (MapNumber)
                {
                    case 1:
                        Text = "f_BigCity";
                        break;
                }
                break;
        }
        return Text;
    }

    public void JoinWithPassword()
    {
        // Without a chosen entry, nothing is joined.
        if (serverInfo != null)
        {
            serverInfo.JoinRoom();
            Debug.Log("JOP");
        }
    }

    // entering the playername
    // введение PlayerName
    // 输入PlayerName
    public void EnterName()
    {
        // An empty field gets Player plus a number from 1 to 99999, because the upper bound of
        // Random.Range for ints is exclusive; for example, Player4821. Either way the name goes to
        // Photon and to NamePlayer, which Awake reads on the next launch.
        if (PlayerNameInputField.text == string.Empty)
        {
            int Random1 = Random.Range(1, 100000);
            PlayerNameInputField.text = "Player" + Random1;
            PhotonNetwork.playerName = "Player" + Random1;
            ObscuredPrefs.SetString("NamePlayer", PlayerNameInputField.text);
        }
        else
        {
            PhotonNetwork.playerName = PlayerNameInputField.text;
            ObscuredPrefs.SetString("NamePlayer", PlayerNameInputField.text);
        }
    }
}
