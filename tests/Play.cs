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
    public static void Start(string scene)
    {
        Engine.Reset();
        ObscuredPrefs.DeleteAll();
        PlayerPrefs.DeleteAll();
        PhotonNetwork.ResetServer();
        PlayFabServer.Reset();
        Appodeal.Unload();
        CrossPlatformInputManager.ResetButtons();
        Scenes.Register();
        Engine.Load(scene);
    }

    public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    public static void Frames(int n = 1)
    {
        for (int i = 0; i < n; i++) Engine.Step();
    }
}
