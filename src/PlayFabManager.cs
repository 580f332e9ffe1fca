/*
 * Keeps a static Instance and, every frame, shows ButtonConnect only while no PlayFab client is
 * logged in.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine.UI;
using PlayFab.SharedModels;

public class PlayFabManager : MonoBehaviour
{
    // ссылка на класс, который отвечает за покупку в облаке
    // 参考类，这是有关购买服务
    public PlayFabShop s_PlayerFabShop;

    public GameObject ButtonConnect;

    public static PlayFabManager Instance { get; private set; }

    public Text PlayFabID;
    public string PlayFabIdTest;
    private string logText;
    private string errormesage;
    public GUISkin fb_GUISkin;

    private void Awake()
    {
        Instance = this;
    }
    void Update()
    {
        // Polled each frame, so the button follows logins and logouts without events.
        if (PlayFabClientAPI.IsClientLoggedIn())
            ButtonConnect.SetActive(false);
        else
            ButtonConnect.SetActive(true);

    }

    void OnGUI()
    {
    }

}
