/*
 * Drives the in-game player through its canvas toggles, options, chat, kicking, admin console, map
 * saving, leaving and room-property counters. Each test starts from a player returned by
 * Play.Single or Play.InRoom and reaches the components through PlayerSetup's s_ fields. Most
 * tests call a handler, then assert on GameObject activity, UI text, ObscuredPrefs keys or the
 * RPCs recorded in PhotonNetwork.SentRpcs. Peers are added with PhotonNetwork.AddPlayer and given
 * avatars with InstantiateFor, whose data is a skin index followed by a flag that these tests set
 * true for admin avatars. Incoming RPCs are run directly with PhotonView.Execute, whose last
 * argument names the sender.
 */
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class InGameTests
{
    [Fact]
    public void ToolsWeaponPanelScreensAndUiToggle()
    {
        PlayerSetup player = Play.Single();
        PlayerOthers others = player.s_PlayerOthers;
        CanvasPlayer canvas = others.c_CanvasPlayer;

        // The first ButtonOpenToolsMenu call shows the tools menu and hides the player button
        // panels. The second call brings up the weapon panels canvas, so the same button
        // alternates between two layouts.
        others.ButtonOpenToolsMenu();
        Assert.True(canvas.ToolsMenuCanvas.activeSelf);
        Assert.False(canvas.PalyerButtonPanels.activeSelf);
        others.ButtonOpenToolsMenu();
        Assert.True(canvas.PlayerWeaponPanelsCanvas.activeSelf);
        others.OpenOrCloseWeaponPanel();
        Assert.True(canvas.WeaponPanelCanvas.activeSelf);
        // After the weapon panel has been opened, CanvasClose is expected to hide screen 1 of
        // CanvasScreeen.
        others.CanvasClose();
        Assert.False(others.CanvasScreeen[1].activeSelf);

        // The colour is saved so the assertions can show that the second CanvasUIOff restores it
        // exactly, alpha included.
        Color before = others.CanvasImage[0].color;
        // CanvasUIOff toggles. The first call drops the image alpha to 0.00001 and hides text
        // group 0. The second call restores the saved colour and shows group 0 again, while group
        // 1 stays hidden.
        others.CanvasUIOff();
        Assert.Equal(0.00001f, others.CanvasImage[0].color.a);
        Assert.False(others.UITextAndOthers[0].activeSelf);
        others.CanvasUIOff();
        Assert.Equal(before, others.CanvasImage[0].color);
        Assert.True(others.UITextAndOthers[0].activeSelf);
        Assert.False(others.UITextAndOthers[1].activeSelf);
    }

    [Fact]
    public void EscapeOptionsFpsAndSettings()
    {
        PlayerSetup player = Play.Single();
        PlayerOthers others = player.s_PlayerOthers;
        CanvasPlayer canvas = others.c_CanvasPlayer;
        // Escape is read during a frame update, so a frame runs before the options canvas is
        // checked.
        Engine.Press(KeyCode.Escape);
        Play.Frames();
        Assert.True(canvas.OptionMenuCanvas.activeSelf);
        // With a graphics submenu open, a second Escape is expected to close both that submenu and
        // the options menu.
        canvas.GraphicsMenuCanvas.SetActive(true);
        Engine.Press(KeyCode.Escape);
        Play.Frames();
        Assert.False(canvas.OptionMenuCanvas.activeSelf);
        Assert.False(canvas.GraphicsMenuCanvas.activeSelf);
        // One second of simulated time lets the counter refresh. The regex accepts any of three
        // readings rather than one exact figure.
        Engine.Run(1f);
        Assert.Matches("^FPS (48|50|52)$", others.FPSCoutnerText.text);

        // Worked example: 3.14 is shown as "3.1" and applied to YSensitivity as 3.1, while the
        // full 3.14 is stored in ObscuredPrefs under "Sensivity".
        canvas.SensivitySlider.value = 3.14f;
        others.ChangeSensivity();
        Assert.Equal("3.1", canvas.currentSensivity.text);
        Assert.Equal(3.1f, player.s_RigidibodyFPSController.mouseLook.YSensitivity, 3);
        Assert.Equal(3.14f, ObscuredPrefs.GetFloat("Sensivity"), 3);
        // Each graphics setter is checked by its effect: depth of field enabled on the camera,
        // SSAO disabled, and the bloom toggle switched on.
        others.SetDepth(true);
        others.SetSSAO(false);
        others.SetBloom(true);
        Assert.True(player.m_Camera.GetComponent<DepthOfFieldDeprecated>().enabled);
        Assert.False(player.m_Camera.GetComponent<ScreenSpaceAmbientOcclusion>().enabled);
        Assert.True(others.ToggleBloom.isOn);
        others.setQuality(3);
        Assert.Equal(3, ObscuredPrefs.GetInt("QualitySetting"));
    }

    [Fact]
    public void ChatMessagesAndNoticesThatVanish()
    {
        // Prefs are wiped first so that no value stored by an earlier test affects the player who
        // joins the room.
        ObscuredPrefs.DeleteAll();
        PlayerSetup player = Play.InRoom(1);
        PlayerOthers others = player.s_PlayerOthers;
        // EnterMessage posts the input with a "Me: " prefix as entry 0 of the full chat and then
        // clears the field.
        others.m_ChatInput.text = "hello";
        others.EnterMessage();
        Assert.Equal("Me: hello", others.AllMessageInChat[0].GetComponent<Text>().text);
        Assert.Equal(string.Empty, others.m_ChatInput.text);
        // Once admin is set, EnterMessage posts again even though the input is empty, and its copy
        // in the local chat (entry 1) is coloured red.
        player.admin = true;
        others.EnterMessage();
        Assert.Equal(Color.red, others.AllMessageInLocalChat[1].GetComponent<Text>().color);

        // Opening the chat shows the full ChatCanvas and hides the ChatLocal overlay.
        others.ChatOpen();
        Assert.True(others.c_CanvasPlayer.ChatCanvas.activeSelf);
        Assert.False(others.c_CanvasPlayer.ChatLocal.activeSelf);

        // A peer joining and then leaving each adds a line. "Connected" lands at index 2 of the
        // full chat and "Disconnect" at index 3 of the local chat, so the two lists grow in step.
        PhotonPlayer other = PhotonNetwork.AddPlayer("Other");
        PhotonNetwork.RemovePlayer(other);
        Assert.Equal("Other Connected", others.AllMessageInChat[2].GetComponent<Text>().text);
        Assert.Equal("Other Disconnect", others.AllMessageInLocalChat[3].GetComponent<Text>().text);
        // After 10.1 s, CheckMessage empties the local chat, while the full chat keeps all four
        // messages.
        Engine.Run(10.1f);
        others.CheckMessage();
        Assert.Empty(others.AllMessageInLocalChat);
        Assert.Equal(4, others.AllMessageInChat.Count(m => m != null));
    }

    [Fact]
    public void MasterKicksOthersButNotAnAdmin()
    {
        PlayerSetup player = Play.InRoom(1);
        PhotonPlayer other = PhotonNetwork.AddPlayer("Other");
        PhotonPlayer admin = PhotonNetwork.AddPlayer("Admin");
        // Other gets an avatar with the flag false and Admin one with the flag true.
        GameObject kicked = PhotonNetwork.InstantiateFor(other, "Player", new Vector3(5, 1, 0), Quaternion.identity, new object[] { 0, false });
        PhotonNetwork.InstantiateFor(admin, "Player", new Vector3(-5, 1, 0), Quaternion.identity, new object[] { 0, true });
        Play.Frames();

        // Refresh rebuilds the kick list in player order: the local player first, then the peers
        // in the order they joined.
        player.s_PlayerOthers.Refresh();
        var list = player.s_PlayerOthers.m_ListPlayerKick.Select(g => g.GetComponent<PlayerListFunction>()).ToList();
        Assert.Equal(new[] { "Me", "Other", "Admin" }, list.Select(l => l.pLayerName.text));
        // Kicking the admin (index 2) or oneself (index 0) sends nothing. Only the plain peer gets
        // a KickPlayer RPC, addressed to that player.
        list[2].KickPlayer();
        list[0].KickPlayer();
        Assert.DoesNotContain(PhotonNetwork.SentRpcs, r => r.method == "KickPlayer");
        list[1].KickPlayer();
        Assert.Equal(other, PhotonNetwork.SentRpcs.Single(r => r.method == "KickPlayer").player);
        // After one frame the kicked player's list entry is destroyed, which Unity's overloaded ==
        // reports as null.
        Play.Frames();
        Assert.True(list[1] == null);
        // The peer's avatar is removed only when that peer actually leaves the room.
        PhotonNetwork.RemovePlayer(other);
        Play.Frames();
        Assert.True(kicked == null);
    }

    [Fact]
    public void KickedPlayerIsToldAndDisconnectedOnlyByTheMasterOrAnAdmin()
    {
        // others: 2 adds two peers; playerList[0] is the master and playerList[1] is a plain peer.
        PlayerSetup player = Play.InRoom(1, others: 2);
        PhotonPlayer master = PhotonNetwork.playerList[0], plain = PhotonNetwork.playerList[1];
        GameObject youKicked = player.s_PlayerOthers.c_CanvasPlayer.YouKicked;
        // A KickPlayer sent by a plain peer that has no admin-flagged avatar is ignored.
        player.photonView.Execute("KickPlayer", new object[0], plain);
        Assert.False(youKicked.activeSelf);
        // Once the same peer owns an admin-flagged avatar, its KickPlayer is honoured and the
        // YouKicked notice shows.
        PhotonNetwork.InstantiateFor(plain, "Player", new Vector3(5, 1, 0), Quaternion.identity, new object[] { 0, true });
        Play.Frames();
        player.photonView.Execute("KickPlayer", new object[0], plain);
        Assert.True(youKicked.activeSelf);
        youKicked.SetActive(false);
        // The master is obeyed without owning any avatar.
        player.photonView.Execute("KickPlayer", new object[0], master);
        Assert.True(youKicked.activeSelf);
        // Disconnection follows the notice after about 3 seconds: still connected at 2.9 s, gone
        // by 3.1 s.
        Engine.Run(2.9f);
        Assert.True(PhotonNetwork.connected);
        Engine.Run(0.2f);
        Assert.False(PhotonNetwork.connected);
    }

    [Fact]
    public void AdminSetsRoomRulesAndGivesMoneyAndVehicles()
    {
        PlayerSetup player = Play.InRoom(1);
        PlayerAdminConsole console = player.s_PlayerAdminConsole;
        PhotonPlayer other = PhotonNetwork.AddPlayer("Other");

        // Each rule setter writes the room property and mirrors it in a local field. Building also
        // broadcasts RpcBuilding to all players.
        console.FriendlyFire(false);
        Assert.False(RoomPropertyFunction.GetFriendlyFire());
        Assert.False(player.s_PlayerShooter.b_friendlyFire);
        console.Building(false);
        Assert.False(RoomPropertyFunction.GetBuilding());
        Assert.False(console.b_build);
        Assert.Contains(PhotonNetwork.SentRpcs, r => r.method == "RpcBuilding" && r.target == PhotonTargets.All);
        console.Building(true);
        Assert.True(console.b_build);
        // Building is switched back on, then an admin avatar for Other sends RpcBuilding. The
        // handler follows the room property, set to false just before, so b_build drops to false.
        GameObject admin = PhotonNetwork.InstantiateFor(other, "Player", new Vector3(5, 1, 0), Quaternion.identity, new object[] { 0, true });
        RoomPropertyFunction.SetBuilding(false);
        admin.GetComponent<PhotonView>().Execute("RpcBuilding", new object[0]);
        Assert.False(console.b_build);

        // MoneyPlayerList fills the list with the local player at index 0 and Other at index 1.
        console.MoneyPlayerList();
        PlayerListFunction me = console.m_ListPlayerGiveMoneys[0].GetComponent<PlayerListFunction>();
        PlayerListFunction them = console.m_ListPlayerGiveMoneys[1].GetComponent<PlayerListFunction>();
        Assert.Equal("Other", them.pLayerName.text);
        // Giving money to oneself never writes "Coins" locally, whether the amount is empty or
        // 500. Coins arrive only through RpcGiveMoney.
        me.GiveMoney();
        Assert.False(ObscuredPrefs.HasKey("Coins"));
        console.MoneyForPlayerText.text = "500";
        me.GiveMoney();
        Assert.False(ObscuredPrefs.HasKey("Coins"));
        // Two grants of 500 from the admin add up to 1000, so RpcGiveMoney adds to the stored
        // balance rather than replacing it.
        admin.GetComponent<PhotonView>().Execute("RpcGiveMoney", new object[] { 500 }, other);
        admin.GetComponent<PhotonView>().Execute("RpcGiveMoney", new object[] { 500 }, other);
        Assert.Equal(1000, ObscuredPrefs.GetInt("Coins"));
        // Giving money to Other sends RpcGiveMoney addressed to that player.
        them.GiveMoney();
        Assert.Equal(other, PhotonNetwork.SentRpcs.Last(r => r.method == "RpcGiveMoney").player);

        console.ObjectPlayerList();
        console.ObjectForPlayerText.text = "Car3";
        // Vehicles follow the same path. The self-gift writes nothing, the admin RPC sets the
        // vehicle's key to 1, and gifting Other sends the vehicle name as the only argument,
        // addressed to that player.
        console.m_ListPlayerGiveObjects[0].GetComponent<PlayerListFunction>().GiveVechile();
        Assert.False(ObscuredPrefs.HasKey("Car3"));
        admin.GetComponent<PhotonView>().Execute("RpcGiveVechile", new object[] { "Car3" }, other);
        Assert.Equal(1, ObscuredPrefs.GetInt("Car3"));
        console.m_ListPlayerGiveObjects[1].GetComponent<PlayerListFunction>().GiveVechile();
        Assert.Equal(new object[] { "Car3" }, PhotonNetwork.SentRpcs.Last().args);
        Assert.Equal(other, PhotonNetwork.SentRpcs.Last().player);
    }

    [Fact]
    public void MapIsSavedOnlyInSoloAndSandboxWithAName()
    {
        PlayerSetup player = Play.Single();
        // Aiming down at 45 degrees from (0,1,0) places the prop at a known spot, whose saved
        // position starts with 0;0;1.8.
        Play.Aim(player, new Vector3(0, 1, 0), 45);
        player.SpawnObject("Props1");
        // A GUID in the temp path keeps each run's file distinct.
        string file = Path.Combine(Path.GetTempPath(), "map" + System.Guid.NewGuid().ToString("N"));
        InputField name = player.s_PlayerOthers.c_CanvasPlayer.SaveNameText;
        // The first SaveMap runs while the name field is still empty.
        player.s_PlayerOthers.SaveMap();
        name.text = file;
        player.s_PlayerOthers.SaveMap();
        // SaveMap appends ".xml". The file's root element is the scene name, and splitting on
        // "<Object " gives 5 parts, which means 4 objects are stored, the spawned prop among them.
        string saved = File.ReadAllText(file + ".xml");
        Assert.StartsWith("<f_desert>", saved);
        Assert.Equal(5, saved.Split("<Object ").Length);
        Assert.Contains("Name=\"Props1\" Position=\"0;0;1.8", saved);
        // A successful save clears the name field.
        Assert.Equal(string.Empty, name.text);

        // In a mode 3 room on dm_Battlepost, SaveMap writes no file even though a name is set.
        player = Play.InRoom(3, "dm_Battlepost");
        player.s_PlayerOthers.c_CanvasPlayer.SaveNameText.text = file + "dm";
        player.s_PlayerOthers.SaveMap();
        Assert.False(File.Exists(file + "dm.xml"));
    }

    [Fact]
    public void LeavingGoesBackToTheMenuOrDisconnects()
    {
        Play.Start("Menu");
        Play.Frames();
        // LoadingSingleScene(1) followed by three frames passes through the loading step into the
        // map.
        Play.Find<PhotonMultiplayer>().LoadingSingleScene(1);
        Play.Frames(3);
        // Leaving a single game returns to Menu. Exactly one SavesAllFunctions must exist
        // afterwards, so returning does not create a second one.
        Manager.Instance.PlayerSetup.s_PlayerOthers.PlayerDisconnect();
        Play.Frames();
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Single(Object.FindObjectsOfType<SavesAllFunctions>());

        PlayerSetup player = Play.InRoom(1);
        // In a room, PlayerDisconnect disconnects and drops the room at once; the Menu scene
        // follows two frames later.
        player.s_PlayerOthers.PlayerDisconnect();
        Assert.False(PhotonNetwork.connected);
        Assert.Null(PhotonNetwork.room);
        Play.Frames(2);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Single(Object.FindObjectsOfType<SavesAllFunctions>());
    }

    [Fact]
    public void RoomPropertiesKeepCountersAndDefaults()
    {
        Play.InRoom(1);
        // With the custom properties cleared, each getter falls back to a default: 0 for the item
        // score, 1 for mobs, wave, mode, map and time of day, and true for both rules.
        PhotonNetwork.room.customProperties.Clear();
        Assert.Equal(0, RoomPropertyFunction.GetItemScore());
        Assert.Equal(1, RoomPropertyFunction.GetCountMobs());
        Assert.Equal(1, RoomPropertyFunction.GetCurrentWave());
        Assert.Equal(1, RoomPropertyFunction.GetGameMode());
        Assert.Equal(1, RoomPropertyFunction.GetGameMap());
        Assert.Equal(1, RoomPropertyFunction.GetGameTimeDay());
        Assert.True(RoomPropertyFunction.GetFriendlyFire());
        Assert.True(RoomPropertyFunction.GetBuilding());

        // Trace: item score 0+1+1-1 = 1; mobs 1+1-1-1 = 0; wave 1-1+1+1 = 2. The result of 2 shows
        // that removing a wave goes below the default of 1 rather than stopping there.
        RoomPropertyFunction.AddItemScore();
        RoomPropertyFunction.AddItemScore();
        RoomPropertyFunction.RemoveItemScore();
        RoomPropertyFunction.AddMobCount();
        RoomPropertyFunction.RemoveWaveCount();
        RoomPropertyFunction.AddWaveCount();
        RoomPropertyFunction.AddWaveCount();
        RoomPropertyFunction.RemoveMobCount();
        RoomPropertyFunction.RemoveMobCount();
        Assert.Equal(1, RoomPropertyFunction.GetItemScore());
        Assert.Equal(0, RoomPropertyFunction.GetCountMobs());
        Assert.Equal(2, RoomPropertyFunction.GetCurrentWave());
    }
}
