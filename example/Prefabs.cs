// The prefabs the game loads through Resources or that its scenes reference, built in code.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.FirstPerson;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Vehicles.Aeroplane;
using BelvaLia.Controllers;
using static Build;

/// <summary>
/// Each builder here makes its objects, sets the fields it cares about and then calls FillAll,
/// which leaves no serialized reference empty. Because Build.Prefab clears the shared list of made
/// objects before calling a builder and restores it afterwards, that FillAll reaches only the
/// objects this prefab created, not the scene around it.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// Prop compares these exact names, so only "PropsChair" and "PropsDoor" gain their extra
    /// components. Scenes.Map places all three by the same names.
    /// </summary>
    public static readonly string[] Props = { "Props1", "PropsChair", "PropsDoor" };
    /// <summary>
    /// Vehicle derives each tag from a name prefix. For example, "Helicopter1" starts with "Heli"
    /// and becomes "Helicopter". A name that matches none of the prefixes falls through to "Ship".
    /// </summary>
    public static readonly string[] Vehicles = { "Car1", "Bike1", "Helicopter1", "AirCraft1", "Ship1" };

    /// <summary>
    /// Each prefab is registered under the name that Resources.Load and Scenes.Place later use to
    /// fetch it.
    /// </summary>
    public static void Register()
    {
        Prefab("ServerInfo", ServerInfo);
        for (int i = 0; i < 6; i++)
        {
            // A C# for loop shares one variable across all of its iterations. Without this copy,
            // every lambda would read i after the loop ended, so all six would build CaseItem(6).
            int index = i;
            // The result is six prefabs, CaseItem0 through CaseItem5. The case script in the Menu
            // scene loads them back by the same index.
            Prefab("CaseItem" + i, () => CaseItem(index));
        }
        Prefab("Player", Player);
        Prefab("PlayerSkins", PlayerSkins);
        // Impact is an empty, inactive object with no parent. The cast picks the Transform
        // overload of Go, because a bare null would match both the Transform and the GameObject
        // overloads.
        Prefab("Impact", () => Go("Impact", (Transform)null, false));
        Prefab("Explosion", () => Add<ParticleSystem>("Explosion").gameObject);
        Prefab("Rocket", Rocket);
        // A chat line is a single parentless Text element. The Player's chat code loads it as
        // m_SpawnTextMessage.
        Prefab("ChatLine", () => Ui<Text>("ChatLine", null).gameObject);
        Prefab("PlayerListItem", PlayerListItem);
        // Since C# 5, a foreach variable is fresh on each iteration, so each lambda keeps its own
        // name.
        foreach (string prop in Props) Prefab(prop, () => Prop(prop));
        foreach (string vehicle in Vehicles) Prefab(vehicle, () => Vehicle(vehicle));
    }

    static GameObject ServerInfo()
    {
        // The row is a UI element, so its root carries a RectTransform. Its texts are children of
        // that root.
        ServerInfo info = Ui<ServerInfo>("ServerInfo", null);
        GameObject go = info.gameObject;
        info.NameServer = Text("NameServer", go);
        info.playerNumber = Text("PlayerNumber", go);
        info.GameMode = Text("GameMode", go);
        info.GameMap = Text("GameMap", go);
        // The password marker starts hidden.
        info.PasswordImage = Go("PasswordImage", go, false);
        info.TimeImageInfo = Ui<Image>("TimeImage", go);
        // The four time-of-day sprites are set explicitly. Any other empty field is left to
        // FillAll.
        info.TimeDay = new TimeDay { Morning = Art<Sprite>("Morning"), Day = Art<Sprite>("Day"), Evening = Art<Sprite>("Evening"), Night = Art<Sprite>("Night") };
        FillAll();
        return go;
    }

    // A roulette cell: 0 common ... 4 immortal, 5 money.
    static GameObject CaseItem(int index)
    {
        // The roulette cell is a UI element that also carries an Image and a 2D collider.
        WeaponCaseItem item = Ui<WeaponCaseItem>("CaseItem" + index, null);
        GameObject go = item.gameObject;
        go.AddComponent<Image>();
        // The collider size and the RectTransform size are both 100 by 100, so the collider covers
        // exactly the visible cell.
        go.AddComponent<BoxCollider2D>().size = new Vector2(100, 100);
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 100);
        // Only cells 3 and 4 are tagged, with "Red" and "Yellow". Cells 0, 1, 2 and 5 stay
        // "Untagged".
        go.tag = index == 3 ? "Red" : index == 4 ? "Yellow" : "Untagged";
        // Every cell gets both a fresh Money and a fresh WSItem, whatever its index.
        item.wsMoney = new Money();
        item.wsItem = new WSItem();
        FillAll();
        return go;
    }

    static GameObject PlayerListItem()
    {
        PlayerListFunction item = Ui<PlayerListFunction>("PlayerListItem", null);
        // The list row holds just the player-name text. The Player prefab reuses this prefab for
        // its kick list and for both admin-console lists.
        item.pLayerName = Text("PlayerName", item.gameObject);
        FillAll();
        return item.gameObject;
    }

    static GameObject Rocket()
    {
        // The rocket flies without gravity. A trigger sphere of radius 0.3 registers its contacts
        // without a physical collision.
        Rocket rocket = Add<Rocket>("Rocket");
        rocket.gameObject.AddComponent<Rigidbody>().useGravity = false;
        SphereCollider sphere = rocket.gameObject.AddComponent<SphereCollider>();
        sphere.isTrigger = true;
        sphere.radius = 0.3f;
        // ~0 sets every bit, so the mask takes in every layer.
        rocket.m_MaskRocket = ~0;
        // The explosion particles start as an inactive child of the rocket.
        rocket.m_ExplosionParticles = Add<ParticleSystem>("Explosion", rocket.gameObject, false);
        FillAll();
        return rocket.gameObject;
    }

    /// <summary>
    /// Props and vehicles share this base: a tag, a layer looked up by name, a PhotonView, a
    /// Rigidbody with the given mass and a drag of 1, a box collider of the given size, and
    /// ItemFunctions. It does not call FillAll; each caller does that after adding its own
    /// components.
    /// </summary>
    static GameObject Body(string name, string tag, string layer, Vector3 size, float mass)
    {
        GameObject go = Go(name);
        go.tag = tag;
        go.layer = LayerMask.NameToLayer(layer);
        go.AddComponent<PhotonView>();
        Rigidbody body = go.AddComponent<Rigidbody>();
        body.mass = mass;
        body.drag = 1;
        go.AddComponent<BoxCollider>().size = size;
        go.AddComponent<ItemFunctions>();
        return go;
    }

    static GameObject Prop(string name)
    {
        // Every prop is a one-metre cube of mass 20, tagged and layered as "Item".
        GameObject go = Body(name, "Item", "Item", Vector3.one, 20);
        if (name == "PropsChair")
        {
            SitDownItem seat = go.AddComponent<SitDownItem>();
            // The two entries in each of the arrays below match the two seats.
            seat.m_maxPlayersSitDown = 2;
            // Positions and rotations pair up by index. Seat 0 sits at (0, 0.5, 0) turned 90
            // degrees about y. Seat 1 sits 0.6 further along x, with no rotation.
            seat.sitDownPointPosition = new[] { new Vector3(0, 0.5f, 0), new Vector3(0.6f, 0.5f, 0) };
            seat.sitDownPoinRotation = new[] { Quaternion.Euler(0, 90, 0), Quaternion.identity };
            seat.AnimmationNumber = 2;
        }
        if (name == "PropsDoor")
        {
            go.AddComponent<Animator>();
            go.AddComponent<OpenDoor>();
            // A kinematic Rigidbody is not moved by forces or gravity, so the door stays in place
            // for its animator.
            go.GetComponent<Rigidbody>().isKinematic = true;
        }
        FillAll();
        return go;
    }

    static GameObject Vehicle(string name)
    {
        // Worked examples: "Bike1" becomes "Bike", "AirCraft1" becomes "AirCraft", and "Ship1"
        // matches no prefix and becomes "Ship".
        string tag = name.StartsWith("Car") ? "Car" : name.StartsWith("Bike") ? "Bike" : name.StartsWith("Heli") ? "Helicopter" : name.StartsWith("Air") ? "AirCraft" : "Ship";
        // All five vehicles share one box of 2 by 1.5 by 4, a mass of 1500 and the "Vehicle"
        // layer. Only their components differ.
        GameObject go = Body(name, tag, "Vehicle", new Vector3(2, 1.5f, 4), 1500);
        Transport transport;
        // Every branch assigns transport, which the shared settings below need. Vehicle
        // controllers are added disabled, except on the bike, which gets only BikeFunction.
        switch (tag)
        {
            case "Car":
                go.AddComponent<RCC_CarControllerV3>().enabled = false;
                CarFunction car = go.AddComponent<CarFunction>();
                // The car camera pivot sits 2 up and 6 behind the car's origin.
                car.CameraTransformPivot = new Vector3(0, 2, -6);
                transport = car;
                break;
            case "Bike":
                transport = go.AddComponent<BikeFunction>();
                break;
            case "Helicopter":
                go.AddComponent<HelicopterPlayerController>().enabled = false;
                transport = go.AddComponent<HellicopterFunctions>();
                break;
            case "AirCraft":
                go.AddComponent<AeroplaneController>().enabled = false;
                go.AddComponent<AeroplaneUserControl2Axis>();
                go.AddComponent<AeroplaneAudio>();
                transport = go.AddComponent<AirFunctions>();
                break;
            default:
                go.AddComponent<ShipController>().enabled = false;
                transport = go.AddComponent<ShipFunction>();
                break;
        }
        // A bike seats two; every other vehicle seats four.
        transport.maxPlayersInCar = tag == "Bike" ? 2 : 4;
        // The chained assignment gives MaxHP and currentHP the same 1000, so each vehicle starts
        // at full health.
        transport.MaxHP = transport.currentHP = 1000;
        transport.explosionRadius = 10;
        transport.maxDamage = 500;
        // Here too, ~0 sets every bit, so every layer is included.
        transport.ExploerMask = ~0;
        // The crash effect is the Explosion prefab registered above, fetched by name.
        transport.CrashEffect = Resources.Load<GameObject>("Explosion");
        FillAll();
        return go;
    }

    static GameObject PlayerSkins()
    {
        // The skins root holds four inactive skins. The index of each skin in PlayerSkinsObjects
        // matches the digit in its names.
        PlayerSkins skins = Add<PlayerSkins>("PlayerSkins");
        skins.PlayerSkinsObjects = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject skin = Go("Skin" + i, skins.gameObject, false);
            skin.AddComponent<Animator>();
            // Each skin carries its own PlayerShooter, added disabled.
            skin.AddComponent<PlayerShooter>().enabled = false;
            // The joint hierarchy is Hips_jnt with Hand_Right_jnt and Head_jnt beneath it. The
            // mesh sits beside the joints, not inside them.
            GameObject hips = Go("Hips_jnt", skin);
            Go("Hand_Right_jnt", hips);
            Go("Head_jnt", hips);
            // Each skin's mesh gets its own blank texture, SkinTexture0 through SkinTexture3.
            Add<SkinnedMeshRenderer>("Base_mesh", skin).material.mainTexture = Art<Texture>("SkinTexture" + i);
            skins.PlayerSkinsObjects[i] = skin;
        }
        FillAll();
        return skins.gameObject;
    }

    /// <summary>
    /// A camera rig is one inactive child of the parent that carries both the follower component
    /// and a Camera.
    /// </summary>
    static T CameraRig<T>(string name, GameObject parent) where T : Component
    {
        T follower = Add<T>(name, parent, false);
        follower.gameObject.AddComponent<Camera>();
        return follower;
    }

    static GameObject Player()
    {
        // The root carries the physics, the networking and every player behaviour. The sections
        // below hang cameras, canvases and weapons beneath it, and FillAll at the end fills
        // whatever fields were left empty.
        GameObject root = Go("Player");
        root.tag = "Player";
        root.layer = LayerMask.NameToLayer("Player");
        root.AddComponent<PhotonView>();
        Rigidbody rigidbody = root.AddComponent<Rigidbody>();
        // The root is a 70-mass body with drag 1. The capsule collider keeps its default size.
        rigidbody.mass = 70;
        rigidbody.drag = 1;
        CapsuleCollider capsule = root.AddComponent<CapsuleCollider>();
        RigidbodyFirstPersonController controller = root.AddComponent<RigidbodyFirstPersonController>();
        PlayerSetup setup = root.AddComponent<PlayerSetup>();
        PlayerHealth health = root.AddComponent<PlayerHealth>();
        health.MaxHP = 200;
        PlayerGravyGun gravyGun = root.AddComponent<PlayerGravyGun>();
        PlayerOthers others = root.AddComponent<PlayerOthers>();
        PlayerAdminConsole console = root.AddComponent<PlayerAdminConsole>();
        root.AddComponent<OtherModeForPlayers>();

        // First person: the camera, the arms model with its animator and shooter, the hand.
        Camera cam = Add<Camera>("FPSCamera", root);
        // The first-person camera carries the "MainCamera" tag, sits 0.8 above the root's origin
        // and has three image effects added.
        cam.tag = "MainCamera";
        cam.transform.localPosition = new Vector3(0, 0.8f, 0);
        cam.gameObject.AddComponent<DepthOfFieldDeprecated>();
        cam.gameObject.AddComponent<ScreenSpaceAmbientOcclusion>();
        cam.gameObject.AddComponent<BloomOptimized>();
        controller.cam = cam;
        // The arms are a child of the camera, so they follow the view.
        GameObject arms = Go("FirstPersonChar", cam.gameObject);
        PlayerShooter shooter = arms.AddComponent<PlayerShooter>();
        shooter.s_PlayerSetup = setup;
        // The hit effect is the Impact prefab, fetched by name.
        shooter.m_impactPrefab = Resources.Load<GameObject>("Impact");
        // The crosshair switcher is a child of the camera and points back at it. The sniper scope
        // under it starts hidden.
        ChangePricel pricel = Add<ChangePricel>("Pricel", cam.gameObject);
        pricel.m_Camera = cam;
        pricel.SniperScope = Go("SniperScope", pricel.gameObject, false);
        // This groups the first-person pieces. The Animator is added to the arms object inline, so
        // the arms carry both the shooter and the animator.
        setup.c_FPSControl = new FirstPersonCharacter
        {
            FirstPersonChar = arms,
            HandFirst = Go("HandFirst", arms),
            anim_First = arms.AddComponent<Animator>(),
            m_PlayerShooter = shooter,
            changePricel = pricel,
            baseMesh = Add<SkinnedMeshRenderer>("Arms", arms)
        };
        // A separate death camera starts disabled.
        health.CameraDead = Add<Camera>("CameraDead", root);
        health.CameraDead.enabled = false;

        // Third person: the skins are spawned under SpawnSkin, which shows them.
        setup.PrefabPlayerSkins = Resources.Load<GameObject>("PlayerSkins");
        // SpawnSkin holds a disabled PlayerShooter. It shares the setup and the impact prefab with
        // the first-person shooter.
        setup.SpawnSkin = Go("SpawnSkin", root);
        PlayerShooter template = setup.SpawnSkin.AddComponent<PlayerShooter>();
        template.enabled = false;
        template.s_PlayerSetup = setup;
        template.m_impactPrefab = shooter.m_impactPrefab;
        setup.c_ThirdControl = new ThirdPersonCharacter { ThirdPersonChar = setup.SpawnSkin };
        // The name text lives under its own NameCanvas object. CanvasPlayer later stores its
        // GameObject as TextPlayerName.
        Text name = Text("TextPlayerName", Go("NameCanvas", root));

        // Vehicle and item cameras, detached from the player when it starts.
        setup.m_CarCamera = Go("CarCamera", root, false);
        // The car camera object starts inactive, and its RCC_Camera points at a Camera on a child
        // object.
        setup.m_CarCamera.AddComponent<RCC_Camera>().cam = Add<Camera>("RCCCamera", setup.m_CarCamera);
        // The helicopter camera follows from an inactive object. Its Camera is on a child.
        setup.m_HeliCamera = Add<FollowTargetCamera>("HeliCamera", root, false);
        setup.m_HeliCamera.m_CameraHeli = Add<Camera>("Camera", setup.m_HeliCamera.gameObject);
        setup.m_BikeCamera = CameraRig<BikeCamera>("BikeCamera", root);
        // BikeCameraGameObj is the object that carries m_BikeCamera, not a separate one.
        setup.BikeCameraGameObj = setup.m_BikeCamera.gameObject;
        setup.ShipCameraObject = CameraRig<CameraDrag>("ShipCamera", root);
        // The ship rig's cam is the Camera that CameraRig added to the same object.
        setup.ShipCameraObject.cam = setup.ShipCameraObject.GetComponent<Camera>();
        setup.AirCraftCamera = CameraRig<AutoCam>("AirCraftCamera", root);
        // The aircraft camera's pivot is an empty child of its rig.
        setup.AirCraftCamera.Pivot = Go("Pivot", setup.AirCraftCamera.gameObject).transform;
        setup.m_ObjectCameraFreeLock = CameraRig<FreeLookCam>("FreeLookCamera", root);

        // The player's canvas: HUD, menus, chat, notices; detached when the player starts.
        GameObject canvas = Go("PlayerCanvasRoot", root);
        // The canvas root gets a RectTransform. The HUD and the menus below it are plain objects.
        canvas.AddComponent<RectTransform>();
        GameObject hud = Go("PlayerCanvas", canvas);
        // The HUD is active from the start. The restart canvas and all six vehicle-control
        // canvases start hidden.
        setup.c_EscapeMenu = new EscapeMenu
        {
            PlayerCanvas = hud,
            CanvasRestart = Go("CanvasRestart", canvas, false),
            CanvasCarController = Go("CanvasCarController", canvas, false),
            CanvasHelliController = Go("CanvasHelliController", canvas, false),
            ObjectCanvasOther = Go("ObjectCanvasOther", canvas, false),
            CanvasBikeController = Go("CanvasBikeController", canvas, false),
            CanvasAirCraftController = Go("CanvasAirCraftController", canvas, false),
            CanvasShipController = Go("CanvasShipController", canvas, false)
        };
        // The aircraft control canvas shows EngineOn and hides EngineOff at the start.
        MobileAirCraftAXis planeAxis = setup.c_EscapeMenu.CanvasAirCraftController.AddComponent<MobileAirCraftAXis>();
        planeAxis.TurnOn = Go("EngineOn", planeAxis.gameObject);
        planeAxis.TuronOff = Go("EngineOff", planeAxis.gameObject, false);
        setup.c_EscapeMenu.CanvasShipController.AddComponent<ShipContollerAxis>();
        setup.HpPlayerSlider = Ui<Slider>("HpSlider", hud);
        setup.TextHpPlayer = Text("HpText", hud);
        setup.m_TouchPad = Add<TouchPad>("TouchPad", hud);
        setup.m_Joystcik = Add<Joystick>("Joystick", hud);
        // The shooter and the setup share the same main touch pad. The fire pad is separate and
        // starts disabled.
        shooter.m_MaintouchPad = setup.m_TouchPad;
        shooter.m_FireTouchPad = Add<TouchPad>("FireTouchPad", hud);
        shooter.m_FireTouchPad.enabled = false;
        pricel.Pricel = Ui<Image>("Crosshair", hud).gameObject;
        gravyGun.CanvasDelObj = Ui<Image>("DeleteFill", hud);
        // A fillAmount of 0 makes the delete indicator start empty.
        gravyGun.CanvasDelObj.fillAmount = 0;

        // The chat canvas starts hidden. The local chat lives on the HUD, so it is visible from
        // the start.
        GameObject chat = Go("ChatCanvas", canvas, false);
        GameObject chatLocal = Go("ChatLocal", hud);
        // Most panels sit under the canvas root. Those shown during play sit under the HUD.
        // KickPlayerObj is the PlayerListItem prefab.
        others.c_CanvasPlayer = new CanvasPlayer
        {
            MainCanvas = canvas,
            PalyerButtonPanels = Go("PalyerButtonPanels", hud),
            PlayerWeaponPanelsCanvas = Go("PlayerWeaponPanelsCanvas", hud),
            WeaponPanelCanvas = Go("WeaponPanelCanvas", hud, false),
            ToolsMenuCanvas = Go("ToolsMenuCanvas", canvas, false),
            OptionMenuCanvas = Go("OptionMenuCanvas", canvas, false),
            GraphicsMenuCanvas = Go("GraphicsMenuCanvas", canvas, false),
            RoomMenuCanvas = Go("RoomMenuCanvas", canvas, false),
            SaveMenuCanvas = Go("SaveMenuCanvas", canvas, false),
            DashboardColos = Add<DashboardColos>("DashboardColos", canvas),
            ChatCanvas = chat,
            ChatLocal = chatLocal,
            ChatButtonClose = new[] { Go("ChatButton", hud), Go("KickButton", hud) },
            ChatSliderVal = Ui<Slider>("ChatSlider", chat),
            SensivitySlider = Ui<Slider>("SensivitySlider", canvas),
            currentSensivity = Text("SensivityText", canvas),
            SaveNameText = Ui<InputField>("SaveName", canvas),
            TextPlayerName = name.gameObject,
            KickPlayerObj = Resources.Load<GameObject>("PlayerListItem"),
            SpawnTranformKickPlayer = Go("KickList", canvas),
            YouDontHaveCar = Go("YouDontHaveCar", hud, false),
            YouKicked = Go("YouKicked", canvas, false)
        };
        // The first screen entry is the HUD object itself.
        others.CanvasScreeen = new[] { hud, Go("Screen1", hud), Go("Screen2", hud) };
        others.CanvasImage = new[] { Ui<Image>("ButtonImage1", hud), Ui<Image>("ButtonImage2", hud) };
        others.UITextAndOthers = new[] { Go("Texts", hud), Go("RoomButton", hud) };
        others.SpawnPosition = Go("ChatLines", chat);
        others.SpawnPositionLocal = Go("ChatLinesLocal", chatLocal);
        others.m_SpawnTextMessage = Resources.Load<GameObject>("ChatLine");
        others.m_ChatInput = Ui<InputField>("ChatInput", chat);
        // This holds the same weapon-panel object as CanvasPlayer.PlayerWeaponPanelsCanvas.
        others.disableCanvasObj = new[] { others.c_CanvasPlayer.PlayerWeaponPanelsCanvas };
        others.m_Cameras = new[] { cam };
        others.FPSCoutnerText = Text("FPS", hud);
        // The sensitivity range is 0.1 to 5, the same bounds the Menu scene gives its settings
        // slider.
        others.c_CanvasPlayer.SensivitySlider.minValue = 0.1f;
        others.c_CanvasPlayer.SensivitySlider.maxValue = 5f;

        console.CanvasAdminConsole = Go("CanvasAdminConsole", canvas, false);
        console.MoneyForPlayerText = Text("MoneyForPlayer", console.CanvasAdminConsole);
        console.ObjectForPlayerText = Text("ObjectForPlayer", console.CanvasAdminConsole);
        console.SpawnMoneyList = Go("MoneyList", console.CanvasAdminConsole);
        console.SpawnObjectList = Go("ObjectList", console.CanvasAdminConsole);
        // Both admin-console lists use the PlayerListItem prefab that the kick list loaded.
        console.PrefabPlayerMoney = console.PrefabPlayerObject = others.c_CanvasPlayer.KickPlayerObj;

        // Nine weapons, in the shop's order first: their index is the skin slot.
        setup.AllWeapons = Go("AllWeapons", root);
        var weapons = new List<WeaponFunction>();
        // Each weapon is an inactive child of AllWeapons. Its icon goes under the weapon panel
        // canvas. Its three skin objects show Skin1 and hide the other two.
        void Weapon(string weaponName, WeaponFunction.WeaponState state, int animation, float damage, float distance, int magazine, int reserve)
        {
            WeaponFunction w = Add<WeaponFunction>(weaponName, setup.AllWeapons, false);
            w.WeaponStatus = state;
            w.NumberAnimation = animation;
            w.Damage = damage;
            w.Distance = distance;
            w.MagazineBullets = magazine;
            w.MaxBullets = reserve;
            w.WeaponImageUi = Ui<Image>(weaponName + "Image", others.c_CanvasPlayer.PlayerWeaponPanelsCanvas);
            w.Skins = new[] { Go("Skin1", w.gameObject), Go("Skin2", w.gameObject, false), Go("Skin3", w.gameObject, false) };
            weapons.Add(w);
        }
        // The arguments are, in order: animation number, damage, distance, magazine and reserve.
        // The call order sets each index in weapons.
        Weapon("P250", WeaponFunction.WeaponState.Pistol, 1, 25, 100, 12, 48);
        Weapon("AK-47", WeaponFunction.WeaponState.Automate, 2, 30, 150, 30, 90);
        Weapon("M4", WeaponFunction.WeaponState.Automate, 2, 28, 150, 30, 90);
        Weapon("SniperRifle", WeaponFunction.WeaponState.Sniper, 3, 120, 300, 5, 20);
        Weapon("UMP45", WeaponFunction.WeaponState.Automate, 2, 22, 100, 25, 75);
        Weapon("Shotgun", WeaponFunction.WeaponState.Automate, 4, 15, 40, 8, 32);
        Weapon("Katana", WeaponFunction.WeaponState.Melle, 5, 60, 3, 0, 0);
        Weapon("GravyGun", WeaponFunction.WeaponState.unarmed, 0, 0, 0, 0, 0);
        Weapon("Bazooka", WeaponFunction.WeaponState.Bazooka, 6, 0, 0, 1, 5);
        // Index 8 is the ninth call, the Bazooka, so it alone gets the Rocket prefab.
        weapons[8].RocketPrefab = Resources.Load<GameObject>("Rocket");
        // The array keeps the call order, so setup indexes line up with the calls above.
        setup.WeaponsFunctions = weapons.ToArray();
        // Index 7 is the GravyGun, so the player starts holding it.
        setup.m_CurrentWeapon = 7;
        FillAll();
        return root;
    }
}
