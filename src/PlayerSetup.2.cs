/*
 * Sets up one networked or single-player character: at spawn it builds the skin models, picks a
 * first-person rig for the local player or a third-person skin for remote copies, and binds
 * weapons, cameras and the animator to whichever rig is live. Each frame the local copy handles
 * entering and leaving vehicles and seats, weapon input and packing its animator state into
 * integers. Those integers, the weapon index, body pitch and seat flags go out through the network
 * stream, and remote copies unpack them back into their own animator. Admin building spawns props
 * and vehicles by raycasting from the camera, and death, respawn and post-death ads run through
 * timed coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Cameras;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Must sit on the same GameObject as RigidbodyFirstPersonController, PlayerHealth, PlayerGravyGun,
/// Rigidbody, CapsuleCollider, PlayerOthers and PlayerAdminConsole, because Awake fetches all of
/// them with GetComponent and later code uses them without null checks.
/// </summary>
public class PlayerSetup : Photon.MonoBehaviour
{
    public ParticleSystem FireEffect;
    /// <summary>
    /// Filled in Awake from the instantiated skins prefab, not from the inspector value; indexed by
    /// the skin number (currentSkinsPlayer or the instantiation data).
    /// </summary>
    public GameObject[] m_PlayerSkins;
    public GameObject PrefabPlayerSkins;
    public GameObject SpawnSkin;
    public FirstPersonCharacter c_FPSControl;
    public ThirdPersonCharacter c_ThirdControl;
    public EscapeMenu c_EscapeMenu;
    public FreeLookCam m_ObjectCameraFreeLock;
    /// <summary>
    /// Set only while a seat search in IESitDownObject succeeds and cleared in OutWithObject2;
    /// PlayerUpdateFunct reads its myPlace every frame while seated.
    /// </summary>
    private SitDownItem s_SitDownItem;
    public GameObject m_CarCamera;
    public FollowTargetCamera m_HeliCamera;
    /// <summary>
    /// Fetched from m_CarCamera in Awake on the local branch only, so remote copies leave it null.
    /// </summary>
    private RCC_Camera s_CameraRCC;
    /// <summary>
    /// The vehicle or seat object currently occupied; the exit methods read its tag and transform
    /// to undo the entry and to place the player beside it.
    /// </summary>
    public GameObject m_objectSitDown;
    public GameObject BikeCameraGameObj;
    public BikeCamera m_BikeCamera;
    public CameraDrag ShipCameraObject;
    public AutoCam AirCraftCamera;
    [HideInInspector]
    public Camera m_Camera;
    [HideInInspector]
    public Rigidbody m_Rigidbody;
    [HideInInspector]
    public CapsuleCollider m_Capsule;
    [HideInInspector]
    public PlayerShooter s_PlayerShooter;

    /// <summary>
    /// Parent of every weapon model; Awake reattaches it to the first-person hand locally or to the
    /// skin's right-hand bone on remote copies.
    /// </summary>
    public GameObject AllWeapons;
    /// <summary>
    /// Index into WeaponsFunctions of the weapon in hand; it is also sent over the network so
    /// remote copies can show the same weapon.
    /// </summary>
    public int m_CurrentWeapon;
    public WeaponFunction[] WeaponsFunctions;
    [HideInInspector]
    public ObscuredInt currentSkinsPlayer;
    [HideInInspector]
    public PlayerHealth s_PlayerHealth;
    [HideInInspector]
    public RigidbodyFirstPersonController s_RigidibodyFPSController;
    [HideInInspector]
    public PlayerGravyGun s_PlayerGravyGun;
    [HideInInspector]
    public PlayerOthers s_PlayerOthers;
    [HideInInspector]
    public PlayerAdminConsole s_PlayerAdminConsole;
    [HideInInspector]
    public bool b_WeaponZoom;

    public Joystick m_Joystcik;
    public TouchPad m_TouchPad;

    [HideInInspector]
    public Animator anim;
    public WeaponState s_WeaponState;

    /// <summary>
    /// Seven-digit packed animator state built by SetAnimation and unpacked by GetAnimation; the
    /// layout is described at those methods.
    /// </summary>
    public int MyAnimationsSerialiseInt;
    /// <summary>
    /// Raw WeaponType_int animator value, sent alongside the packed state because it is not part of
    /// the digit string.
    /// </summary>
    public int WeaponTypeSerialsieInt;
    public bool m_InCar;
    public bool b_InObject;
    /// <summary>
    /// True only when this player took the driver seat; the exit code passes it to the transport so
    /// the right seat is freed.
    /// </summary>
    public bool b_ImDriver;
    /// <summary>
    /// Spawn cooldown flag; StartToNextSpawn clears it and ReadyToSpawnObject sets it again 0.6
    /// seconds later.
    /// </summary>
    public bool b_ReadyToSpawn = true;
    /// <summary>
    /// Gate that allows an ad after death; cleared when one is shown and restored 50 seconds later
    /// by RefreshReklama.
    /// </summary>
    private ObscuredBool b_ReklamaReload = (ObscuredBool)true;
    /// <summary>
    /// Layer masks resolved once in Awake from the "Vehicle" and "Item" layer names and used by the
    /// enter raycasts.
    /// </summary>
    private int VechilesMask;
    private int SitDownObjectMask;
    /// <summary>
    /// Camera pitch mapped to roughly -10..10 by SetAnimation, sent to remote copies and fed to
    /// Body_Vertical_f there.
    /// </summary>
    private float bodyVertical;
    /// <summary>
    /// Stays false for the first 1.5 seconds after Awake, so GetAnimation ignores state until the
    /// skin animator has settled.
    /// </summary>
    private bool b_ReadyToUseAnimator;
    public Slider HpPlayerSlider;
    public Text TextHpPlayer;
    [HideInInspector]
    public ObscuredBool admin = (ObscuredBool)false;

    /// <summary>
    /// Set at the end of Awake; until then a received stream packet only applies the animation and
    /// weapon index, not pitch or seat flags.
    /// </summary>
    private bool readySerialise;
    [HideInInspector]
    public float currentSensivity = 1.5f;
    /// <summary>
    /// Static, so it is shared by every PlayerSetup in the process: the virtual touch axes are
    /// created by the first local player and later spawns or respawns skip that step.
    /// </summary>
    public static bool m_AxisRegister;
    /// <summary>
    /// Chooses how WeaponUpdates drives input: GravyGun goes to the gravity gun, every other value
    /// goes to the PlayerShooter.
    /// </summary>
    public enum WeaponState
    {
        GravyGun,
        Automate,
        Pistol,
        Sniper,
        Bazooka,
        Melle
    }

    /// <summary>
    /// Order matters here: components are cached first, the skins prefab is built, then the local
    /// or remote branch wires the live rig, and only after that are weapons positioned, the
    /// starting weapon equipped and the shooter given the chosen animator.
    /// </summary>
    private void Awake()
    {
        s_RigidibodyFPSController = GetComponent<RigidbodyFirstPersonController>();
        s_PlayerHealth = GetComponent<PlayerHealth>();
        s_PlayerGravyGun = GetComponent<PlayerGravyGun>();
        m_Rigidbody = GetComponent<Rigidbody>();
        m_Capsule = GetComponent<CapsuleCollider>();
        s_PlayerOthers = GetComponent<PlayerOthers>();
        s_PlayerAdminConsole = GetComponent<PlayerAdminConsole>();


        // A fresh copy of the skins prefab per player, parented under SpawnSkin at zero offset so
        // every skin model follows this player.
        GameObject AllSkins = Instantiate(PrefabPlayerSkins, transform.position, Quaternion.identity) as GameObject; 

        PlayerSkins s_PlayerSkins = AllSkins.GetComponent<PlayerSkins>();
        AllSkins.transform.SetParent(SpawnSkin.transform);
        AllSkins.transform.localPosition = Vector3.zero;
        m_PlayerSkins = s_PlayerSkins.PlayerSkinsObjects;

        // Single-player mode takes the local branch even though photonView.isMine may not be set
        // there.
        if (photonView.isMine || Manager.Instance.single)
        {
            s_PlayerShooter = c_FPSControl.m_PlayerShooter;
            m_Camera = s_RigidibodyFPSController.cam;

            c_FPSControl.FirstPersonChar.SetActive(true);
            c_ThirdControl.ThirdPersonChar.SetActive(false);
            anim = c_FPSControl.anim_First;
            // Virtual axes are created once per process; the null checks also skip creation when
            // another part of the game already registered the axes.
            if (!m_AxisRegister)
            {
                if (TouchPad.m_HorizontalVirtualAxis == null || TouchPad.m_VerticalVirtualAxis == null)
                {
                    m_TouchPad.CreateVirtualAxes();
                }
                if (Joystick.m_HorizontalVirtualAxis == null || TouchPad.m_VerticalVirtualAxis == null)
                {
                    Debug.Log("CreateVirtualAxesJoystick");
                    m_Joystcik.CreateVirtualAxes();
                }               
                m_AxisRegister = true;

            }
          

            AllWeapons.transform.SetParent(c_FPSControl.HandFirst.transform);

            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;

            // Vehicle and seat cameras are detached to the scene root so they are no longer moved
            // by the player's transform; entering a vehicle later points them at the vehicle
            // instead.
            m_CarCamera.transform.SetParent(null);
            m_HeliCamera.transform.SetParent(null);
            AirCraftCamera.transform.SetParent(null);
            BikeCameraGameObj.transform.SetParent(null);
            m_ObjectCameraFreeLock.transform.SetParent(null);
            ShipCameraObject.transform.SetParent(null);

            s_CameraRCC = m_CarCamera.GetComponent<RCC_Camera>();
            if (!Manager.Instance.single)
            {
                // Instantiation data layout shared with the spawner: index 0 is the skin number
                // (int), index 1 is the admin flag (bool).
                object[] data = photonView.instantiationData;
                currentSkinsPlayer = (int)data[0];
                admin = (bool)data[1];
            }
            else
            {
                if (ObscuredPrefs.HasKey("CurrentPlayer"))
                {
                    currentSkinsPlayer = (ObscuredInt)ObscuredPrefs.GetInt("CurrentPlayer");
                }
                // Offline admin rights come only from the ADMIN1 pref being exactly 1; a missing
                // key leaves admin false.
                if (ObscuredPrefs.HasKey("ADMIN1") && ObscuredPrefs.GetInt("ADMIN1") == 1)
                {
                    admin = true;
                }
            }

            // Weapon skin i is applied to WeaponsFunctions[i], so the saved skins array must not
            // be longer than WeaponsFunctions.
            if (SavesAllFunctions.Instance != null)
            {
                ObscuredInt[] skins = SavesAllFunctions.Instance.returnSkins();
                int[] RPCSkinsOfWeapon = new int[skins.Length];

                for (int i = 0; i < skins.Length; i++)
                {          
                    RPCSkinsOfWeapon[i] = skins[i];
                    WeaponsFunctions[i].SetWeaponSkin(RPCSkinsOfWeapon[i]);
                }

                if (!Manager.Instance.single)
                {
                    // OthersBuffered keeps the RPC in the room buffer, so players who join later
                    // also receive this player's weapon skins.
                    photonView.RPC("SetWeaponsSkins", PhotonTargets.OthersBuffered, new object[] { RPCSkinsOfWeapon });
                }

            } 
        }
        else if (!photonView.isMine)
        {
            // Remote copies are moved only by network sync, so their rigidbody is frozen to stop
            // local physics from fighting the received positions.
            m_Rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            StartCoroutine("SerialiseTest");

            object[] data = photonView.instantiationData;
            int currentPlayer = (int)data[0];
            admin = (bool)data[1];
            Debug.Log("CurrentSkinsPlayer : " + currentPlayer);
            {

                // Remote copies read the skin index from instantiation data into a local variable
                // rather than currentSkinsPlayer, then bind the third-person controller to that
                // skin's animator, shooter and hand bone.
                PlayerShooter thisPlayerShooter = SpawnSkin.GetComponent<PlayerShooter>();  

                s_PlayerSkins.SetPlayerShoot(thisPlayerShooter, currentPlayer);
     

                m_PlayerSkins[currentPlayer].SetActive(true);
                c_ThirdControl.ThirdPersonChar = m_PlayerSkins[currentPlayer].gameObject;
                c_ThirdControl.anim_Third = m_PlayerSkins[currentPlayer].GetComponent<Animator>();
                c_ThirdControl.m_PlayerShooter = m_PlayerSkins[currentPlayer].GetComponent<PlayerShooter>();
                // The bone names "Hand_Right_jnt" and "Head_jnt" must exist in every skin model;
                // getChildGameObject returns null otherwise and the SetParent calls below would
                // fail.
                c_ThirdControl.HandThird = getChildGameObject(m_PlayerSkins[currentPlayer].gameObject, "Hand_Right_jnt");

                AllWeapons.transform.SetParent(c_ThirdControl.HandThird.transform);
                // The 90 degree X rotation lines the shared weapon rig up with the skin's hand
                // bone orientation.
                AllWeapons.transform.localRotation = Quaternion.Euler(90, 0, 0);

                GameObject wrist = getChildGameObject(m_PlayerSkins[currentPlayer].gameObject, "Head_jnt");
                // The name tag canvas (parent of the name text) is hung on the head bone so it
                // follows the animated head.
                s_PlayerOthers.c_CanvasPlayer.TextPlayerName.transform.parent.SetParent(wrist.transform);

                c_ThirdControl.ThirdPersonChar.SetActive(true);
                c_FPSControl.FirstPersonChar.SetActive(false);
                s_PlayerShooter = c_ThirdControl.m_PlayerShooter;
                anim = c_ThirdControl.anim_Third;
            }
        }

        // Runs for both branches after AllWeapons has a new parent, so the rig sits exactly at the
        // hand with unit scale.
        AllWeapons.transform.localPosition = Vector3.zero;
        AllWeapons.transform.localScale = Vector3.one;

        VechilesMask = LayerMask.GetMask("Vehicle");
        SitDownObjectMask = LayerMask.GetMask("Item");
        StartCoroutine(ReadyUseAnimator());

        // ChangeWeapon needs s_PlayerShooter from the branch above, and the shooter's animator is
        // only assigned afterwards on the next lines.
        ChangeWeapon(m_CurrentWeapon);
        StartSetWeapon();

        s_PlayerShooter.anim = anim;

        readySerialise = true;
    }

    /// <summary>
    /// Gives every weapon the active animator and, when the weapon's ChangePos flag is set, moves
    /// it to the first-person offset (local) or the third-person offset (remote); ammo is refilled
    /// only on the local copy.
    /// </summary>
    private void StartSetWeapon()
    {
        if (photonView.isMine || Manager.Instance.single)
        {
            for (int i = 0; i < WeaponsFunctions.Length; i++)
            {
                WeaponsFunctions[i].anim = anim;
                WeaponsFunctions[i].RefreshBolets();
                if (WeaponsFunctions[i].PositionFpc.ChangePos)
                {
                    WeaponsFunctions[i].transform.localPosition = WeaponsFunctions[i].PositionFpc.positonWeapon;
                    WeaponsFunctions[i].transform.localRotation = Quaternion.Euler(WeaponsFunctions[i].PositionFpc.rotateWeapon.x, WeaponsFunctions[i].PositionFpc.rotateWeapon.y, WeaponsFunctions[i].PositionFpc.rotateWeapon.z);
                }
            }
        }
        else if (!photonView.isMine)
        {
            for (int i = 0; i < WeaponsFunctions.Length; i++)
            {
                WeaponsFunctions[i].anim = anim;
                if (WeaponsFunctions[i].Postion3ThPerson.ChangePos)
                {
                    WeaponsFunctions[i].transform.localPosition = WeaponsFunctions[i].Postion3ThPerson.positonWeapon;
                    WeaponsFunctions[i].transform.localRotation = Quaternion.Euler(WeaponsFunctions[i].Postion3ThPerson.rotateWeapon.x, WeaponsFunctions[i].Postion3ThPerson.rotateWeapon.y, WeaponsFunctions[i].Postion3ThPerson.rotateWeapon.z);
                } 
            }
         
        }
    }

    /// <summary>
    /// Copies the chosen skin's main texture onto the first-person body mesh so the local arms
    /// match the selected character; remote copies skip this.
    /// </summary>
    private void Start()
    {
        if (photonView.isMine || Manager.Instance.single)
        {

            // Uses Manager.Instance.currentPlayerskin, not currentSkinsPlayer, and expects a child
            // named "Base_mesh" with a SkinnedMeshRenderer.
            GameObject ChildSkin = m_PlayerSkins[Manager.Instance.currentPlayerskin].transform.FindChild("Base_mesh").gameObject;
            Texture PlayerModel = ChildSkin.GetComponent<SkinnedMeshRenderer>().material.mainTexture;
            c_FPSControl.baseMesh.material.mainTexture = PlayerModel;     
        }

    }

    /// <summary>
    /// Runs once per spawn: after 1.5 seconds it enables animator use and applies whatever packed
    /// state has arrived meanwhile.
    /// </summary>
    IEnumerator ReadyUseAnimator()
    {
        yield return new WaitForSeconds(1.5f);
        b_ReadyToUseAnimator = true;
        GetAnimation();
    }

    /// <summary>
    /// Depth-first search through the whole hierarchy, inactive objects included, returning the
    /// first object with exactly that name; null when no match exists.
    /// </summary>
    public GameObject getChildGameObject(GameObject fromGameObject, string withName)
    {
        Transform[] ts = fromGameObject.transform.GetComponentsInChildren<Transform>(true);  // include inactive objects
        foreach (Transform t in ts) if (t.gameObject.name == withName) return t.gameObject;
        return null;
    }

    /// <summary>
    /// Online, only the owning client runs input and animation packing; remote copies are driven by
    /// OnPhotonSerializeView and SerialiseTest instead.
    /// </summary>
    private void Update()
    {
        if (!Manager.Instance.single)
        {
            if (!photonView.isMine)
            {
                return;
            }
        }


        PlayerUpdateFunct();
        WeaponUpdates();
        SetAnimation();

    }

    /// <summary>
    /// E toggles entering and leaving; leaving is delayed 0.2 seconds through a coroutine, and
    /// stopping it first keeps repeated presses from queueing several exits.
    /// </summary>
    private void PlayerUpdateFunct()
    {

        if (Input.GetKeyDown(KeyCode.E))
        {
            if (!m_InCar)
            {
                CarButtonSitDown();
            }
            else
            {
                StopCoroutine("IEOutWithCar");
                StartCoroutine("IEOutWithCar", 0.2f);

            }

        }

        // Zoom toggles only for a sniper in hand and while the tools menu is closed; ChangeWeapon
        // turns zoom back off on a weapon switch.
        if (CrossPlatformInputManager.GetButtonDown("AIM") && WeaponsFunctions[m_CurrentWeapon].WeaponStatus == WeaponFunction.WeaponState.Sniper && !s_PlayerOthers.c_CanvasPlayer.ToolsMenuCanvas.activeSelf)
        {
            b_WeaponZoom = !b_WeaponZoom;
            c_FPSControl.changePricel.AWPZoom(b_WeaponZoom);
        }

        if (s_PlayerGravyGun.m_delObject)
        {
            // The delete meter rises by deltaTime/0.75 each frame, so holding delete fills it from
            // 0 to 1 in 0.75 seconds; releasing resets it at once.
            s_PlayerGravyGun.CanvasDelObj.fillAmount += Time.deltaTime / 0.75f;
        }
        else
        {
            s_PlayerGravyGun.CanvasDelObj.fillAmount = 0;
        }

        // While seated the physics body is kinematic, so the player is snapped to the assigned
        // seat point every frame to follow moving seats.
        if (b_InObject && m_objectSitDown != null)
        {
            transform.position = s_SitDownItem.sitDownPoints[s_SitDownItem.myPlace].transform.position;
            transform.rotation = s_SitDownItem.sitDownPoints[s_SitDownItem.myPlace].transform.rotation;
        }
    }

    /// <summary>
    /// Button entry point for the same enter/leave logic as the E key; when both flags are set,
    /// both exit coroutines start.
    /// </summary>
    public void CarButtonSitDown()
    {
        if (!m_InCar && !b_InObject)
        {
            SitDownVechile();
        }
        else
        {
         if (m_InCar)
            {
                StopCoroutine("IEOutWithCar");
                StartCoroutine("IEOutWithCar", 0.2f);
            }
            if (b_InObject)
            {
                StopCoroutine("IEOutWithObject");
                StartCoroutine("IEOutWithObject", 0.2f);
            }
        }
    }

    /// <summary>
    /// Walks up the parents recursively and returns the topmost ancestor, or the transform itself
    /// when it has no parent.
    /// </summary>
    Transform GetPerent(Transform tr)
    {
        if (tr.parent == null)
            return tr;

        return GetPerent(tr.parent);
    }

    /// <summary>
    /// Vehicles win over items: a 10-unit ray on the Vehicle layer is tried first, and only if it
    /// misses does an 8-unit ray on the Item layer run, with the hit's root object passed on.
    /// </summary>
    public void SitDownVechile()
    {
        if (s_PlayerHealth.isDead)
        {
            return;
        }
        Ray ray = new Ray(m_Camera.transform.position, m_Camera.transform.forward);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 10, VechilesMask) && !m_InCar)
        {
            StopCoroutine("IESitDownCar");
            // The coroutine is started by name so the matching StopCoroutine string can cancel an
            // earlier pending attempt.
            StartCoroutine("IESitDownCar", hit.transform.gameObject);
        }
        else if(Physics.Raycast(ray, out hit, 8, SitDownObjectMask) && !b_InObject)
        {
            StopCoroutine("IESitDownObject");
            StartCoroutine("IESitDownObject", MyExtensions.GetPerent(hit.transform).gameObject);
        }
    }

    /// <summary>
    /// Handles doors and seats on an item root. Doors take priority: if the item has a door, it is
    /// toggled and no seating happens.
    /// </summary>
    IEnumerator IESitDownObject(GameObject hit)
    {       
        yield return new WaitForSeconds(0.1f);
        if (hit.gameObject == null)
        {
            yield break;
        }

        ItemFunctions itemFunctions = hit.transform.gameObject.GetComponent<ItemFunctions>();
        SitDownItem SitDownItem = itemFunctions.s_SitDownItem != null ? itemFunctions.s_SitDownItem : null;
        if (itemFunctions.s_OpenDoor != null)
        {
            StopCoroutine("OpenOrCloseDoor");
            StartCoroutine("OpenOrCloseDoor", hit.gameObject);
            yield break;
        }
        if (SitDownItem == null)
        {
            yield break;
        }
        s_SitDownItem = SitDownItem;
        int placePlayer = 0;
        // Takes the first seat whose occupant name is empty; if the last seat is reached and still
        // occupied, every seat is full and the attempt ends.
        for (int i = 0; i < SitDownItem.m_maxPlayersSitDown; i++)
        {
            if (SitDownItem.m_playerSitDownNow[i] == string.Empty)
            {
                placePlayer = i;
                s_SitDownItem.myPlace = i;
                break;
            }
            else if (SitDownItem.m_maxPlayersSitDown - 1 == i)
            {
                yield break;
            }
        }

        if (!Manager.Instance.single)
        {
            // The player name is broadcast to all clients, including this one, so each copy of the
            // item marks the seat as taken.
            SitDownItem.photonView.RPC("SitDownObjectRPC", PhotonTargets.All, new object[] { PhotonNetwork.playerName });
        }

        // Short wait so the seat RPC can apply before the local view switches to third-person.
        yield return new WaitForSeconds(0.1f);
        b_InObject = true;

        SitDownItem.PlayerSitDown(gameObject);

        // Seated players are shown with their third-person skin and a free-look camera; the
        // capsule and rigidbody are turned off so the seat controls the position.
        m_PlayerSkins[currentSkinsPlayer].SetActive(true);
        c_ThirdControl.anim_Third = m_PlayerSkins[currentSkinsPlayer].GetComponent<Animator>();
        m_Capsule.enabled = false;
        m_Rigidbody.isKinematic = true;
        m_objectSitDown = hit.transform.gameObject;
        s_RigidibodyFPSController.cam.gameObject.SetActive(false);
        s_RigidibodyFPSController.enabled = false;
        c_FPSControl.FirstPersonChar.SetActive(false);
        c_ThirdControl.ThirdPersonChar.SetActive(true);
        m_ObjectCameraFreeLock.SetTarget(c_ThirdControl.ThirdPersonChar.transform, true);
        m_ObjectCameraFreeLock.gameObject.SetActive(true);
        anim = c_ThirdControl.anim_Third;
        // The item's AnimmationNumber becomes Body_SitdDownType_int, which later travels as the
        // last digit of the packed animation state.
        anim.SetInteger("Body_SitdDownType_int", SitDownItem.AnimmationNumber);
        s_PlayerGravyGun.DropObject(false);
        c_EscapeMenu.PlayerCanvas.SetActive(false);
        c_EscapeMenu.ObjectCanvasOther.SetActive(true);
    }

    /// <summary>
    /// Chooses driver or passenger. The driver seat needs the item not taken, no driver flag on the
    /// transport and seat 0 empty; otherwise a passenger seat is taken while the occupant count is
    /// below the vehicle's maximum.
    /// </summary>
    IEnumerator IESitDownCar(GameObject hit)
    {
        yield return new WaitForSeconds(0.1f);
        if (hit.gameObject == null)
        {
            yield break;
        }
        ItemFunctions itemFunctions = hit.transform.gameObject.GetComponent<ItemFunctions>();
        Transport transport = hit.transform.gameObject.GetComponent<Transport>();
        Debug.Log("transport" + transport.gameObject.name);
        if (!itemFunctions.m_Take && !transport.b_PlayerInCar && transport.playerInCar[0] == string.Empty) {
           
            if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
            {

                PhotonView view = hit.transform.GetComponent<PhotonView>();
                // The driver asks for ownership of the vehicle's network view so this client can
                // simulate and move it.
                if (!view.isMine)
                {
                    view.RequestOwnership();
                }
                view.RPC("SitDownVechile", PhotonTargets.All, new object[] { PhotonNetwork.playerName });
                Debug.Log("SitDownDriver");
            }
            yield return new WaitForSeconds(0.1f);

            WhenSitDownInCar(itemFunctions.gameObject, itemFunctions);
            transport.SitDownOrQuitInCar(true, true, gameObject);
            s_PlayerGravyGun.DropObject(false);
            b_ImDriver = true;
        }
        else if(transport.PlayerInVechileCurrent() < transport.maxPlayersInCar)
        {
            Debug.Log("SitDownDontDriver");

            if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
            {
                PhotonView view = itemFunctions.transform.GetComponent<PhotonView>();
                view.RPC("SitDownVechile", PhotonTargets.All, new object[] { PhotonNetwork.playerName });
            }
            yield return new WaitForSeconds(0.1f);

            WhenSitDownInCar(itemFunctions.gameObject, itemFunctions);
            transport.SitDownOrQuitInCar(true, false, gameObject);
            // Passengers always get sit-down animation type 1.
            anim.SetInteger("Body_SitdDownType_int", 1);
            s_PlayerGravyGun.DropObject(false);
        }
    }

    /// <summary>
    /// Common entry steps for any vehicle, then a tag switch picks the matching control canvas and
    /// camera; tags other than Car, Helicopter, Bike, AirCraft and Ship get no camera.
    /// </summary>
    void WhenSitDownInCar(GameObject hit, ItemFunctions itemfunct)
    {
        m_InCar = true;
        m_Rigidbody.isKinematic = true;
        s_RigidibodyFPSController.cam.gameObject.SetActive(false);
        c_EscapeMenu.PlayerCanvas.SetActive(false);
        m_objectSitDown = hit.transform.gameObject;
        m_Capsule.enabled = false;
        if (m_objectSitDown.tag == "Car")
        {
           
            c_EscapeMenu.CanvasCarController.SetActive(true);
            s_CameraRCC.playerCar = m_objectSitDown.transform;
            s_CameraRCC.GetPlayerCar();
            m_CarCamera.SetActive(true);
            s_CameraRCC.cam.transform.localPosition = itemfunct.s_CarFunct.CameraTransformPivot;
        }
        if (m_objectSitDown.tag == "Helicopter")
        {
           
            c_EscapeMenu.CanvasHelliController.SetActive(true);
            m_HeliCamera.Target = hit.transform;
            m_HeliCamera.gameObject.SetActive(true);
            m_HeliCamera.m_CameraHeli.transform.localPosition = itemfunct.s_HellicopterFunct.CameraTransformPivot;
           
        }
        if (m_objectSitDown.tag == "Bike")
        {         
            c_EscapeMenu.CanvasBikeController.SetActive(true);
            m_BikeCamera.target = hit.transform;
            m_BikeCamera.gameObject.SetActive(true);
        }
        if (m_objectSitDown.tag == "AirCraft")
        {
            c_EscapeMenu.CanvasAirCraftController.SetActive(true);
            AirCraftCamera.Pivot.transform.localPosition = itemfunct.s_AirFunct.CameraTransformPivot;
            AirCraftCamera.SetTarget(hit.transform, false);
            AirCraftCamera.gameObject.SetActive(true);
        }
        if (m_objectSitDown.tag == "Ship")
        {
            c_EscapeMenu.CanvasShipController.SetActive(true);
            ShipCameraObject.TargetLookAt = hit.transform;
            ShipCameraObject.gameObject.SetActive(true);
            ShipCameraObject.cam.enabled = true;
        }

    }

    /// <summary>
    /// Delayed wrapper so the exit happens after the given wait; started by name so StopCoroutine
    /// can cancel a pending one.
    /// </summary>
    public IEnumerator IEOutWithCar(float time)
    {
        yield return new WaitForSeconds (time);

        OutWithCar2();
           
    }

    /// <summary>
    /// Undoes WhenSitDownInCar for the current vehicle's tag, then places the player beside it and
    /// frees the seat locally and over the network.
    /// </summary>
    public void OutWithCar2()
    {      
        m_InCar = false;
        m_Rigidbody.isKinematic = false;
        s_RigidibodyFPSController.cam.gameObject.SetActive(true);
        if (m_objectSitDown.tag == "Car")
        {
            c_EscapeMenu.CanvasCarController.SetActive(false);
            m_CarCamera.SetActive(false);
        }
        if (m_objectSitDown.tag == "Helicopter")
        {
            c_EscapeMenu.CanvasHelliController.SetActive(false);
            m_HeliCamera.gameObject.SetActive(false);

        }
        if (m_objectSitDown.tag == "Bike")
        {
            c_EscapeMenu.CanvasBikeController.SetActive(false);
            m_BikeCamera.gameObject.SetActive(false);
        }
        if (m_objectSitDown.tag == "AirCraft")
        {
            c_EscapeMenu.CanvasAirCraftController.SetActive(false);
            AirCraftCamera.gameObject.SetActive(false);
        }
        if (m_objectSitDown.tag == "Ship")
        {
            c_EscapeMenu.CanvasShipController.SetActive(false);
            ShipCameraObject.gameObject.SetActive(false);
            ShipCameraObject.enabled = false;
        }
        c_EscapeMenu.PlayerCanvas.SetActive(true);
        m_Capsule.enabled = true;

        // Only the vehicle's yaw is copied, so the player stands upright even if the vehicle is
        // tilted.
        gameObject.transform.eulerAngles = Vector3.up * m_objectSitDown.transform.eulerAngles.y; 


        // Puts the player 3.25 units to the vehicle's left and 1.5 up; for a vehicle at the origin
        // facing +Z (right is +X) that is (-3.25, 1.5, 0).
        gameObject.transform.position = m_objectSitDown.transform.position - m_objectSitDown.transform.right * 3.25f + Vector3.up * 1.5f;
       
        ItemFunctions itemfunctions = m_objectSitDown.GetComponent<ItemFunctions> ();
        Transport transport = m_objectSitDown.GetComponent<Transport>();
        if (b_ImDriver)
        {
            // The second argument tells the transport whether the driver or a passenger seat is
            // being released; the driver flag is cleared afterwards.
            transport.SitDownOrQuitInCar (false, true, null);
            itemfunctions.m_Take = false;
            b_ImDriver = false;
        }
        else
        {
            itemfunctions.m_Take = false;
            transport.SitDownOrQuitInCar(false, false, null);
        }
        if (!Manager.Instance.single)
        {
            PhotonView view = m_objectSitDown.GetComponent<PhotonView>();
            view.RPC("ExitVechile", PhotonTargets.All, new object[] { PhotonNetwork.playerName });
        }

        int Number = m_CurrentWeapon;             
        m_CurrentWeapon++;
        m_CurrentWeapon = Number;
        // WeaponSet re-shows the held weapon and its animator type after the vehicle view is left.
        WeaponSet(m_CurrentWeapon);
        s_PlayerHealth.SetSlider();
    }

    public IEnumerator IEOutWithObject(float time)
    {
        yield return new WaitForSeconds(time);

        OutWithObject2();
    }

    /// <summary>
    /// Undoes IESitDownObject: restores first-person control and cameras, releases the seat locally
    /// and over the network, and places the player beside the object.
    /// </summary>
    public void OutWithObject2()
    {
        b_InObject = false;
        m_Rigidbody.isKinematic = false;
        s_RigidibodyFPSController.cam.gameObject.SetActive(true);
        s_RigidibodyFPSController.enabled = true;

        c_EscapeMenu.ObjectCanvasOther.SetActive(false);
        c_EscapeMenu.PlayerCanvas.SetActive(true);
        m_Capsule.enabled = true;
        ItemFunctions itemfunctions = m_objectSitDown.GetComponent<ItemFunctions>();
        Transport transport = m_objectSitDown.GetComponent<Transport>();
        SitDownItem sitDown = m_objectSitDown.GetComponent<SitDownItem>();

        if (!Manager.Instance.single && s_SitDownItem != null)
        {
            sitDown.photonView.RPC("ExitObjectRPC", PhotonTargets.All, new object[] { PhotonNetwork.playerName });
        }

        sitDown.PlayerSitDown(null);

        m_ObjectCameraFreeLock.gameObject.SetActive(false);
        m_PlayerSkins[currentSkinsPlayer].SetActive(false);
        c_ThirdControl.ThirdPersonChar.SetActive(false);
        c_FPSControl.FirstPersonChar.SetActive(true);
        anim = c_FPSControl.anim_First;
        // Resets the sit-down type to 0 so the last digit of the packed animation state returns to
        // standing.
        anim.SetInteger("Body_SitdDownType_int", 0);
        gameObject.transform.localEulerAngles = Vector3.up * m_objectSitDown.transform.eulerAngles.y;

        gameObject.transform.localPosition = m_objectSitDown.transform.position - m_objectSitDown.transform.right * 3.25f + Vector3.up * 1.5f;

        int Number = m_CurrentWeapon;
        m_CurrentWeapon++;
        m_CurrentWeapon = Number;
        WeaponSet(m_CurrentWeapon);
        s_SitDownItem = null;
        s_PlayerHealth.SetSlider();
    }

    /// <summary>
    /// Door state cycles 0 to 1, 1 to 2 and 2 back to 1, so after the first use it alternates
    /// between those two states; items marked as taken are not toggled.
    /// </summary>
    IEnumerator OpenOrCloseDoor(GameObject hit)
    {
        yield return new WaitForSeconds(0.1f);
        ItemFunctions itemFunctions = hit.transform.gameObject.GetComponent<ItemFunctions>();
        if (!itemFunctions.m_Take)
        {
            if (!Manager.Instance.single)
            {
                // In game mode 1 any player may take ownership of the door; in game mode 4 only
                // the owner may toggle it.
                if (Manager.Instance.GameMode == 1)
                {
                    if (!itemFunctions.photonView.isMine)
                    {
                        itemFunctions.photonView.RequestOwnership();
                    }
                }
                else if (Manager.Instance.GameMode == 4)
                {
                    if (!itemFunctions.photonView.isMine)
                    {
                        yield break;
                    }
                }
            }

            // Wait after the ownership request before changing the door state.
            yield return new WaitForSeconds(0.2f);
            if (itemFunctions.s_OpenDoor.OpenOrCloseDoor_int == 0)
            {
                itemFunctions.s_OpenDoor.OpenOrCloseDoor(1);
            }
            else if (itemFunctions.s_OpenDoor.OpenOrCloseDoor_int == 1)
            {
                itemFunctions.s_OpenDoor.OpenOrCloseDoor(2);
            }
            else if (itemFunctions.s_OpenDoor.OpenOrCloseDoor_int == 2)
            {
                itemFunctions.s_OpenDoor.OpenOrCloseDoor(1);
            }
        }
    }

    /// <summary>
    /// Ejects the player from a moving vehicle: same camera and canvas teardown as OutWithCar2, but
    /// the player lands 2 units along world -X from the given car and inherits half its velocity,
    /// so a car at 20 m/s leaves them moving at 10 m/s.
    /// </summary>
    public void OutWithCar(GameObject car, Vector3 carvelocity)
    {
        if (gameObject == null)
        {
            return;
        }

        GameObject temp = m_objectSitDown;

        m_InCar = false;
        m_Rigidbody.isKinematic = false;
        s_RigidibodyFPSController.cam.gameObject.SetActive(true);
        if (m_objectSitDown.tag == "Car")
        {
            m_CarCamera.SetActive(false);
            c_EscapeMenu.CanvasCarController.SetActive(false);
        }     
        if (m_objectSitDown.tag == "Helicopter")
        {
            c_EscapeMenu.CanvasHelliController.SetActive(false);
            m_HeliCamera.gameObject.SetActive(false);
         
        }
        if (m_objectSitDown.tag == "Bike")
        {
            c_EscapeMenu.CanvasBikeController.SetActive(false);
            m_BikeCamera.gameObject.SetActive(false);
        }
        if (m_objectSitDown.tag == "AirCraft")
        {
            c_EscapeMenu.CanvasAirCraftController.SetActive(false);
           AirCraftCamera.gameObject.SetActive(false);
        }
        if (m_objectSitDown.tag == "Ship")
        {
            c_EscapeMenu.CanvasShipController.SetActive(false);
            ShipCameraObject.gameObject.SetActive(false);
            ShipCameraObject.enabled = false;       
        }
        c_EscapeMenu.PlayerCanvas.SetActive(true);
        m_Capsule.enabled = true;

        gameObject.transform.eulerAngles = Vector3.up * car.transform.eulerAngles.y;

        gameObject.transform.position = new Vector3(car.transform.position.x - 2, car.transform.position.y, car.transform.position.z);
        m_Rigidbody.velocity = carvelocity / 2;
        b_ImDriver = false;
        int Number = m_CurrentWeapon;
        m_CurrentWeapon++;
        m_CurrentWeapon = Number;
        WeaponSet(m_CurrentWeapon);
        s_PlayerHealth.SetSlider();
    }

    /// <summary>
    /// Writes and reads six values in a fixed order: packed animation, weapon type, weapon index,
    /// body pitch, in-car flag and in-object flag; both sides must keep this order.
    /// </summary>
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(MyAnimationsSerialiseInt);
            stream.SendNext(WeaponTypeSerialsieInt);
            stream.SendNext(m_CurrentWeapon);
            stream.SendNext(bodyVertical);
            stream.SendNext(m_InCar);
            stream.SendNext(b_InObject);
        }
        else
        {
            MyAnimationsSerialiseInt = (int)stream.ReceiveNext();
            WeaponTypeSerialsieInt = (int)stream.ReceiveNext();
            // The packed state is applied as soon as it arrives, before the rest of the packet is
            // read.
            GetAnimation();
            m_CurrentWeapon = (int)stream.ReceiveNext();
            if(readySerialise)
            {
                WeaponSet(m_CurrentWeapon);
                bodyVertical = (float)stream.ReceiveNext();
                if (c_ThirdControl.ThirdPersonChar.activeSelf)
                {
                    anim.SetFloat("Body_Vertical_f", bodyVertical);
                }

                m_InCar = (bool)stream.ReceiveNext();
                b_InObject = (bool)stream.ReceiveNext();
            }
          

        }
    }

    /// <summary>
    /// Remote-only loop started in Awake that every 0.25 seconds syncs visibility from the received
    /// flags: in a vehicle the body and capsule are hidden, on a seat the capsule becomes a trigger
    /// and weapons are hidden. Game mode 2 never starts the loop.
    /// </summary>
    private IEnumerator SerialiseTest()
    {
        if (Manager.Instance.GameMode == 2)
        {
            yield break;
        }
        while (true)
        {
            yield return new WaitForSeconds(0.25f);
            if (m_InCar)
            {
                c_ThirdControl.ThirdPersonChar.SetActive(false);
                m_Capsule.enabled = false;
            }
            else if (!m_InCar)
            {
                m_Capsule.enabled = true;
                c_ThirdControl.ThirdPersonChar.SetActive(true);
            }

            if (b_InObject)
            {
                m_Capsule.isTrigger = true;
                AllWeapons.SetActive(false);
            }
            else
            {
                m_Capsule.isTrigger = false;
                AllWeapons.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Per-frame weapon input, skipped while dead; the gravity gun runs only when the admin console
    /// build flag is set.
    /// </summary>
    void WeaponUpdates()
    {
        if (s_PlayerHealth.isDead)
        {
            return;
        }
        switch (s_WeaponState)
        {
            case WeaponState.GravyGun:
                if (!s_PlayerAdminConsole.b_build)
                {
                    return;
                }
                s_PlayerGravyGun.UpdateGravyGun();
                break;
            case WeaponState.Automate:
                s_PlayerShooter.UpdatePlayerShooter();
                break;
            case WeaponState.Pistol:
                s_PlayerShooter.UpdatePlayerShooter();
                break;
            case WeaponState.Sniper:
                s_PlayerShooter.UpdatePlayerShooter();
                break;
            case WeaponState.Bazooka:
                s_PlayerShooter.UpdatePlayerShooter();
                break;
            case WeaponState.Melle:
                s_PlayerShooter.UpdatePlayerShooter();
                break;
        }
    }

    /// <summary>
    /// Tells the current weapon and the new one about the switch, reloads the shooter and turns
    /// sniper zoom off if it was on, then refreshes the animator.
    /// </summary>
    public void ChangeWeapon(int Number)
    {
        WeaponsFunctions[m_CurrentWeapon].SetActiveWeapon();
        WeaponsFunctions[Number].ChangeWeapon(this, Number);
        s_PlayerShooter.ReloadWhenChangeWeapon();
        if (b_WeaponZoom)
        {
            b_WeaponZoom = !b_WeaponZoom;
            c_FPSControl.changePricel.AWPZoom(b_WeaponZoom);
        }
        GetAnimation();
    }


    /// <summary>
    /// Shows only the selected weapon object; HUD weapon images are touched only by the owner or
    /// offline, so remote copies do not change the local HUD.
    /// </summary>
    void WeaponSet(int weaponNum)
    {
        m_CurrentWeapon = weaponNum;
        WeaponsFunctions[weaponNum].ChangeWeapon(this, weaponNum);

        for (int i = 0; i < WeaponsFunctions.Length; i++)
        {
            WeaponsFunctions[i].gameObject.SetActive(weaponNum == i);
            if(PhotonNetwork.room == null || PhotonNetwork.offlineMode || photonView.isMine)
            {
                WeaponsFunctions[i].WeaponImageUi.enabled = weaponNum == i;
            }
        }
        // The owner sets the weapon animation type and moves the first-person body to the weapon's
        // hand offset.
        if (photonView.isMine || Manager.Instance.single)
        {
            anim.SetInteger("WeaponType_int", WeaponsFunctions[m_CurrentWeapon].NumberAnimation);
            c_FPSControl.FirstPersonChar.transform.localPosition = WeaponsFunctions[m_CurrentWeapon].PositionHand.posWeapon;

            c_FPSControl.FirstPersonChar.transform.localRotation = Quaternion.Euler(WeaponsFunctions[m_CurrentWeapon].PositionHand.rotateWeapon.x, WeaponsFunctions[m_CurrentWeapon].PositionHand.rotateWeapon.y, WeaponsFunctions[m_CurrentWeapon].PositionHand.rotateWeapon.z);
        }
        // Remote copies apply the weapon's head turn only while their third-person skin is
        // visible.
        if(!photonView.isMine)
        {
            if (!c_ThirdControl.ThirdPersonChar.activeSelf)
            {
                return;
            }
            anim.SetFloat("Head_Horizontal_f", WeaponsFunctions[m_CurrentWeapon].Head_Horizontal);
        }
        GetAnimation();
    }

    /// <summary>
    /// Packs animator state into a digit string for the network, skipped while driving or in a
    /// vehicle. Because += on a string appends text, each step adds one digit: speed (0 speed 1,
    /// 0.3 is 2, 1 is 3, other 0), jump (2/1), death type (1, 2 or 0), death flag (2/1), shoot
    /// (2/1), reload (2/1), then the sit-down type.
    /// </summary>
    void SetAnimation()
    {
        if (b_ImDriver || m_InCar)
        {
            return;
        }
        if(PhotonNetwork.room == null && PhotonNetwork.offlineMode)
        {
            return;
        }

        string SendMyAnimationOnGetAnimation = string.Empty;

        float Speed_int = anim.GetFloat("Speed_f");
        if (Speed_int == 0)
        {
            SendMyAnimationOnGetAnimation += 1;
        }
        else if (Speed_int == 0.3f)
        {
            SendMyAnimationOnGetAnimation += 2;
        }
        else if (Speed_int == 1f)
        {
            SendMyAnimationOnGetAnimation += 3;
        }
        else
        {
            SendMyAnimationOnGetAnimation += 0;
        }
        bool jump = anim.GetBool("Jump_b");
        if (jump)
        {
            SendMyAnimationOnGetAnimation += 2;
        }
        else if (!jump)
        {
            SendMyAnimationOnGetAnimation += 1;
        }

        int DeathTypeInt = anim.GetInteger("DeathType_int");
        if (DeathTypeInt == 1)
        {
            SendMyAnimationOnGetAnimation += 1;
        }
        else if (DeathTypeInt == 2)
        {
            SendMyAnimationOnGetAnimation += 2;
        }
        else
        {
            SendMyAnimationOnGetAnimation += 0;
        }
        bool Death_b = anim.GetBool("Death_b");
        if (Death_b)
        {
            SendMyAnimationOnGetAnimation += 2;
        }
        else if (!Death_b)
        {
            SendMyAnimationOnGetAnimation += 1;
        }
        int WeaponType = anim.GetInteger("WeaponType_int");
        WeaponTypeSerialsieInt = WeaponType;
        SendMyAnimationOnGetAnimation += anim.GetBool("Shoot_b") ? 2 : 1;
        SendMyAnimationOnGetAnimation += anim.GetBool("Reload_b") ? 2 : 1;
        int SitDown = anim.GetInteger("Body_SitdDownType_int");
        SendMyAnimationOnGetAnimation += SitDown;

        // Example: idle, grounded, death type 0, alive, not shooting, reloading, standing gives
        // "1101120", parsed to 1101120. A speed digit of 0 is dropped by the parse, which
        // GetAnimation restores by left-padding.
        MyAnimationsSerialiseInt = int.Parse(SendMyAnimationOnGetAnimation);
         // Camera pitch above 90 means looking up (eulerAngles near 310 to 360): 330 gives 50-20 =
         // 30, /5 = 6. At or below 90 means looking down: 45 gives 45/9 = 5, negated to -5.
         if (s_RigidibodyFPSController.cam.transform.eulerAngles.x > 90)
        {
            float X = (int)(50 - (s_RigidibodyFPSController.cam.transform.eulerAngles.x - 310));
            float Xx = X / 5;
            bodyVertical = Xx;
        }
         else if (s_RigidibodyFPSController.cam.transform.eulerAngles.x <= 90)
        {
            float X = (int)(s_RigidibodyFPSController.cam.transform.eulerAngles.x);
            float Xx = X / 9;
            bodyVertical = (Xx * -1);
            
        }


    }

    /// <summary>
    /// Unpacks the seven-digit state onto this copy's animator, but only once the third-person skin
    /// is active and the 1.5 second settle time has passed, so the owner's first-person animator is
    /// not driven by it.
    /// </summary>
    void GetAnimation()
    {
     

        // Left-padding restores a leading zero lost by int.Parse, e.g. 101110 becomes "0101110"
        // and leaves Speed_f unchanged.
        string AnimationOnGetAnimation = MyAnimationsSerialiseInt.ToString().PadLeft(7, '0');

        if (anim == null || AnimationOnGetAnimation == string.Empty || !c_ThirdControl.ThirdPersonChar.activeSelf || !b_ReadyToUseAnimator)
        {
            return;
        }

        if (AnimationOnGetAnimation[0] == '1')
        {
            anim.SetFloat("Speed_f", 0f);
        }
        else if (AnimationOnGetAnimation[0] == '2')
        {
            anim.SetFloat("Speed_f", 0.3f);
        }
        else if (AnimationOnGetAnimation[0] == '3')
        {
            anim.SetFloat("Speed_f", 1f);
        }

        if (AnimationOnGetAnimation[1] == '1')
        {
            anim.SetBool("Jump_b", false);
        }
        else if (AnimationOnGetAnimation[1] == '2')
        {
            anim.SetBool("Jump_b", true);
        }

        //Others DeathTypeDead
         if (AnimationOnGetAnimation[2] == '1')
        {
            anim.SetInteger("DeathType_int", 1);
        }
        else if (AnimationOnGetAnimation[2] == '2')
        {
            anim.SetInteger("DeathType_int", 2);
        }
        else if(AnimationOnGetAnimation[2] == '0')
        {
            anim.SetInteger("DeathType_int", 0);
        }
        
        //Others Down
		if (AnimationOnGetAnimation[3] == '1')
        {
            anim.SetBool("Death_b", false);
        }
        else if (AnimationOnGetAnimation[3] == '2')
        {
            anim.SetBool("Death_b", true);
        }

        // The weapon type comes from its own synced field rather than from a digit.
        anim.SetInteger("WeaponType_int", WeaponTypeSerialsieInt);

		if (AnimationOnGetAnimation[4] == '1')
        {
            anim.SetBool("Shoot_b", false);
        }
        else if (AnimationOnGetAnimation[4] == '2')
        {
            anim.SetBool("Shoot_b", true);
        }

        if (AnimationOnGetAnimation[5] == '1')
        {
            anim.SetBool("Reload_b", false);
        }
        else if (AnimationOnGetAnimation[5] == '2')
        {
            anim.SetBool("Reload_b", true);
        }
        // Only sit-down types 0 to 6 are applied from the last digit.
        if (AnimationOnGetAnimation[6] == '0')
        {
            anim.SetInteger("Body_SitdDownType_int", 0);
        }
        else if (AnimationOnGetAnimation[6] == '1')
        {
            anim.SetInteger("Body_SitdDownType_int", 1);
        }
        else if (AnimationOnGetAnimation[6] == '2')
        {
            anim.SetInteger("Body_SitdDownType_int", 2);
        }
        else if (AnimationOnGetAnimation[6] == '3')
        {
            anim.SetInteger("Body_SitdDownType_int", 3);
        }
        else if (AnimationOnGetAnimation[6] == '4')
        {
            anim.SetInteger("Body_SitdDownType_int", 4);
        }
        else if (AnimationOnGetAnimation[6] == '5')
        {
            anim.SetInteger("Body_SitdDownType_int", 5);
        }
        else if (AnimationOnGetAnimation[6] == '6')
        {
            anim.SetInteger("Body_SitdDownType_int", 6);
        }
        // Stores the padded string back as an integer.
        MyAnimationsSerialiseInt = int.Parse(AnimationOnGetAnimation);


    }

    /// <summary>
    /// Admin build entry point: the name prefix picks between props and vehicles. Online it also
    /// needs the player alive and the room item score below 250, and game mode 5 blocks props;
    /// offline none of those checks apply. Nothing happens while the spawn cooldown is active.
    /// </summary>
    public void SpawnObject(string nameObject)
    {
        if (!s_PlayerAdminConsole.b_build)
        {
            return;
        }
        if(b_ReadyToSpawn == true) 
        { 
            if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
            {
                if (!s_PlayerHealth.isDead)
                {

                    if (RoomPropertyFunction.GetItemScore() < 250)
                    {
                        if (nameObject[0] == 'P' && nameObject[1] == 'r' && nameObject[2] == 'o' && nameObject[3] == 'p' && nameObject[4] == 's')
                        {
                            if (Manager.Instance.GameMode == 5)
                            {
                                return;
                            }
                            ManagerSpawnObject(nameObject);
                            return;
                        }
                        else if (nameObject[0] == 'C' && nameObject[1] == 'a' && nameObject[2] == 'r')
                        {
                            ManagerSpawnVechiles(nameObject);
                            return;
                        }
                        else if (nameObject[0] == 'B' && nameObject[1] == 'i' && nameObject[2] == 'k' && nameObject[3] == 'e')
                        {
                            ManagerSpawnVechiles(nameObject);
                            return;
                        }
                        else if (nameObject[0] == 'H' && nameObject[1] == 'e' && nameObject[2] == 'l' && nameObject[3] == 'i')
                        {
                            ManagerSpawnVechiles(nameObject);
                            return;
                        }
                        else if (nameObject[0] == 'A' && nameObject[1] == 'i' && nameObject[2] == 'r')
                        {
                            ManagerSpawnVechiles(nameObject);
                            return;
                        }
                    }
                }
            }
            else
            {

                if (nameObject[0] == 'P' && nameObject[1] == 'r' && nameObject[2] == 'o' && nameObject[3] == 'p' && nameObject[4] == 's')
                {
                    ManagerSpawnObject(nameObject);
                    return;
                }
                else if (nameObject[0] == 'C' && nameObject[1] == 'a' && nameObject[2] == 'r')
                {
                    
                    ManagerSpawnVechiles(nameObject);
                    return;
                }
                else if (nameObject[0] == 'B' && nameObject[1] == 'i' && nameObject[2] == 'k' && nameObject[3] == 'e')
                {
                    ManagerSpawnVechiles(nameObject);
                    return;
                }
                else if (nameObject[0] == 'H' && nameObject[1] == 'e' && nameObject[2] == 'l' && nameObject[3] == 'i')
                {
                    ManagerSpawnVechiles(nameObject);
                    return;
                }
                else if (nameObject[0] == 'A' && nameObject[1] == 'i' && nameObject[2] == 'r')
                {
                    ManagerSpawnVechiles(nameObject);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// A vehicle may be spawned only when a pref named exactly like the vehicle equals 1; otherwise
    /// a "no car" notice shows for 1.5 seconds.
    /// </summary>
    public void ManagerSpawnVechiles(string nameOjbect)
    {
        if (ObscuredPrefs.HasKey(nameOjbect))
        {
            if (ObscuredPrefs.GetInt(nameOjbect) != 1)
            {
                StopCoroutine("DontHaveCar");
                StartCoroutine("DontHaveCar");
                return;
            }
        }
        else
        {
            StopCoroutine("DontHaveCar");
            StartCoroutine("DontHaveCar");
            return;
        }
        if (!Manager.Instance.single)
        {
            // Online, the first empty slot in the manager's vehicle list gets the spawn; the loop
            // stops there even if the raycast misses, and with no empty slot nothing spawns.
            for (int i = 0; i < Manager.Instance.MyVechiles.Length; i++)
            {
                if (Manager.Instance.MyVechiles[i] == null)
                {
                    if (!m_InCar)
                    {
                        Ray ray = new Ray(m_Camera.transform.position, m_Camera.transform.forward);
                        RaycastHit hit;
                        if (Physics.Raycast(ray, out hit, 40))
                        {
                            // Spawned 3 units above the point hit by a 40-unit camera ray, with
                            // the player's rotation.
                            Manager.Instance.MyVechiles[i] = PhotonNetwork.Instantiate(nameOjbect, hit.point + Vector3.up * 3, transform.rotation, 0);
                        }
                    }
                    break;
                }
            }
        }
        else
        {
            if (!m_InCar)
            {
                Ray ray = new Ray(m_Camera.transform.position, m_Camera.transform.forward);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 40))
                {

                    GameObject CurrentSpawnObject = Instantiate(Resources.Load<GameObject>(nameOjbect), hit.point + Vector3.up * 3, transform.rotation) as GameObject;
                }
            }
        }
    }

    IEnumerator DontHaveCar()
    {
        s_PlayerOthers.c_CanvasPlayer.YouDontHaveCar.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        s_PlayerOthers.c_CanvasPlayer.YouDontHaveCar.SetActive(false);
    }

    /// <summary>
    /// Blocks SpawnObject for 0.6 seconds after a spawn.
    /// </summary>
    public void StartToNextSpawn()
    {
        b_ReadyToSpawn = false;
        StartCoroutine(ReadyToSpawnObject());

    }


    IEnumerator ReadyToSpawnObject() {
        yield return new WaitForSeconds(0.6f);
        b_ReadyToSpawn = true;
    }


    /// <summary>
    /// Spawns a prop at the point a 40-unit camera ray hits. Online, game mode 1 routes through the
    /// master client (directly if this client is master, by RPC otherwise) and game mode 4 spawns a
    /// player-owned object; other modes spawn nothing online.
    /// </summary>
    public void ManagerSpawnObject(string nameObject)
    {
        if (!m_InCar)
        {
            Ray ray = new Ray(m_Camera.transform.position, m_Camera.transform.forward);
            RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 40))
                {
                    if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
                    {
                        switch (Manager.Instance.GameMode)
                        {
                            case 1:
                                if (PhotonNetwork.isMasterClient)
                                {
                                    SpawnObjectMasterClient(nameObject, hit.point + Vector3.up * 0, transform.rotation);
                                    StartToNextSpawn();
                                }
                                else
                                {
                                    photonView.RPC("MessageToSpawnObject", PhotonTargets.MasterClient, new object[] { nameObject, hit.point + 0*Vector3.up, transform.rotation });
                                    StartToNextSpawn();
                                }
                                break;
                            case 4:
                                SpawnObjectPrivate(nameObject, hit.point + 0*Vector3.up, transform.rotation);
                                StartToNextSpawn();
                                break;
                        }                 
                    }
                    else
                    {
                        SpawnObjectMasterClient(nameObject, hit.point + Vector3.up * 0, transform.rotation);
                    }
                }
        }
    }
    /// <summary>
    /// Runs on the master client for requests from other players; it rejects empty names, names not
    /// starting with "Props", names containing "..", and requests once the item score has reached
    /// 250.
    /// </summary>
    [PunRPC]
    public void MessageToSpawnObject(string nameObject, Vector3 objectPos, Quaternion rotate)
    {
        if (string.IsNullOrEmpty(nameObject) || !nameObject.StartsWith("Props", System.StringComparison.Ordinal) || nameObject.Contains(".."))
        {
            return;
        }
        if (RoomPropertyFunction.GetItemScore() >= 250)
        {
            return;
        }
        SpawnObjectMasterClient(nameObject, objectPos, rotate);
    }

    /// <summary>
    /// Online it spawns a room-owned scene object and raises the room's item score; offline it
    /// loads the prefab from Resources by the same name.
    /// </summary>
    public void SpawnObjectMasterClient(string nameObject, Vector3 objectPos, Quaternion rotate)
    {
        if (!Manager.Instance.single)
        {
            PhotonNetwork.InstantiateSceneObject(nameObject, objectPos, rotate, 0, null);
            RoomPropertyFunction.AddItemScore();
        }
        else
        {
            Instantiate(Resources.Load<GameObject>(nameObject), objectPos, rotate);
        }
    }

    /// <summary>
    /// Spawns an object owned by this player and still counts it toward the room item score.
    /// </summary>
    public void SpawnObjectPrivate(string nameObject, Vector3 objectPos, Quaternion rotate)
    {
        PhotonNetwork.Instantiate(nameObject, objectPos, rotate, 0);
        RoomPropertyFunction.AddItemScore();
    }

    /// <summary>
    /// Restores control after death: cursor locked, HUD back, health full, death animation cleared,
    /// physics and capsule re-enabled, a random spawn point from the manager, all ammo refilled and
    /// the held weapon re-equipped. The weapon panel returns only in game modes 1, 3 and 4.
    /// </summary>
    public void RespawnPlayer()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        c_EscapeMenu.CanvasRestart.SetActive(false);
        c_EscapeMenu.PlayerCanvas.SetActive(true);
        s_PlayerOthers.c_CanvasPlayer.PalyerButtonPanels.SetActive(true);

        if (Manager.Instance.GameMode == 1 || Manager.Instance.GameMode == 3 || Manager.Instance.GameMode == 4)
        {
            s_PlayerOthers.c_CanvasPlayer.PlayerWeaponPanelsCanvas.SetActive(true);
        }

        anim.SetBool("Death_b", false);
        anim.SetInteger("DeathType_int", 0);
        m_Rigidbody.isKinematic = false;
        ActivateControl();
        s_PlayerHealth.currentHP = s_PlayerHealth.MaxHP;
        s_PlayerHealth.isDead = false;
        s_PlayerHealth.SetSlider();

        gameObject.transform.position = Manager.Instance.GetRandomPlayerPosition();
        for(int i = 0; i < WeaponsFunctions.Length; i++)
        {
            WeaponsFunctions[i].RefreshBolets();
        }
        m_Rigidbody.drag = 0;
        m_Capsule.enabled = true;
        s_RigidibodyFPSController.m_Jump = false;
        anim.SetBool("Jump_b", false);
        WeaponSet(m_CurrentWeapon);

    }

    /// <summary>
    /// Hands view and movement back from the death camera to the player's own camera and
    /// controller.
    /// </summary>
    public void ActivateControl()
    {
        s_RigidibodyFPSController.enabled = true;
        s_PlayerHealth.CameraDead.enabled = false;
        m_Camera.enabled = true;
    }

    /// <summary>
    /// Stops shoot and reload animation, drops any held object and hides the HUD, then starts the
    /// timed restart and ad flow.
    /// </summary>
    public void Dead()
    {
        anim.SetBool("Shoot_b", false);
        anim.SetBool("Reload_b", false);
        
        s_PlayerGravyGun.DropObject(false);
        c_EscapeMenu.PlayerCanvas.SetActive(false);
        s_PlayerOthers.c_CanvasPlayer.ToolsMenuCanvas.SetActive(false);
        StartCoroutine(RefreshPlayer());
    }


    /// <summary>
    /// Forces the player out of a seat or vehicle immediately, without the 0.2 second exit delay.
    /// </summary>
    public void DeadOut()
    {
        if (b_InObject)
        {
            OutWithObject2();
            c_EscapeMenu.ObjectCanvasOther.SetActive(false);
        }
        if (m_InCar)
        {
            OutWithCar2();
            c_EscapeMenu.CanvasCarController.SetActive(false);
        }
    }

    /// <summary>
    /// After 3 seconds shows the restart screen and frees the cursor, then 0.2 seconds later may
    /// show an ad unless ads are gated off or the AdsBlock pref is 1.
    /// </summary>
    public IEnumerator RefreshPlayer()
    {
        yield return new WaitForSeconds(3.0f);
        c_EscapeMenu.CanvasRestart.SetActive(true);
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = true;
        yield return new WaitForSeconds(0.2f);
        if (b_ReklamaReload)
        {
            if (ObscuredPrefs.HasKey("AdsBlock") && ObscuredPrefs.GetInt("AdsBlock") == 1)
            {
                yield break;
            }
            Debug.Log("REKLAMA");
            // Random.Range with ints excludes the upper bound, giving 1 to 99, so values 1 to 9 (9
            // of 99) pick the first ad type and the rest pick the second; an ad shows only if that
            // type is loaded.
            int show = Random.Range(1, 100);

            if (show < 10)
            {
                if (AppodealAds.Unity.Api.Appodeal.isLoaded(2))
                {
                    AppodealAds.Unity.Api.Appodeal.show(2);
                    b_ReklamaReload = false;
                    StartCoroutine(RefreshReklama());
                }
            }
            else
            {
                if (AppodealAds.Unity.Api.Appodeal.isLoaded(1))
                {
                    AppodealAds.Unity.Api.Appodeal.show(1);
                    b_ReklamaReload = false;
                    StartCoroutine(RefreshReklama());
                }
            }
        }
    }
    /// <summary>
    /// Reopens the ad gate 50 seconds after an ad was shown.
    /// </summary>
    IEnumerator RefreshReklama()
    {
        yield return new WaitForSeconds(50);
        b_ReklamaReload = true;
    }
    /// <summary>
    /// Receives another player's weapon skins, sent buffered from their Awake; entry i applies to
    /// weapon i.
    /// </summary>
    [PunRPC]
    public void SetWeaponsSkins(int[] skinsWeapons)
    {
        Debug.Log("skinsWeapons[i] " + skinsWeapons.Length);
        for (int i = 0; i < skinsWeapons.Length; i++)
        {
            WeaponsFunctions[i].SetWeaponSkin(skinsWeapons[i]);
        }
    }

    /// <summary>
    /// Fires the rocket on the weapon at index 8 of WeaponsFunctions, so that array must have at
    /// least nine entries.
    /// </summary>
    [PunRPC]
    void FireBazooka(Vector3 forward, Vector3 position)
    {
        WeaponsFunctions[8].FireBazooka(forward, position);
    }

    int[] GiveMyWeaponSkins()
    {
        int[] thisSkinsWeapons = new int[5];

        return thisSkinsWeapons;
    }
}
