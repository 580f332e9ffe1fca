/*
 * Two-step scene switch: LoadSingle stores the target scene and mode in static properties, which
 * survive the scene change, then opens "LoadingScene"; Start on the object in that scene reads
 * them and loads the target either locally or through Photon.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    private static LoadingScene _nextScene { get; set; }
    private static bool _single { get; set; }

    private bool isContollable = false;

    void Start()
    {
        if (_nextScene == LoadingScene.Lobby18)
        { 
            PhotonNetwork.networkingPeer.OpJoinLobby(TypedLobby.Default);
        }

        if (_single)
        {
            // Adding the enum to string.Empty gives its member name, which is used as the scene
            // name.
            SceneManager.LoadScene(string.Empty + _nextScene);
        }
        else
        {
            PhotonNetwork.LoadLevel(string.Empty + _nextScene);
        }
    }


    public static void LoadSingle(LoadingScene nextScene, bool single)
    {
        _nextScene = nextScene;
        _single = single;

        if (single)
        {
            SceneManager.LoadScene("LoadingScene");
        }
        else
        {
            PhotonNetwork.LoadLevel("LoadingScene");
        }
        Debug.Log("LoadingSignle");
    }

    void OnJoinedLobby()
    {
        PhotonNetwork.LoadLevel("Lobby");
        Debug.Log("Lobby");
    }

    void OnJoinedRoom()
    {
        PhotonNetwork.LoadLevel(string.Empty + _nextScene);
        Debug.Log("Game");
    }

}
