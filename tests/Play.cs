// Shared start for the tests: a fresh engine, server stand-ins and preferences, then a scene
// loaded through the example's builders, as the start command does.
using AppodealAds.Unity.Api;
using CodeStage.AntiCheat.ObscuredTypes;
using PlayFab;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static void Reset()
    {
        System.Environment.SetEnvironmentVariable("GOOGLE_PLAY_ACCOUNT", null);
        Engine.Reset();
        ObscuredPrefs.DeleteAll();
        PlayerPrefs.DeleteAll();
        PhotonNetwork.ResetServer();
        PlayFabServer.Reset();
        Appodeal.Unload();
        CrossPlatformInputManager.ResetButtons();
        SavesAllFunctions.Local = false;
        Scenes.Register();
    }

    public static void Start(string scene)
    {
        Reset();
        Engine.Load(scene);
    }

    /// <summary>Joins a room of that game mode on the loopback server, then loads the map in it. With
    /// others in it already, the first of them is the master client.</summary>
    public static PlayerSetup InRoom(int mode, string map = "f_desert", bool reset = true, int others = 0)
    {
        if (reset) Reset();
        PhotonNetwork.playerName = "Me";
        PhotonNetwork.ConnectToRegion(CloudRegionCode.eu, "1.0");
        Engine.Step();
        var options = new RoomOptions { maxPlayers = 8, customRoomProperties = new ExitGames.Client.Photon.Hashtable() };
        options.customRoomProperties.Add("C1", mode);
        options.customRoomProperties.Add("C0", 1);
        options.customRoomProperties.Add("CurrentProps", 0);
        PhotonNetwork.AddServerRoom("Room", options, others);
        PhotonNetwork.JoinRoom("Room");
        Engine.Step();
        Engine.Load(map);
        Frames();
        return Manager.Instance.PlayerSetup;
    }

    /// <summary>An admin in a room sends this client the admin console's gift RPC (coins or a vehicle),
    /// then the client leaves the room and is back in the menu; the prefs keep the gift.</summary>
    public static void AdminGift(string rpc, object what)
    {
        InRoom(1, reset: false, others: 1);
        PhotonPlayer admin = PhotonNetwork.playerList[0];
        GameObject copy = PhotonNetwork.InstantiateFor(admin, "Player", new Vector3(5, 1, 0), Quaternion.identity, new object[] { 0, true });
        copy.GetComponent<PhotonView>().Execute(rpc, new[] { what }, admin);
        PhotonNetwork.Disconnect();
        Frames(2);
    }

    /// <summary>Starts a map in single play and returns the local player after its first frame.</summary>
    public static PlayerSetup Single(string map = "f_desert", bool reset = true)
    {
        if (reset) Reset();
        Engine.Load(map);
        Frames();
        return Manager.Instance.PlayerSetup;
    }

    public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    public static void Frames(int n = 1)
    {
        for (int i = 0; i < n; i++) Engine.Step();
    }

    public static void Button(string name)
    {
        CrossPlatformInputManager.SetButtonDown(name);
        Engine.Step();
    }

    public static void Release(string name)
    {
        CrossPlatformInputManager.SetButtonUp(name);
        Engine.Step();
    }

    /// <summary>Puts the player at a place, looking along +z and down by that many degrees.</summary>
    public static void Aim(PlayerSetup player, Vector3 position, float down)
    {
        player.transform.position = position;
        player.m_Camera.transform.localRotation = Quaternion.Euler(down, 0, 0);
    }
}
