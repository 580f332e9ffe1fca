/*
 * Runs the main menu: it switches the UI panels grouped in MenuPanels, swaps connect, lobby and
 * main panels on Photon callbacks, and shows Appodeal ads. A panel hidden by OpenSettingMenu is
 * kept in CurrentMenu so the return methods can restore it. For rewarded videos, BonusCrystal or
 * BonusMoneySC set a string first, and onRewardedVideoFinished reads it to choose the PlayFab
 * currency to grant.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

[System.Serializable]
public class MenuPanels
{
    public GameObject MainMenu;
    public GameObject MainButtonPanel;
    public GameObject PlayMenuPanel;
    public GameObject LobbyMenu;
    public GameObject LoadingPanel;
    public GameObject ConnectPanel;
    public GameObject GooglePlayerIcon;
    public GameObject RegionPanel;
    public GameObject SimpelSandboxObj;
}

public class MainMenu : MonoBehaviour, IInterstitialAdListener, IRewardedVideoAdListener, ISkippableVideoAdListener
{

    private GameObject CurrentMenu;
    public MenuPanels MenuPanels;

    public Setting SettingScript;

    public Shops m_Shops;

    public PhotonMultiplayer Multiplayer;

    public FreeCar FreeCar;


    public Sprite[] TimeSprites;

    /// <summary>
    /// Zero-based index into TimeSprites, starting at 0 for each new instance, so Start always
    /// reports 1.
    /// </summary>
    ObscuredInt currentTimeDay = 0;


    /// <summary>
    /// Set to "SC" or "CR" just before a rewarded video; any value other than "SC", including the
    /// initial empty string, makes the reward crystals.
    /// </summary>
    string BonusVideroRewarder = string.Empty;
    private void Awake()
    {
        SetAll();

        SettingScript.OnStartVolume();

        Appodeal.setSkippableVideoCallbacks(this);
        Appodeal.setInterstitialCallbacks(this);

        m_Shops.OnAwake();
    }

    /// <summary>
    /// Writes 1 under each listed key on every Awake, so these entries hold 1 whatever was stored
    /// before.
    /// </summary>
    void SetAll()
    {
        ObscuredPrefs.SetInt("GravyGunPG2", 1);
        ObscuredPrefs.SetInt("Player1", 1);
        ObscuredPrefs.SetInt("P250_Skin1", 1);
        ObscuredPrefs.SetInt("AK-47_Skin1", 1);
        ObscuredPrefs.SetInt("Katana", 1);
        ObscuredPrefs.SetInt("M4_Skin1", 1);
        ObscuredPrefs.SetInt("SniperRifle_Skin1", 1);
        ObscuredPrefs.SetInt("Shotgun", 1);
        ObscuredPrefs.SetInt("BuildTool", 1);
        ObscuredPrefs.SetInt("Shotgun_Skin1", 1);
        ObscuredPrefs.SetInt("UMP45_Skin1", 1);
    }
    void Start()
    {
        SettingScript.SpriteLanguageChange();

        SavesAllFunctions.Instance.ChangeTimeDay((currentTimeDay + 1));

        m_Shops.OnLoadSkin();

        // Without a saved "Region2" key the region panel opens and the main button panel is hidden
        // through OpenSettingMenu, so it can be restored later.
        if (!ObscuredPrefs.HasKey("Region2"))
        {
            MenuPanels.RegionPanel.SetActive(true);
            OpenSettingMenu(MenuPanels.MainButtonPanel);
        }
        m_Shops.OnStart();
    }


    void Update()
    {

    }

    /// <summary>
    /// Controlling the Menu Panels
    /// </summary>

    public void OpenSettingMenu(GameObject currentMenu)
    {
        // Hides the given menu and the Google Play icon, and remembers the menu for
        // ReturnToOldMenu, ExitSettingMenu and BackMultyplayer.
        currentMenu.SetActive(false);

        MenuPanels.GooglePlayerIcon.SetActive(false);


        CurrentMenu = currentMenu;
    }

    public void ReturnToOldMenu()
    {
        // Restores the remembered menu, or the main menu when none was hidden yet, then shows the
        // icon again; ExitSettingMenu does the same.
        if (CurrentMenu != null)
        { 
            CurrentMenu.SetActive(true);
        }
        else
        {
            MenuPanels.MainMenu.SetActive(true);
        }
        MenuPanels.GooglePlayerIcon.SetActive(true);
    }
    public void ExitSettingMenu()
    {
        if (CurrentMenu != null)
        {
            CurrentMenu.SetActive(true);
        }
        else
        {
            MenuPanels.MainMenu.SetActive(true);
        }
        MenuPanels.GooglePlayerIcon.SetActive(true);
    }

    public void ExitGame()
    {
        Application.Quit();
       
    }

    /// <summary>
    /// Integer Random.Range excludes its upper bound, so the proposed room names run from Room1 to
    /// Room999999.
    /// </summary>
    void OnJoinedLobby()
    {
        MenuPanels.ConnectPanel.SetActive(false);
        MenuPanels.LobbyMenu.SetActive(true);
        MenuPanels.SimpelSandboxObj.SetActive(true);
        Multiplayer.ServerNameInputField.text = "Room" + Random.Range(1, 1000000);
    }

    void OnDisconnectedFromPhoton()
    {
        MenuPanels.MainButtonPanel.SetActive(true);
        MenuPanels.PlayMenuPanel.SetActive(false);
        MenuPanels.LobbyMenu.SetActive(false);
        MenuPanels.ConnectPanel.SetActive(false);
        MenuPanels.SimpelSandboxObj.SetActive(true);
        MenuPanels.GooglePlayerIcon.SetActive(true);
    }

    public void BackMultyplayer()
    {
        MenuPanels.LobbyMenu.SetActive(false);
        CurrentMenu.SetActive(true);
        PhotonNetwork.Disconnect();
    }

    public void PlayReklama()
    {
        // An "AdsBlock" value of 1 stops ads shown through this method; showReklama itself does
        // not check it.
        if (ObscuredPrefs.HasKey("AdsBlock") && ObscuredPrefs.GetInt("AdsBlock") == 1)
        {
            return;
        }
        showReklama();
    }

    public void showReklama()
    {     
        // Integer Random.Range gives 1 to 99, so 19 of 99 values pick a skippable video and the
        // rest an interstitial; an unloaded type shows nothing.
        int rand = Random.Range(1,100);
        if(rand < 20)
        {
            if (Appodeal.isLoaded(Appodeal.SKIPPABLE_VIDEO))
            {
                Appodeal.show(Appodeal.SKIPPABLE_VIDEO);
            }
        }
        else
        {
            if (Appodeal.isLoaded(Appodeal.INTERSTITIAL)){
                Appodeal.show(Appodeal.INTERSTITIAL);
            }
        }   
        
    }

    public void ChangeTimeDay(Image im)
    {
        // Advances the index and wraps at the last sprite: with three sprites it goes 0, 1, 2, 0,
        // and the save gets 3 for index 2.
        currentTimeDay = (currentTimeDay != TimeSprites.Length - 1) ? currentTimeDay += 1 : currentTimeDay = 0;
        SavesAllFunctions.Instance.ChangeTimeDay((currentTimeDay + 1));
        im.sprite = TimeSprites[currentTimeDay];
    }



    public void BonusCrystal()
    {
        BonusVideroRewarder = "CR";
        showRewarderVideo();
    }

    public void BonusMoneySC()
    {
        BonusVideroRewarder = "SC";
        showRewarderVideo();
    }


    public void showRewarderVideo()
    {
        // Registers for rewarded-video callbacks each time, then shows the video only if one is
        // loaded; otherwise nothing is shown and no reward follows.
        Appodeal.setRewardedVideoCallbacks(this);
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
    }

    IEnumerator IEOpenPlayerMenu()
    {
        yield return new WaitForSeconds(3);
        // After three seconds the play menu opens only if neither the lobby nor the main buttons
        // became active meanwhile.
        if(!MenuPanels.LobbyMenu.activeSelf && !MenuPanels.MainButtonPanel.activeSelf)
        {
            MenuPanels.PlayMenuPanel.SetActive(true);
        }
    }


    private void OnJoinedRoom()
    {
        MenuPanels.LobbyMenu.SetActive(false);
        MenuPanels.GooglePlayerIcon.SetActive(false);
        MenuPanels.SimpelSandboxObj.SetActive(false);
    }

    #region Rewarded Video
    public void onRewardedVideoLoaded  ()
    {
        print("Video loaded");
    }
    public void onRewardedVideoFailedToLoad  ()
    {
        print("Video failed");
    }
    public void onRewardedVideoShown()
    {
        print("Video shown");
    }

    public void onRewardedVideoClosed()
    {
        print("Video closed");
    }

    public void onRewardedVideoFinished  (int amount, string name)
    {
        // Grants 3500 SC for the money bonus and 1 CR otherwise, then refreshes the balance;
        // Appodeal's amount and name are ignored.
        if(BonusVideroRewarder == "SC")
        {
            PlayFabFunction.AddVirtualCurrency("SC", 3500);
            PlayFabManager.Instance.s_PlayerFabShop.ShowVirtualCurrency("SC");
        }
        else
        {
            PlayFabFunction.AddVirtualCurrency("CR", 1);
            PlayFabManager.Instance.s_PlayerFabShop.ShowVirtualCurrency("CR");
        }
       
    }
#endregion



    #region SkipVideo

    public void onSkippableVideoLoaded()
    {
        print("Video loaded");
    }

    public void onSkippableVideoFailedToLoad()
    {
        print("Video loaded");
    }

    public void onSkippableVideoShown()
    {
        print("Video shown");
    }

    public void onSkippableVideoFinished()
    {
    }

    public void onSkippableVideoClosed()
    {

    }

    #endregion

    #region InterstitialAd
    public void onInterstitialLoaded() { print("Interstitial loaded"); }
    public void onInterstitialFailedToLoad() { print("Video loaded"); }
    public void onInterstitialShown() { print("Interstitial opened"); }
    public void onInterstitialClosed() { }
    public void onInterstitialClicked() { }

    #endregion


}
