/*
 * Runs the player's HUD and client-side upkeep. On Start, the owned player (or any player in
 * single mode) detaches its canvas, reloads saved sensitivity and post-effect settings from
 * ObscuredPrefs, and hides panels by game mode. Remote copies only label their name tag and
 * destroy their canvas. Each frame, remote copies turn the tag toward the camera's view, while the
 * local player handles Escape menus and an FPS readout. Button handlers write settings back and
 * apply them to PlayerSetup's mouse look and the cameras. Join, leave and chat events spawn text
 * objects into two containers, and Photon RPCs relay chat and kicks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.UI;

/// <summary>
/// Uses the PlayerSetup on the same object, which Start caches. Sensitivity, chat, kick and
/// disconnect handlers all rely on that cached reference, so they assume Start has already run.
/// </summary>
public class PlayerOthers : Photon.MonoBehaviour {

    public CanvasPlayer c_CanvasPlayer;
    private PlayerSetup s_PlayerSetup;

    /// <summary>
    /// CanvasClose flips each of these. CanvasImage01 addresses elements 1 and 2 directly, so the
    /// array needs at least three entries whenever it runs.
    /// </summary>
    public GameObject[] CanvasScreeen;
    public Image[] CanvasImage;
    /// <summary>
    /// SaveAlphaUI fills this with the colors of CanvasImage, index for index, so CanvasUIOff can
    /// put them back. It is allocated one slot longer than CanvasImage, and only the first
    /// CanvasImage.Length slots are filled.
    /// </summary>
    Color[] SaveColorImageUI;
    /// <summary>
    /// CanvasUIOff hides and shows these together; in single mode element 1 stays hidden.
    /// </summary>
    public GameObject[] UITextAndOthers;
    /// <summary>
    /// True while CanvasUIOff has the HUD hidden; each call flips it.
    /// </summary>
    bool UIoff;

    [HideInInspector]
    public List<GameObject> m_ListPlayerKick = new List<GameObject>();

    [HideInInspector]
    public List<GameObject> AllMessageInChat = new List<GameObject>();

    [HideInInspector]
    public List<GameObject> AllMessageInLocalChat = new List<GameObject>();
    /// <summary>
    /// SpawnChatOpenOrNo picks this container while ChatCanvas is active, and SpawnPositionLocal
    /// otherwise.
    /// </summary>
    public GameObject SpawnPosition;
    public GameObject SpawnPositionLocal;
    public GameObject m_SpawnTextMessage;
    public InputField m_ChatInput;

    /// <summary>
    /// Deactivated on start in coop mode and in game mode 3.
    /// </summary>
    public GameObject[] disableCanvasObj;

    public Toggle ToggleDepth;
    public Toggle ToggleBloom;
    public Toggle ToggleSSAO;
    /// <summary>
    /// The depth, SSAO and bloom settings switch the matching component on every camera here. Each
    /// camera must carry all three components, or GetComponent returns null and setting enabled
    /// throws.
    /// </summary>
    public Camera[] m_Cameras;

    /// <summary>
    /// Length of one FPS sampling window, in seconds. The frame count is divided by it, so 30
    /// frames in 0.5 s reads as 60.
    /// </summary>
    private const float fpsMeasurePeriod = 0.5f;
    private int m_FpsAccumulator = 0;
    /// <summary>
    /// Real time at which the current window closes. Starting at 0 makes the first frame close a
    /// window immediately.
    /// </summary>
    private float m_FpsNextPeriod = 0;
    private int m_CurrentFps;

    public Text FPSCoutnerText;

    void Start()
    {
        // Cached before the ownership branch because both branches use it.
        s_PlayerSetup = GetComponent<PlayerSetup>();

        // Single mode treats this instance as local even without Photon ownership.
        if (photonView.isMine || Manager.Instance.single)
        {
            // Unparented so the HUD canvas no longer follows the player's transform.
            c_CanvasPlayer.MainCanvas.transform.SetParent(null);

            if (ObscuredPrefs.HasKey("Sensivity"))
            {
                float GetSensivityFloat = ObscuredPrefs.GetFloat("Sensivity");
                // Truncates to one decimal: 1.37 becomes (int)13.7 = 13, then 1.3. The stored
                // value stays unrounded.
                GetSensivityFloat = (int)(GetSensivityFloat * 10) / 10f;

                c_CanvasPlayer.SensivitySlider.value = GetSensivityFloat;
                c_CanvasPlayer.currentSensivity.text = "" + GetSensivityFloat;
                s_PlayerSetup.currentSensivity = GetSensivityFloat;

                s_PlayerSetup.s_RigidibodyFPSController.mouseLook.XSensitivity = s_PlayerSetup.currentSensivity;
                s_PlayerSetup.s_RigidibodyFPSController.mouseLook.YSensitivity = s_PlayerSetup.currentSensivity;
            }

            // Each effect is restored only if its key was saved earlier; otherwise the toggle and
            // camera components keep their scene state.
            if (ObscuredPrefs.HasKey("Depth"))
            {
                ToggleDepth.isOn = ObscuredPrefs.GetBool("Depth");

                for (int i = 0; i < m_Cameras.Length; i++)
                {
                    m_Cameras[i].GetComponent<UnityStandardAssets.ImageEffects.DepthOfFieldDeprecated>().enabled = ToggleDepth.isOn;
                }
            }

            if (ObscuredPrefs.HasKey("SSAO"))
            {
                ToggleSSAO.isOn = ObscuredPrefs.GetBool("SSAO");

                for (int i = 0; i < m_Cameras.Length; i++)
                {
                    m_Cameras[i].GetComponent<UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion>().enabled = ToggleSSAO.isOn;
                }
            }

            if (ObscuredPrefs.HasKey("Bloom"))
            {
                ToggleBloom.isOn = ObscuredPrefs.GetBool("Bloom");

                for (int i = 0; i < m_Cameras.Length; i++)
                {
                    m_Cameras[i].GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized>().enabled = ToggleBloom.isOn;
                }
            }

            // Coop hides disableCanvasObj. Mode 3 hides them too but forces the weapon panel
            // canvas on. Every other mode leaves them as they are.
            switch (Manager.Instance.GameMode)
            {
                case (int)Manager.GameModeS.coop:
                    for (int i = 0; i < disableCanvasObj.Length; i++)
                    {
                        disableCanvasObj[i].SetActive(false);
                    }
                    break;
                case 3:
                    for (int i = 0; i < disableCanvasObj.Length; i++)
                    {
                        disableCanvasObj[i].SetActive(false);
                    }
                    c_CanvasPlayer.PlayerWeaponPanelsCanvas.SetActive(true);
                    break;
            }

            if (Manager.Instance.GameMode == (int)Manager.GameModeS.coop)
            {

            }

            // The image colors are captured after the panels are set up, so CanvasUIOff has a
            // snapshot to restore.
            SaveAlphaUI();

            c_CanvasPlayer.DashboardColos.Awake();
        }
        else if (!photonView.isMine)
        {
            // Remote copies show their owner's Photon name on the name tag.
            c_CanvasPlayer.TextPlayerName.GetComponent<Text>().text = photonView.owner.name;

            // In coop, the remote body is made kinematic and its capsule a trigger, so local
            // physics neither pushes it nor collides with it.
            if (Manager.Instance.GameMode == (int)Manager.GameModeS.coop)
            {
                s_PlayerSetup.s_RigidibodyFPSController.m_RigidBody.isKinematic = true;
                s_PlayerSetup.s_RigidibodyFPSController.m_Capsule.isTrigger = true;
            }

            // Admins get a red name tag.
            if (s_PlayerSetup.admin)
            {
                c_CanvasPlayer.TextPlayerName.GetComponent<Text>().color = Color.red;
            }

            // Remote copies keep no HUD canvas of their own.
            Destroy(c_CanvasPlayer.MainCanvas);
        }

        // Applies to both branches: in single mode the chat close buttons are hidden.
        if (Manager.Instance.single)
        {
            for (int i = 0; i < c_CanvasPlayer.ChatButtonClose.Length; i++)
            {
                c_CanvasPlayer.ChatButtonClose[i].SetActive(false);
            }
        }

    }

    /// <summary>
    /// Saves the value, reads it back into the toggle, then sets every camera's depth of field
    /// component to match. SetSSAO and SetBloom follow the same steps with their own key and
    /// component.
    /// </summary>
    public void SetDepth(bool active)
    {
        ObscuredPrefs.SetBool("Depth", active);

        if (ObscuredPrefs.HasKey("Depth"))
        {
            ToggleDepth.isOn = ObscuredPrefs.GetBool("Depth");

            for (int i = 0; i < m_Cameras.Length; i++)
            {
                m_Cameras[i].GetComponent<UnityStandardAssets.ImageEffects.DepthOfFieldDeprecated>().enabled = ToggleDepth.isOn;
            }
        }
    }

    /// <summary>
    /// Same save, read-back and per-camera apply as SetDepth, for the SSAO component.
    /// </summary>
    public void SetSSAO(bool active)
    {
        ObscuredPrefs.SetBool("SSAO", active);

        if (ObscuredPrefs.HasKey("SSAO"))
        {
            ToggleSSAO.isOn = ObscuredPrefs.GetBool("SSAO");

            for (int i = 0; i < m_Cameras.Length; i++)
            {
                m_Cameras[i].GetComponent<UnityStandardAssets.ImageEffects.ScreenSpaceAmbientOcclusion>().enabled = ToggleSSAO.isOn;
            }
        }
    }

    /// <summary>
    /// Same save, read-back and per-camera apply as SetDepth, for the bloom component.
    /// </summary>
    public void SetBloom(bool active)
    {
        ObscuredPrefs.SetBool("Bloom", active);

        if (ObscuredPrefs.HasKey("Bloom"))
        {
            ToggleBloom.isOn = ObscuredPrefs.GetBool("Bloom");

            for (int i = 0; i < m_Cameras.Length; i++)
            {
                m_Cameras[i].GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized>().enabled = ToggleBloom.isOn;
            }
        }
    }

    private void Update()
    {
        // Remote copies in multiplayer only orient their name tag; they skip input and the FPS
        // counter.
        if (!Manager.Instance.single && !photonView.isMine)
        {
            // Points the tag's forward from the camera toward the player, lining it up with the
            // camera's line of sight to this player.
            c_CanvasPlayer.TextPlayerName.transform.forward = -(Camera.main.transform.position - transform.position).normalized;

            return;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Closes every menu if the option menu is open, or if it is closed while any of the
            // graphics, dashboard, room or save menus is open. So one Escape press backs out of
            // all menus.
            if (c_CanvasPlayer.OptionMenuCanvas.activeSelf == false && (c_CanvasPlayer.GraphicsMenuCanvas.activeSelf || c_CanvasPlayer.DashboardColos.gameObject.activeSelf || c_CanvasPlayer.RoomMenuCanvas.activeSelf || c_CanvasPlayer.SaveMenuCanvas.activeSelf) || c_CanvasPlayer.OptionMenuCanvas.activeSelf)
            {
                c_CanvasPlayer.OptionMenuCanvas.SetActive(false);
                c_CanvasPlayer.GraphicsMenuCanvas.SetActive(false);
                c_CanvasPlayer.DashboardColos.gameObject.SetActive(false);
                c_CanvasPlayer.RoomMenuCanvas.SetActive(false);
                c_CanvasPlayer.SaveMenuCanvas.SetActive(false);
            }
            else
            {
                // Reached only when no menu is open. The inner check passes whenever at least one
                // sub-menu is inactive, so Escape then opens the option menu.
                if (c_CanvasPlayer.OptionMenuCanvas.activeSelf == false)
                {
                    if (c_CanvasPlayer.GraphicsMenuCanvas.activeSelf == false || c_CanvasPlayer.DashboardColos.gameObject.activeSelf == false || c_CanvasPlayer.RoomMenuCanvas.activeSelf == false || c_CanvasPlayer.SaveMenuCanvas.activeSelf == false)
                    {
                        c_CanvasPlayer.OptionMenuCanvas.SetActive(true);
                    }
                }
            }
        }

        FPScount();

    }

    /// <summary>
    /// Counts frames. Once real time passes the window end, it converts the count to frames per
    /// second, shows it and starts a new window. Real time is used, so Time.timeScale does not
    /// change the reading.
    /// </summary>
    private void FPScount()
    {
        m_FpsAccumulator++;
        if (Time.realtimeSinceStartup > m_FpsNextPeriod)
        {
            // Dividing by the float constant keeps the fraction before the cast: 31 frames / 0.5 =
            // 62.
            m_CurrentFps = (int)(m_FpsAccumulator / fpsMeasurePeriod);
            m_FpsAccumulator = 0;
            m_FpsNextPeriod = Time.realtimeSinceStartup + fpsMeasurePeriod;

            FPSCoutnerText.text = "FPS " + m_CurrentFps;
        }
    }

    /// <summary>
    /// Opening tools hides the button, weapon and chat panels. Closing restores the button and
    /// weapon panels but leaves chat closed. While tools are open, PlayerShooter skips its input.
    /// </summary>
    public void ButtonOpenToolsMenu()
    {
        c_CanvasPlayer.ToolsMenuCanvas.SetActive(!c_CanvasPlayer.ToolsMenuCanvas.activeSelf);

        if (c_CanvasPlayer.ToolsMenuCanvas.activeSelf)
        {
            c_CanvasPlayer.PalyerButtonPanels.SetActive(false);
            c_CanvasPlayer.PlayerWeaponPanelsCanvas.SetActive(false);
            c_CanvasPlayer.ChatCanvas.SetActive(false);
        }
        else
        {
            c_CanvasPlayer.PalyerButtonPanels.SetActive(true);
            c_CanvasPlayer.PlayerWeaponPanelsCanvas.SetActive(true);
        }
    }

    public void OpenOrCloseWeaponPanel()
    {
        c_CanvasPlayer.WeaponPanelCanvas.SetActive(!c_CanvasPlayer.WeaponPanelCanvas.activeSelf);
    }

    /// <summary>
    /// Applies the Unity quality level and stores it under QualitySetting.
    /// </summary>
    public void setQuality(int level)
    {
        QualitySettings.SetQualityLevel(level);
        ObscuredPrefs.SetInt("QualitySetting", level);
    }

    /// <summary>
    /// Flips each screen independently, so screens that start in different states stay opposite.
    /// </summary>
    public void CanvasClose()
    {
        for (int i = 0; i < CanvasScreeen.Length; i++)
        {
            CanvasScreeen[i].SetActive(!CanvasScreeen[i].activeSelf);
        }
    }

    /// <summary>
    /// Captures the current color of every CanvasImage entry into SaveColorImageUI.
    /// </summary>
    void SaveAlphaUI()
    {
        SaveColorImageUI = new Color[CanvasImage.Length + 1];

        for (int i = 0; i < CanvasImage.Length; i++)
        {
            SaveColorImageUI[i] = CanvasImage[i].color;
        }
    }

    /// <summary>
    /// Makes every HUD image white with alpha 0.00001 and hides screens 1 and 2. KickPlayer calls
    /// this before showing the kicked notice. The saved colors are not restored here.
    /// </summary>
    public void CanvasImage01()
    {
        for (int i = 0; i < CanvasImage.Length; i++)
        {
            CanvasImage[i].color = new Color(1f, 1f, 1f, 0.00001f);
        }

        CanvasScreeen[1].SetActive(false);
        CanvasScreeen[2].SetActive(false);
    }

    /// <summary>
    /// Each call toggles the HUD. Hiding makes the images nearly transparent and deactivates
    /// UITextAndOthers. Showing restores the colors saved by SaveAlphaUI and reactivates the
    /// objects.
    /// </summary>
    public void CanvasUIOff()
    {
        UIoff = !UIoff;

        if (UIoff)
        {
            for (int i = 0; i < CanvasImage.Length; i++)
            {
                CanvasImage[i].color = new Color(1f, 1f, 1f, 0.00001f);
            }

            for (int i = 0; i < UITextAndOthers.Length; i++)
            {
                UITextAndOthers[i].SetActive(false);
            }
        }
        else
        {
            // Element 1 is deactivated before and after the reactivation loop. The second call is
            // the one that keeps it hidden in single mode.
            if (Manager.Instance.single)
            {
                UITextAndOthers[1].SetActive(false);
            }

            for (int i = 0; i < CanvasImage.Length; i++)
            {
                // Restores from the snapshot, which exists only if SaveAlphaUI ran in Start, that
                // is, for the local or single-mode player.
                CanvasImage[i].color = SaveColorImageUI[i];
            }

            for (int i = 0; i < UITextAndOthers.Length; i++)
            {
                UITextAndOthers[i].SetActive(true);
            }

            if (Manager.Instance.single)
            {
                UITextAndOthers[1].SetActive(false);
            }
        }

    }

    /// <summary>
    /// Saves the raw slider value, then applies the truncated value as Start does: 0.96 is stored
    /// as 0.96 but used as 0.9.
    /// </summary>
    public void ChangeSensivity()
    {
        float GetSensivityFloat = c_CanvasPlayer.SensivitySlider.value;

        ObscuredPrefs.SetFloat("Sensivity", GetSensivityFloat);
        GetSensivityFloat = (int)(GetSensivityFloat * 10) / 10f;

        c_CanvasPlayer.currentSensivity.text = "" + GetSensivityFloat;
        // PlayerShooter restores look sensitivity to currentSensivity when Fire is released.
        s_PlayerSetup.currentSensivity = GetSensivityFloat;
        s_PlayerSetup.s_RigidibodyFPSController.mouseLook.XSensitivity = s_PlayerSetup.currentSensivity;
        s_PlayerSetup.s_RigidibodyFPSController.mouseLook.YSensitivity = s_PlayerSetup.currentSensivity;
    }

    /// <summary>
    /// In an online room, only the owned instance with a SpawnPosition posts the notice. Offline or
    /// outside a room, every instance continues.
    /// </summary>
    void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            if (photonView.isMine == false || SpawnPosition == null) return;
        }

        // Prunes destroyed local notices before adding new ones.
        CheckMessage();

        // Two copies: one under the chat container and one under the local container.
        GameObject newMessage = Instantiate(m_SpawnTextMessage, SpawnPosition.transform.position, Quaternion.identity) as GameObject;
        GameObject newMessageLocal = Instantiate(m_SpawnTextMessage, SpawnPositionLocal.transform.position, Quaternion.identity) as GameObject;

        newMessage.transform.SetParent(SpawnPosition.transform);
        newMessageLocal.transform.SetParent(SpawnPositionLocal.transform);

        // Local position (1,1,1) and unit scale are set after parenting, replacing the spawn
        // position passed to Instantiate.
        newMessage.transform.localPosition = new Vector3(1, 1, 1);
        newMessageLocal.transform.localPosition = new Vector3(1, 1, 1);

        newMessage.transform.localScale = new Vector3(1, 1, 1);
        newMessageLocal.transform.localScale = new Vector3(1, 1, 1);

        newMessage.GetComponent<Text>().text = player.name + " Connected";
        newMessageLocal.GetComponent<Text>().text = player.name + " Connected";

        AllMessageInChat.Add(newMessage);
        AllMessageInLocalChat.Add(newMessageLocal);

        // Only the local copy expires; the chat copy stays in AllMessageInChat.
        StartCoroutine(DeleteMessage(newMessageLocal));
    }

    /// <summary>
    /// Same gating and two-copy spawning as OnPhotonPlayerConnected, with a disconnect text.
    /// </summary>
    void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            if (photonView.isMine == false || SpawnPosition == null) return;
        }

        CheckMessage();
        Vector3 SpawnVector3 = SpawnChatOpenOrNo();

        GameObject newMessage = Instantiate(m_SpawnTextMessage, SpawnPosition.transform.position, Quaternion.identity) as GameObject;
        GameObject newMessageLocal = Instantiate(m_SpawnTextMessage, SpawnPositionLocal.transform.position, Quaternion.identity) as GameObject;

        newMessage.transform.SetParent(SpawnPosition.transform);
        newMessageLocal.transform.SetParent(SpawnPositionLocal.transform);

        newMessage.transform.localPosition = new Vector3(1, 1, 1);
        newMessageLocal.transform.localPosition = new Vector3(1, 1, 1);

        newMessage.transform.localScale = new Vector3(1, 1, 1);
        newMessageLocal.transform.localScale = new Vector3(1, 1, 1);

        newMessage.GetComponent<Text>().text = player.name + " Disconnect";
        newMessageLocal.GetComponent<Text>().text = player.name + " Disconnect";

        AllMessageInChat.Add(newMessage);
        AllMessageInLocalChat.Add(newMessageLocal);

        StartCoroutine(DeleteMessage(newMessageLocal));
    }

    /// <summary>
    /// Returns the world position of the container that matches whether ChatCanvas is shown.
    /// </summary>
    public Vector3 SpawnChatOpenOrNo()
    {
        if (c_CanvasPlayer.ChatCanvas.activeSelf)
        {
            return SpawnPosition.transform.position;
        }
        else
        {
            return SpawnPositionLocal.transform.position;
        }
    }

    /// <summary>
    /// Clears the input field before sending. The RPC reaches every client, the sender included.
    /// </summary>
    public void EnterMessage()
    {
        CheckMessage();

        string textMessageFromUser = m_ChatInput.text;

        m_ChatInput.text = string.Empty;

        // Sent through this player's PhotonView, so each receiver runs MessagePlayer on its copy
        // of this player and uses that copy's admin flag.
        photonView.RPC("MessagePlayer", PhotonTargets.All, PhotonNetwork.playerName, textMessageFromUser);
    }

    [PunRPC]
    void MessagePlayer(string playerName, string textM)
    {
        // Guards against an RPC arriving before Start has cached PlayerSetup.
        if (s_PlayerSetup != null)
        {
            Manager.Instance.ChatMessage(playerName, textM, s_PlayerSetup.admin, false, false);
        }
    }

    /// <summary>
    /// Removes null entries in place. The i-- re-checks the same index after RemoveAt shifts the
    /// next item into it, so consecutive nulls are all removed.
    /// </summary>
    public void CheckMessage()
    {
        for (int i = 0; i < AllMessageInLocalChat.Count; i++)
        {
            if (AllMessageInLocalChat[i] == null)
            {
                AllMessageInLocalChat.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Waits ten seconds, then destroys the given notice.
    /// </summary>
    IEnumerator DeleteMessage(GameObject message)
    {
        yield return new WaitForSeconds(10);
        Destroy(message);
    }

    /// <summary>
    /// Resets the chat slider to 0 on every call, and shows the local overlay exactly when the full
    /// chat is hidden.
    /// </summary>
    public void ChatOpen()
    {
        c_CanvasPlayer.ChatSliderVal.value = 0;

        c_CanvasPlayer.ChatCanvas.SetActive(!c_CanvasPlayer.ChatCanvas.activeSelf);

        if (c_CanvasPlayer.ChatCanvas.activeSelf)
        {
            c_CanvasPlayer.ChatLocal.SetActive(false);
        }
        else
        {
            c_CanvasPlayer.ChatLocal.SetActive(true);
        }
    }

    /// <summary>
    /// Releases whatever the gravity gun holds. Single mode then loads scene index 1 and destroys
    /// the SavesAllFunctions object; multiplayer only disconnects from Photon.
    /// </summary>
    public void PlayerDisconnect()
    {
        s_PlayerSetup.s_PlayerGravyGun.DropObject(false);

        if (Manager.Instance.single)
        {
            Application.LoadLevel(1);

            if (SavesAllFunctions.Instance != null)
            {
                Destroy(SavesAllFunctions.Instance.gameObject);
            }
        }
        else
        {
            PhotonNetwork.Disconnect();
        }
    }

    /// <summary>
    /// Rebuilds the kick list from scratch: destroys the old rows, then adds one row per entry in
    /// PhotonNetwork.playerList, carrying that player's ID and name.
    /// </summary>
    public void Refresh()
    {
        foreach (GameObject a in m_ListPlayerKick)
        {
            Destroy(a);
        }
        m_ListPlayerKick.Clear();

        for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
            GameObject TransformPlayer = Instantiate(c_CanvasPlayer.KickPlayerObj, transform.position, Quaternion.identity) as GameObject;

            TransformPlayer.transform.SetParent(c_CanvasPlayer.SpawnTranformKickPlayer.transform);
            TransformPlayer.transform.localScale = new Vector3(1, 1, 1);

            PlayerListFunction p_PlayerListFunction = TransformPlayer.GetComponent<PlayerListFunction>();

            p_PlayerListFunction.PlayerID = PhotonNetwork.playerList[i].ID;
            p_PlayerListFunction.pLayerName.text = PhotonNetwork.playerList[i].name;

            m_ListPlayerKick.Add(TransformPlayer);
        }
    }

    /// <summary>
    /// Runs on the receiving client. The kick is honored only if the sender is the master client or
    /// owns a PlayerSetup flagged admin. It then fades the HUD, shows the kicked notice and
    /// disconnects after three seconds.
    /// </summary>
    [PunRPC]
    public void KickPlayer(PhotonMessageInfo info)
    {
        if (!info.sender.isMasterClient && !System.Array.Exists(FindObjectsOfType<PlayerSetup>(), p => p.photonView.owner == info.sender && p.admin))
        {
            return;
        }
        Debug.Log("KICK");
        CanvasImage01();
        c_CanvasPlayer.YouKicked.SetActive(true);

        // Stopping by name first means a repeated kick restarts the three-second wait instead of
        // running two waits.
        StopCoroutine("PlayerKicked");
        StartCoroutine("PlayerKicked");
    }

    IEnumerator PlayerKicked()
    {
        yield return new WaitForSeconds(3);
        PhotonNetwork.Disconnect();
    }

    /// <summary>
    /// Only solo and sendbox modes save. An empty name is ignored, and the name field is cleared
    /// after a save.
    /// </summary>
    public void SaveMap()
    {
        if (Manager.Instance.GameMode != (int)Manager.GameModeS.solo && Manager.Instance.GameMode != (int)Manager.GameModeS.sendbox)
        {
            return;
        }

        if (c_CanvasPlayer.SaveNameText.text != string.Empty)
        {
            Manager.Instance.s_SaveAndLoad.Save(c_CanvasPlayer.SaveNameText.text);

            c_CanvasPlayer.SaveNameText.text = string.Empty;
        }

    }
}
