/*
 * Runs the main menu and the online lobby. It switches UI panels and starts offline scenes
 * directly. For online play it connects to a Photon region, joins the default lobby, creates or
 * lists rooms, and loads the scene for the chosen mode and map once a room is joined. Mode and map
 * are kept as numbers in m_GameMode and m_GameMap, which are set from dropdowns and stored in room
 * properties "C1" and "C0". Several switches turn these numbers back into scene or display names,
 * so they must be kept in step. Photon calls OnConnectedToMaster, OnJoinedLobby, OnJoinedRoom and
 * OnDisconnectedFromPhoton in response to the connect, create and disconnect calls made here.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Detectors;

/// <summary>
/// Groups the menu's scene references into one serializable object, so Unity shows and saves them
/// as a single nested field on Lobby; it holds no logic.
/// </summary>
[System.Serializable]
public class AllPanell
{
    public GameObject MainMenu;

    public GameObject MaimMenuButton;

    public GameObject PlayMainMenu;

    public InputField ServerNameInputField;

    public GameObject LobbyPannel;

    public GameObject ConnectingPanel;

    public InputField PlayerNameInputField;

    public Text PlayersInLobby;

    public GameObject ServerInfo;

    public GameObject ServerList;

    /// <summary>
    /// Lobby.Start resets every image in this array to white.
    /// </summary>
    public Image[] MaxPlayersButton;

    public Color ColorForMaxPlayers;

    public Slider SensivitySlider;

    public Text currentSensivity;

    public TouchPad TouchPad;

    /// <summary>
    /// Its value is a 0-based index, and ChangeGameMode adds 1 to get the mode number. The option
    /// order must therefore match modes 1 to 4 (Free, Bunny Hop, DeathMatch, Private).
    /// </summary>
    public Dropdown GameModDropDown;
    /// <summary>
    /// Modes 1 and 4 share this dropdown; ChangeGameMap turns its index 0..10 into map numbers
    /// 1..11.
    /// </summary>
    public Dropdown FreeDropDown;
    public Dropdown BunyHopDropDown;
    public Dropdown DeathMachDropDown;

    /// <summary>
    /// Its rounded value becomes the room size, and ChangeGameMode gives it a per-mode maxValue
    /// ending in .4.
    /// </summary>
    public Slider PlayerCountSlider;

    public Text PlayerCountTextSlider;

    //Panels
    public GameObject RegionMenu;

    /// <summary>
    /// Its text is stored as the room's "Password" property; an empty text means an open room.
    /// </summary>
    public InputField PasswrodFieldCreate;
    public GameObject PasswordMenu;
    public InputField PasswrodFieldJoin;
    
   
}

public class Lobby : Photon.MonoBehaviour
{
    public AllPanell _menupanel;

    /// <summary>
    /// Taken from the same GameObject in Awake; it supplies the current language used to pick the
    /// flag sprites.
    /// </summary>
    LocalManager s_LocalManager;

    /// <summary>
    /// Holds the row objects made by UpdateServerList; they are destroyed and rebuilt on each
    /// refresh.
    /// </summary>
    public List<GameObject> m_ServerList;

    public SavesAllFunctions m_SavesAllFunct;

    /// <summary>
    /// Each image gets flags[language - 1], so flags must hold one sprite per real language in
    /// LangType order (ru, en).
    /// </summary>
    public Image[] flag;

    public Sprite[] flags;

    /// <summary>
    /// Passed as the game version to every ConnectToRegion call; Photon only puts players with the
    /// same version string together.
    /// </summary>
    public ObscuredString versionPhoton;

    /*** Game Mode Variable ***/
    //Free - 1, Bunny Hop - 2, Deadmatch - 3, Private - 4

    public ObscuredInt m_GameMode = 1;


    //Free
    //Desert -  1 , Underground - 2, Port - 3, Airport - 4
    //BunnyHop
    //Orange - 1,  ...
    //DeadMatch
    //Battlepost - 1 , ...
    public ObscuredInt m_GameMap = 1;

    /***************************/

    private ObscuredInt CurrentPlayersInRoom = 4;

   /// <summary>
   /// JoinWithPassword acts on this row only when it has been assigned.
   /// </summary>
   [HideInInspector]
   public ServerInfo serverInfo;

    public Shops m_Shops;
  
    /// <summary>
    /// Runs before Start, so the LocalManager reference exists when Start picks the flag sprites.
    /// </summary>
    void Awake()
    {
        s_LocalManager = GetComponent<LocalManager>();

        if (TouchPad.m_HorizontalVirtualAxis == null || TouchPad.m_VerticalVirtualAxis == null)
        {
            _menupanel.TouchPad.CreateVirtualAxes();
        }
    }

    void Start()
    {
        // Raises the room-size limit to 30 only when the stored ADMIN1 value is 1. ChangeGameMode
        // later replaces this maxValue with its per-mode cap.
        if(ObscuredPrefs.HasKey("ADMIN1") && ObscuredPrefs.GetInt("ADMIN1") == 1)
        {
            _menupanel.PlayerCountSlider.maxValue = 30f;
        }

        // Sets the slider to 6 and stores the same 6 as the room size in one expression, replacing
        // the field's initial 4.
        CurrentPlayersInRoom = (int)(_menupanel.PlayerCountSlider.value = 6);
        _menupanel.PlayerCountTextSlider.text = string.Empty + CurrentPlayersInRoom;

        for(int i = 0; i < flag.Length; i++)
        {
            // language - 1 maps ru (1) to flags[0] and en (2) to flags[1].
            flag[i].sprite = flags[(int)s_LocalManager.language - 1];
        }

        if (ObscuredPrefs.HasKey("NamePlayer"))
        {
            _menupanel.PlayerNameInputField.text = ObscuredPrefs.GetString("NamePlayer");
            PhotonNetwork.playerName = ObscuredPrefs.GetString("NamePlayer");
        }

        // With no saved name the field is still empty, so a random network name such as Player4821
        // is used (1 to 99999, since Random.Range excludes the upper bound). Unlike EnterName,
        // this name is neither shown in the field nor saved.
        if (_menupanel.PlayerNameInputField.text == string.Empty)
        {
            int temp = Random.Range(1, 100000);
            PhotonNetwork.playerName = "Player" + temp;
        }

        for (int i = 0; i < _menupanel.MaxPlayersButton.Length; i++)
        {
            _menupanel.MaxPlayersButton[i].color = Color.white;
        }
    }

 
    /// <summary>
    /// Starts an offline match. Numbers 1 to 11 pick the same scenes, in the same order, as the
    /// Free-mode map numbers in OnJoinedRoom and GameMapInt. Any other number loads nothing, but
    /// the two lines after the switch still run.
    /// </summary>
    public void LoadingSingleScene(int numberScene)
    {
        switch (numberScene)
        {
            case 1:
                Application.LoadLevel("f_desert");
                break;

            case 2:

                Application.LoadLevel("f_underground");
                break;

            case 3:

                Application.LoadLevel("f_port");
                break;

            case 4:

                Application.LoadLevel("f_Airport");
                break;
            case 5:

                Application.LoadLevel("f_SnowMap");
                break;
            case 6:

                Application.LoadLevel("f_RacerMap");
                break;
            case 7:

                Application.LoadLevel("f_SandGround");
                break;
            case 8:

                Application.LoadLevel("f_Ruin");
                break;
            case 9:
                Application.LoadLevel("f_Mars");
                break;
            case 10:
                Application.LoadLevel("f_SandTrain");
                break;
            case 11:
                Application.LoadLevel("f_BigCity");
                break;

        }

        // Marks the session as local; OnConnectedToMaster sets the flag back to false for online
        // play. LoadMap is cleared here, as CreateRooomOnline also does before an online room.
        SavesAllFunctions.Local = true;
        ObscuredPrefs.SetString("LoadMap", string.Empty);
    }

    /// <summary>
    /// Advances LocalManager to its next language, which retranslates its texts, then refreshes
    /// every flag with the same language - 1 index that Start uses.
    /// </summary>
    public void ChangeLanguage()
    {
        s_LocalManager.NextLanguage();
        
        for(int i =0; i < flag.Length; i++)
        {
            flag[i].sprite = flags[(int)s_LocalManager.language - 1];
        }
    }

    /// <summary>
    /// Photon callback after OpJoinLobby succeeds. It swaps the connecting panel for the lobby and
    /// proposes a room name from Room1 to Room999999.
    /// </summary>
    void OnJoinedLobby()
    {
        _menupanel.ConnectingPanel.SetActive(false);
        _menupanel.LobbyPannel.SetActive(true);
        _menupanel.ServerNameInputField.text = "Room" + Random.Range(1, 1000000);

    }

    /// <summary>
    /// Photon callback after a room is created or joined. The scene comes from this client's
    /// m_GameMode and m_GameMap. A pair with no case, such as mode 2 with map 3, loads nothing.
    /// </summary>
    void OnJoinedRoom()
    {
        switch (m_GameMode)
        {
            //Free
            case 1:

                // Free-mode maps 1 to 11. The same list is repeated for mode 4, in GameMapInt and
                // in LoadingSingleScene, so a new map must be added in each place.
                switch (m_GameMap)
                {
                    case 1:
                        PhotonNetwork.LoadLevel("f_desert");
                        break;
                    case 2:
                        PhotonNetwork.LoadLevel("f_underground");
                        break;
                    case 3:
                        PhotonNetwork.LoadLevel("f_port");
                        break;
                    case 4:
                        PhotonNetwork.LoadLevel("f_Airport");
                        break;
                    case 5:
                        PhotonNetwork.LoadLevel("f_SnowMap");
                        break;
                    case 6:
                        PhotonNetwork.LoadLevel("f_RacerMap");
                        break;
                    case 7:
                        PhotonNetwork.LoadLevel("f_SandGround");
                        break;
                    case 8:
                        PhotonNetwork.LoadLevel("f_Ruin");
                        break;
                    case 9:
                        PhotonNetwork.LoadLevel("f_Mars");
                        break;
                    case 10:
                        PhotonNetwork.LoadLevel("f_SandTrain");
                        break;
                    case 11:
                        PhotonNetwork.LoadLevel("f_BigCity");
                        break;



                }
                break;
            //Bunny Hop
            case 2:

                // Bunny Hop and DeathMatch each have only map 1.
                switch (m_GameMap)
                {
                    case 1:
                        PhotonNetwork.LoadLevel("b_OrangeMap");
                        break;
                }
                break;

            case 3:

                switch (m_GameMap)
                {
                    case 1:
                        PhotonNetwork.LoadLevel("dm_Battlepost");
                        break;
                }
                break;

            //Private
            case 4:


                switch (m_GameMap)
                {
                    case 1:
                        PhotonNetwork.LoadLevel("f_desert");
                        break;
                    case 2:
                        PhotonNetwork.LoadLevel("f_underground");
                        break;
                    case 3:
                        PhotonNetwork.LoadLevel("f_port");
                        break;
                    case 4:
                        PhotonNetwork.LoadLevel("f_Airport");
                        break;
                    case 5:
                        PhotonNetwork.LoadLevel("f_SnowMap");
                        break;
                    case 6:
                        PhotonNetwork.LoadLevel("f_RacerMap");
                        break;
                    case 7:
                        PhotonNetwork.LoadLevel("f_SandGround");
                        break;
                    case 8:
                        PhotonNetwork.LoadLevel("f_Ruin");
                        break;
                    case 9:
                        PhotonNetwork.LoadLevel("f_Mars");
                        break;
                    case 10:
                        PhotonNetwork.LoadLevel("f_SandTrain");
                        break;
                    case 11:
                        PhotonNetwork.LoadLevel("f_BigCity");
                        break;



                }
                break;
        }
    }

    /// <summary>
    /// Photon callback once the region's master server is reached. ButtonMultiplayer turns off
    /// autoJoinLobby, so the lobby is joined here explicitly, which then triggers OnJoinedLobby.
    /// </summary>
    void OnConnectedToMaster()
    {
        PhotonNetwork.networkingPeer.OpJoinLobby(TypedLobby.Default);
        SavesAllFunctions.Local = false;
    }
    #region PlayOnline

    /// <summary>
    /// Entry to online play. autoJoinLobby is switched off before connecting, so that
    /// OnConnectedToMaster controls the lobby join.
    /// </summary>
    public void ButtonMultiplayer()
    {
        _menupanel.MainMenu.SetActive(false);
        PhotonNetwork.autoJoinLobby = false;
        SelectRegion();
        _menupanel.ConnectingPanel.SetActive(true);
    }

    /// <summary>
    /// Only saves the choice; it takes effect on the next SelectRegion, which ButtonMultiplayer
    /// runs.
    /// </summary>
    public void ChangeRegion(int regionNumber)
    {
        ObscuredPrefs.SetInt("Region1", regionNumber);
    }
    /// <summary>
    /// Reads the saved region number: 1 to 7 map to eu, us, au, asia, jp, sa and cae, and with no
    /// saved number eu is used. A saved number outside 1 to 7 matches no branch, so no connection
    /// is started.
    /// </summary>
    void SelectRegion(){

        if (ObscuredPrefs.HasKey("Region1"))
        {
            int CurrentRegion = ObscuredPrefs.GetInt("Region1");
            
            if(CurrentRegion == 1)
            {
                PhotonNetwork.ConnectToRegion(CloudRegionCode.eu, (string)versionPhoton);
            }

            if (CurrentRegion == 2)
            {
                PhotonNetwork.ConnectToRegion(CloudRegionCode.us, (string)versionPhoton);
            }

            if (CurrentRegion == 3)
            {
                PhotonNetwork.ConnectToRegion(CloudRegionCode.au, (string)versionPhoton);
            }

            if (CurrentRegion == 4)
            {
                PhotonNetwork.ConnectToRegion(CloudRegionCode.asia, (string)versionPhoton);
            }

            if (CurrentRegion == 5)
            {
                PhotonNetwork.ConnectToRegion(CloudRegionCode.jp, (string)versionPhoton);
            }
            if (CurrentRegion == 6)
            {
                PhotonNetwork.ConnectToRegion(CloudRegionCode.sa, (string)versionPhoton);
            }
            if (CurrentRegion == 7)
            {
                PhotonNetwork.ConnectToRegion(CloudRegionCode.cae, (string)versionPhoton);
            }
        }
        else
        {
            PhotonNetwork.ConnectToRegion(CloudRegionCode.eu, (string)versionPhoton);
        }
    
    }

    /// <summary>
    /// Hides the lobby panels and disconnects; OnDisconnectedFromPhoton then shows the main menu
    /// again.
    /// </summary>
    public void BackMultyplayer()
    {
        _menupanel.LobbyPannel.SetActive(false);
        _menupanel.PlayMainMenu.SetActive(false);
        PhotonNetwork.Disconnect();
    }

    /// <summary>
    /// Photon callback for any disconnect, including the one from BackMultyplayer; it resets the
    /// panels to the main menu.
    /// </summary>
    void OnDisconnectedFromPhoton()
    {
        _menupanel.MainMenu.SetActive(true);
        _menupanel.PlayMainMenu.SetActive(false);
        _menupanel.LobbyPannel.SetActive(false);
        _menupanel.ConnectingPanel.SetActive(false);
    }

    #endregion
    #region CreateRoom
    /// <summary>
    /// Clears the saved LoadMap before creating the room, as LoadingSingleScene does for offline
    /// play.
    /// </summary>
    public void CreateRooomOnline()
    {
        ObscuredPrefs.SetString("LoadMap", string.Empty);
        CreateRoom();
    }


    public void CreateRoom()
    {

        RoomOptions roomOptions = new RoomOptions();
        // The slider allows at most 30, so the count fits the byte Photon expects.
        roomOptions.maxPlayers = (byte)(int)CurrentPlayersInRoom; // Setup max players on map
        roomOptions.customRoomProperties = new ExitGames.Client.Photon.Hashtable(); // Your custom Room propertis
        // UpdateServerList casts C1 and C0 back to int, so they must be stored as ints.
        roomOptions.customRoomProperties.Add("C1", (int)m_GameMode); // its GameMode Type
        roomOptions.customRoomProperties.Add("C0", (int)m_GameMap); // GameMap
        // An empty string is stored when no password is typed; UpdateServerList treats an empty
        // value as an open room.
        roomOptions.customRoomProperties.Add("Password", _menupanel.PasswrodFieldCreate.text); // Password (its rarely)
        roomOptions.customRoomProperties.Add("MaxProps", 250);
        roomOptions.customRoomProperties.Add("CurrentProps", 0);
        roomOptions.customRoomProperties.Add("FriendlyFire", true);
        roomOptions.customRoomProperties.Add("Buildin", true);

        // Only these three keys are sent with the room list to lobby clients, which is why
        // UpdateServerList can read them. The other properties are visible only inside the room.
        roomOptions.customRoomPropertiesForLobby = new[] { "C1", "C0", "Password" }; // Setup array which has my room properties
        
        // The room is named after the server name field, which OnJoinedLobby prefills. A
        // successful create triggers OnJoinedRoom.
        PhotonNetwork.CreateRoom(_menupanel.ServerNameInputField.text, roomOptions, TypedLobby.Default);
    }
    #endregion
    /// <summary>
    /// Acts only on Android. Stopping by name first means a repeated press restarts
    /// IEOpenPlayerMenu instead of running a second copy.
    /// </summary>
    public void PlayReklama()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            StopCoroutine("IEOpenPlayerMenu");
            StartCoroutine("IEOpenPlayerMenu");
        }
    }

    
    #region ServerInfo

    /// <summary>
    /// Rebuilds the room list from scratch. It destroys every previous row, then creates one row
    /// per room that Photon currently reports, under the ServerList container.
    /// </summary>
    public void UpdateServerList()
    {
        _menupanel.PlayersInLobby.text = PhotonNetwork.countOfPlayers.ToString();

        foreach (GameObject obj in m_ServerList)
        {
            Destroy(obj);
        }

        m_ServerList.Clear();

        foreach (RoomInfo roomInfo in PhotonNetwork.GetRoomList())
        {
            GameObject temp = Instantiate(_menupanel.ServerInfo, transform.position, Quaternion.identity) as GameObject;
            temp.transform.SetParent(_menupanel.ServerList.transform);
            // SetParent keeps world scale by default, so the scale is reset to 1 to fit the
            // container.
            temp.transform.localScale = new Vector3(1, 1, 1);

            ServerInfo tempSeverInfo = temp.GetComponent<ServerInfo>();


            tempSeverInfo.NameServer.text = roomInfo.name;
            // Each room must carry int C1 and C0, as CreateRoom sets them. The mode number picks
            // both the mode label and which map list GameMapInt uses.
            tempSeverInfo.GameMode.text = GameModeInt((int)roomInfo.customProperties["C1"]);
            tempSeverInfo.GameMap.text = GameMapInt((int)roomInfo.customProperties["C0"], (int)roomInfo.customProperties["C1"]);
           

            tempSeverInfo.GameRoomInfo = roomInfo;
            // A non-empty password is copied to the row and shows its lock image; open rooms leave
            // both unset.
            if ((string)roomInfo.customProperties["Password"] != string.Empty)
            {
                tempSeverInfo.Password = (string)roomInfo.customProperties["Password"];
                tempSeverInfo.PasswordImage.SetActive(true);
            } 
            
            tempSeverInfo.name = roomInfo.name;
            // Shows occupancy, for example 3/10.
            tempSeverInfo.playerNumber.text = roomInfo.playerCount+"/"+roomInfo.maxPlayers;
            m_ServerList.Add(temp);
        }

    }
    #endregion

    /// <summary>
    /// Slider callback. It rounds the raw value (7.3 gives 7, and a cap of 10.4 gives 10) and
    /// stores the result as the room size that CreateRoom uses.
    /// </summary>
    public void ChangeMaxPlayerInRoomSlider(float value)
    {
        int MaxPeoplesInRoom = 0;
        MaxPeoplesInRoom = Mathf.RoundToInt(value);
        CurrentPlayersInRoom = MaxPeoplesInRoom;
        _menupanel.PlayerCountTextSlider.text = string.Empty + MaxPeoplesInRoom.ToString();
    }
    #region Game Mod
    /// <summary>
    /// Turns a mode number into its label; numbers outside 1 to 4 give an empty string.
    /// </summary>
    public string GameModeInt(int ModNumber)
    {
        string temp = string.Empty;
        switch (ModNumber)
        {
            case 1:
                temp = "Free";
                break;
            case 2:
                temp = "Bunny Hop";
                break;
            case 3:
                temp = "DeathMatch";
                break;
            case 4:
                temp = "Private";
                break;
        }

        return temp;
    }

    /// <summary>
    /// Turns a map number within a mode into its scene name, using the same table as OnJoinedRoom.
    /// Modes 1 and 4 share the Free list; an unknown mode or map gives an empty string.
    /// </summary>
    public string GameMapInt(int MapNumber, int ModNumber)
    {
        string temp = string.Empty;

        switch (ModNumber)
        {
            case 1:
            case 4:
                switch (MapNumber)
                {
                    case 1:
                        temp = "f_desert";
                        break;
                    case 2:
                        temp = "f_underground";
                        break;
                    case 3:
                        temp = "f_port";
                        break;
                    case 4:
                        temp = "f_Airport";
                        break;
                    case 5:
                        temp = "f_SnowMap";
                        break;
                    case 6:
                        temp = "f_RacerMap";
                        break;
                    case 7:
                        temp = "f_SandGround";
                        break;
                    case 8:
                        temp = "f_Ruin";
                        break;
                    case 9:
                        temp = "f_Mars";
                        break;
                    case 10:
                        temp = "f_SandTrain";
                        break;
                    case 11:
                        temp = "f_BigCity";
                        break;

                }
                break;
            case 2:
                switch (MapNumber)
                {
                    case 1:
                        temp = "b_OrangeMap";
                        break;
                }
                break;
            case 3:
                switch (MapNumber)
                {
                    case 1:
                        temp = "dm_Battlepost";
                        break;
                }
                break;
        }

        return temp;
    }

    #endregion

    /// <summary>
    /// Applies the quality level at once and saves it under QualitySetting.
    /// </summary>
    public void setQuality(int level)
    {
        QualitySettings.SetQualityLevel(level);
        ObscuredPrefs.SetInt("QualitySetting", level);
    }

    /// <summary>
    /// Applies the typed name to Photon and saves it. An empty field gets a random name such as
    /// Player123, which is also written back to the field so the shown and saved names match.
    /// </summary>
    public void EnterName()
    {
        if (_menupanel.PlayerNameInputField.text == string.Empty)
        {
            int temp = Random.Range(1, 100000);
            _menupanel.PlayerNameInputField.text = "Player" + temp;
            PhotonNetwork.playerName ="Player" + temp;
            ObscuredPrefs.SetString("NamePlayer", _menupanel.PlayerNameInputField.text);
        }
        else
        {
            PhotonNetwork.playerName = _menupanel.PlayerNameInputField.text;
            ObscuredPrefs.SetString("NamePlayer", _menupanel.PlayerNameInputField.text);
        }
    }



    #region Map/Mode

    /// <summary>
    /// Dropdown indexes start at 0 and map numbers at 1, so index 2 in the Free list gives map 3
    /// (f_port). The dropdown read depends on m_GameMode, so the mode must be set first.
    /// </summary>
    public void ChangeGameMap()
    {
        switch (m_GameMode)
        {
            case 1:
            case 4:
                m_GameMap = _menupanel.FreeDropDown.value + 1;
                break;
            case 2:
                m_GameMap = _menupanel.BunyHopDropDown.value + 1;
                break;
            case 3:
                m_GameMap = _menupanel.DeathMachDropDown.value + 1;
                break;
        }
    }

    /// <summary>
    /// Joins through the selected row only when one has been assigned; otherwise it does nothing.
    /// </summary>
    public void JoinWithPassword()
    {
        if(serverInfo != null)
        {
            serverInfo.JoinRoom();
            Debug.Log("JOP");
        }
    }

    /// <summary>
    /// Sets the mode from its dropdown, caps the room size, shows only that mode's map dropdown and
    /// then rereads the map. The caps 10.4, 20.4 and 16.4 round to at most 10, 20 and 16 players.
    /// </summary>
    public void ChangeGameMode()
    {
        m_GameMode = _menupanel.GameModDropDown.value + 1;

        switch(m_GameMode)
        {
            //Free
            case 1:
            case 4:
                _menupanel.PlayerCountSlider.maxValue = 10.4f;
                // Re-applies the stored room size to refresh the label text.
                ChangeMaxPlayerInRoomSlider(CurrentPlayersInRoom);
                _menupanel.BunyHopDropDown.gameObject.SetActive(false);
                _menupanel.DeathMachDropDown.gameObject.SetActive(false);
                _menupanel.FreeDropDown.gameObject.SetActive(true);
               
                break;
            //Bunny Hop
            case 2:
                _menupanel.PlayerCountSlider.maxValue = 20.4f;
                ChangeMaxPlayerInRoomSlider(CurrentPlayersInRoom);
                _menupanel.FreeDropDown.gameObject.SetActive(false);
                _menupanel.DeathMachDropDown.gameObject.SetActive(false);
                _menupanel.BunyHopDropDown.gameObject.SetActive(true);

                
                break;
            //Deadmatch
            case 3:
                _menupanel.PlayerCountSlider.maxValue = 16.4f;
                ChangeMaxPlayerInRoomSlider(CurrentPlayersInRoom);
                _menupanel.FreeDropDown.gameObject.SetActive(false);
                _menupanel.BunyHopDropDown.gameObject.SetActive(false);
                _menupanel.DeathMachDropDown.gameObject.SetActive(true);

                break;
        }

        // Called last, so m_GameMap is read from the new mode's dropdown rather than the previous
        // one.
        ChangeGameMap();
    }
    #endregion
}
