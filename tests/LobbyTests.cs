/*
 * Exercises two lobby front-ends, PhotonMultiplayer in the Menu scene and the older Lobby scene,
 * from region choice and room settings through listing, creating and joining rooms to loading a
 * map. Connected and OlderLobbyConnected bring each front-end into the Photon lobby by starting
 * its scene and calling its connect handler. Listed picks a ServerInfo entry by room name once
 * UpdateServerList has built the list. Tests set a dropdown or slider, call the matching handler,
 * then check the stored enum values, room properties and the loaded scene name.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class LobbyTests
{
    /// <summary>
    /// The settings menu is opened with the main button panel before ConnectToLobby, and two frames
    /// let the connection reach the lobby.
    /// </summary>
    static PhotonMultiplayer Connected()
    {
        Play.Start("Menu");
        Play.Frames();
        PhotonMultiplayer multiplayer = Play.Find<PhotonMultiplayer>();
        Play.Find<MainMenu>().OpenSettingMenu(Play.Find<MainMenu>().MenuPanels.MainButtonPanel);
        multiplayer.ConnectToLobby();
        Play.Frames(2);
        return multiplayer;
    }

    /// <summary>
    /// Starts the Lobby scene and connects through ButtonMultiplayer, then looks the Lobby up again
    /// after the frames.
    /// </summary>
    static Lobby OlderLobbyConnected()
    {
        Play.Start("Lobby");
        Play.Frames();
        Play.Find<Lobby>().ButtonMultiplayer();
        Play.Frames(2);
        return Play.Find<Lobby>();
    }

    /// <summary>
    /// Single throws unless exactly one entry has that name, so a duplicate entry fails the test as
    /// well.
    /// </summary>
    static ServerInfo Listed(string room) =>
        Object.FindObjectsOfType<ServerInfo>().Single(s => s.name == room);

    [Fact]
    public void RegionConnectLobbyAndBack()
    {
        Play.Start("Menu");
        Play.Frames();
        MainMenu menu = Play.Find<MainMenu>();
        PhotonMultiplayer multiplayer = Play.Find<PhotonMultiplayer>();
        menu.OpenSettingMenu(menu.MenuPanels.MainButtonPanel);
        // Region index 3 ends up as CloudRegionCode.au.
        multiplayer.ChangeRegion(3);
        // Local is set to true so the assertions can show that connecting to the lobby clears it.
        SavesAllFunctions.Local = true;
        multiplayer.ConnectToLobby();
        Play.Frames(2);

        Assert.Equal(CloudRegionCode.au, PhotonNetwork.region);
        Assert.True(PhotonNetwork.insideLobby);
        Assert.False(SavesAllFunctions.Local);
        Assert.True(menu.MenuPanels.LobbyMenu.activeSelf);
        // A default room name of "Room" followed by digits is filled in.
        Assert.Matches("^Room[0-9]+$", multiplayer.ServerNameInputField.text);

        // BackMultyplayer disconnects and swaps the lobby panel back for the main buttons.
        menu.BackMultyplayer();
        Play.Frames();
        Assert.False(PhotonNetwork.connected);
        Assert.False(menu.MenuPanels.LobbyMenu.activeSelf);
        Assert.True(menu.MenuPanels.MainButtonPanel.activeSelf);

        multiplayer.ConnectToLobby();
        Play.Frames(2);
        // DisconnectForLoby also leaves Photon.
        multiplayer.DisconnectForLoby();
        Play.Frames();
        Assert.False(PhotonNetwork.connected);
    }

    [Fact]
    public void RoomSettingsFollowTheDropdownsAndSliders()
    {
        Play.Start("Menu");
        Play.Frames();
        PhotonMultiplayer multiplayer = Play.Find<PhotonMultiplayer>();

        // Dropdown value 1 gives m_GameMode 2, the index plus one. That mode caps the player
        // slider at 20.4 and shows the BunyHop dropdown instead of the Free one.
        multiplayer.GameModDropDown.value = 1;
        multiplayer.ChangeGameMode();
        Assert.Equal(2, (int)multiplayer.m_GameMode);
        Assert.Equal(20.4f, multiplayer.PlayerCountSlider.maxValue);
        Assert.True(multiplayer.BunyHopDropDown.gameObject.activeSelf);
        Assert.False(multiplayer.FreeDropDown.gameObject.activeSelf);

        // Value 4 shows the RolePlay dropdown and sets the cap to 15.4.
        multiplayer.GameModDropDown.value = 4;
        multiplayer.ChangeGameMode();
        Assert.True(multiplayer.RolePlayDropDown.gameObject.activeSelf);
        Assert.Equal(15.4f, multiplayer.PlayerCountSlider.maxValue);

        // In mode 0 the map comes from FreeDropDown: value 2 gives m_GameMap 3, and SetGameMap
        // then overrides it directly.
        multiplayer.GameModDropDown.value = 0;
        multiplayer.FreeDropDown.value = 2;
        multiplayer.ChangeGameMode();
        Assert.Equal(3, (int)multiplayer.m_GameMap);
        multiplayer.SetGameMap(7);
        Assert.Equal(7, (int)multiplayer.m_GameMap);
        // Time dropdown value 2 gives time of day 3.
        multiplayer.TimeDropdown.value = 2;
        multiplayer.ChangeTimeDay();
        Assert.Equal(3, (int)multiplayer.m_TimeDay);
        // The slider labels round the value: 7.6 reads "8".
        multiplayer.ChangeMaxPlayerInRoomSlider(7.6f);
        Assert.Equal("8", multiplayer.PlayerCountTextSlider.text);
        multiplayer.ChangeMaxPropsInRoomSlider(120);
        Assert.Equal("120", multiplayer.PropsCountTextSlider.text);
    }

    [Fact]
    public void CreatedRoomLoadsItsMapWithThePlayerInIt()
    {
        PhotonMultiplayer multiplayer = Connected();
        // 18 players is picked while mode 2 allows it. Switching back to mode 0 leaves the label
        // at "10", and the room is created with that cap, not 18.
        multiplayer.GameModDropDown.value = 1;
        multiplayer.ChangeGameMode();
        multiplayer.PlayerCountSlider.value = 18;
        multiplayer.GameModDropDown.value = 0;
        multiplayer.FreeDropDown.value = 2;
        multiplayer.ChangeGameMode();
        Assert.Equal("10", multiplayer.PlayerCountTextSlider.text);
        multiplayer.ChangeMaxPropsInRoomSlider(100);
        multiplayer.TimeDropdown.value = 1;
        multiplayer.ChangeTimeDay();
        // The password is stored in the "Password" room property exactly as typed.
        multiplayer.PasswrodFieldCreate.text = "secret";
        multiplayer.CreateRooomOnline();
        // Four frames carry room creation through scene loading. Map 3 loads f_port, and time
        // dropdown value 1 is stored as TimeDay 2.
        Play.Frames(4);

        Assert.Equal("f_port", Application.loadedLevelName);
        Room room = PhotonNetwork.room;
        Assert.Equal(10, room.maxPlayers);
        Assert.Equal(1, room.customProperties["C1"]);
        Assert.Equal(3, room.customProperties["C0"]);
        Assert.Equal(100, room.customProperties["MaxProps"]);
        Assert.Equal(2, room.customProperties["TimeDay"]);
        Assert.Equal("secret", room.customProperties["Password"]);
        Assert.False(Manager.Instance.single);
        // The spawned player is owned by the local Photon player. Weapon skins go out in an
        // OthersBuffered RPC, so players who join later also receive them.
        Assert.Equal(PhotonNetwork.player, Manager.Instance.PlayerSetup.photonView.owner);
        Assert.Contains(PhotonNetwork.SentRpcs, r => r.method == "SetWeaponsSkins" && r.target == PhotonTargets.OthersBuffered);
    }

    [Fact]
    public void ServerListShowsRoomsAndJoinsOnlyWhereAllowed()
    {
        PhotonMultiplayer multiplayer = Connected();
        // The lobby here lists three rooms and reports 7 players in it.
        multiplayer.UpdateServerList();
        Assert.Equal(3, multiplayer.m_ServerList.Count);
        Assert.Equal("7", multiplayer.PlayersInLobby.text);
        ServerInfo open = Listed("Sandbox");
        Assert.Equal("Free", open.GameMode.text);
        Assert.Equal("f_port", open.GameMap.text);
        // Sandbox shows Free mode, f_port, 3 of 10 players, the day sprite and no lock icon, while
        // Friends shows the lock.
        Assert.Equal("3/10", open.playerNumber.text);
        Assert.Equal(open.TimeDay.Day, open.TimeImageInfo.sprite);
        Assert.False(open.PasswordImage.activeSelf);
        Assert.True(Listed("Friends").PasswordImage.activeSelf);

        // Neither the Parkour attempt nor a wrong password puts the client in a room. Trying
        // Friends opens the password menu.
        Listed("Parkour").CheckJoinRoom();
        Listed("Friends").CheckJoinRoom();
        Assert.True(multiplayer.PasswordMenu.activeSelf);
        multiplayer.PasswrodFieldJoin.text = "0000";
        multiplayer.JoinWithPassword();
        Play.Frames();
        Assert.Null(PhotonNetwork.room);

        // The right password joins Friends, loads f_desert and sets Manager's GameMode to 4.
        multiplayer.PasswrodFieldJoin.text = "1234";
        multiplayer.JoinWithPassword();
        Play.Frames(4);
        Assert.Equal("Friends", PhotonNetwork.room.name);
        Assert.Equal("f_desert", Application.loadedLevelName);
        Assert.Equal(4, Manager.Instance.GameMode);
    }

    [Fact]
    public void SinglePlayLoadsTheMapThroughTheLoadingScene()
    {
        Play.Start("Menu");
        Play.Frames();
        // Single play passes through LoadingScene first: one frame shows it, and two more reach
        // f_port with Manager marked single and a player spawned.
        Play.Find<PhotonMultiplayer>().LoadingSingleScene(3);
        Play.Frames();
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Play.Frames(2);
        Assert.Equal("f_port", Application.loadedLevelName);
        Assert.True(Manager.Instance.single);
        Assert.NotNull(Manager.Instance.PlayerSetup);
    }

    [Fact]
    public void OlderLobbyConnectsListsAndCreates()
    {
        Play.Start("Lobby");
        Lobby lobby = Play.Find<Lobby>();
        // The flag array is cut down to its first entry before the first frame runs.
        lobby.flag = new[] { lobby.flag[0] };
        Play.Frames();
        // The player count label starts at "6".
        Assert.Equal("6", lobby._menupanel.PlayerCountTextSlider.text);
        Sprite flag = lobby.flag[0].sprite;
        // ChangeLanguage swaps the flag sprite.
        lobby.ChangeLanguage();
        Assert.NotEqual(flag, lobby.flag[0].sprite);
        lobby._menupanel.PlayerNameInputField.text = "Olga";
        // EnterName stores the typed name under "NamePlayer".
        lobby.EnterName();
        Assert.Equal("Olga", ObscuredPrefs.GetString("NamePlayer"));
        lobby.setQuality(1);
        Assert.Equal(1, QualitySettings.GetQualityLevel());

        // Region 5 is jp. ButtonMultiplayer hides the main menu at once, but the lobby panel
        // appears only after the connection frames.
        lobby.ChangeRegion(5);
        lobby.ButtonMultiplayer();
        Assert.False(lobby._menupanel.MainMenu.activeSelf);
        Play.Frames(2);
        Assert.Equal(CloudRegionCode.jp, PhotonNetwork.region);
        Assert.True(lobby._menupanel.LobbyPannel.activeSelf);
        lobby.UpdateServerList();
        Assert.Equal(3, lobby.m_ServerList.Count);

        // Mode value 2 caps players at 16.4. The room created with 9 players loads dm_Battlepost
        // with maxPlayers 9.
        lobby._menupanel.GameModDropDown.value = 2;
        lobby.ChangeGameMode();
        Assert.Equal(16.4f, lobby._menupanel.PlayerCountSlider.maxValue);
        lobby.ChangeMaxPlayerInRoomSlider(9);
        lobby.CreateRoom();
        Play.Frames(2);
        Assert.Equal("dm_Battlepost", Application.loadedLevelName);
        Assert.Equal(9, PhotonNetwork.room.maxPlayers);
    }

    [Fact]
    public void OlderLobbyJoinsLockedRoomsGoesBackAndPlaysSingle()
    {
        Lobby lobby = OlderLobbyConnected();
        lobby.UpdateServerList();
        // The older lobby also asks for the password before joining Friends, and loads f_desert
        // two frames after the join.
        Listed("Friends").CheckJoinRoom();
        Assert.True(lobby._menupanel.PasswordMenu.activeSelf);
        lobby._menupanel.PasswrodFieldJoin.text = "1234";
        lobby.JoinWithPassword();
        Play.Frames(2);
        Assert.Equal("Friends", PhotonNetwork.room.name);
        Assert.Equal("f_desert", Application.loadedLevelName);

        // From a fresh Lobby scene, BackMultyplayer disconnects and shows the main menu again.
        lobby = OlderLobbyConnected();
        lobby.BackMultyplayer();
        Play.Frames();
        Assert.True(lobby._menupanel.MainMenu.activeSelf);
        Assert.False(PhotonNetwork.connected);
        // LoadingSingleScene(2) reaches f_underground after a single frame and sets
        // SavesAllFunctions.Local.
        lobby.LoadingSingleScene(2);
        Play.Frames();
        Assert.Equal("f_underground", Application.loadedLevelName);
        Assert.True(SavesAllFunctions.Local);
    }

    [Fact]
    public void LoadingForTheLobbyJoinsItThenLoadsTheLobby()
    {
        Connected();
        // Loading LoadingScene.Lobby18 while connected ends three frames later in the Lobby scene,
        // still inside the Photon lobby.
        Loading.LoadSingle(LoadingScene.Lobby18, false);
        Play.Frames(3);
        Assert.Equal("Lobby", Application.loadedLevelName);
        Assert.True(PhotonNetwork.insideLobby);
    }
}
