// The scenes of the game, built in code as the Unity editor would have saved them: each builder
// creates the scene's objects, adds the project's components and sets the fields the scene sets.
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using PlayFab;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The scene builders, the prefab registration and the server data for the lobby are all set up in
/// Register. Each builder makes its scene's objects, wires their fields, and ends with FillAll for
/// the references it left empty.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Every name here maps to the same Map builder. Only "dm_Battlepost" changes what Map builds.
    /// </summary>
    public static readonly string[] Maps =
    {
        "f_desert", "f_underground", "f_port", "f_Airport", "f_SnowMap", "f_RacerMap", "f_SandGround", "f_Ruin", "f_Mars",
        "f_SandTrain", "f_BigCity", "f_SnowMountains", "f_SpaceStation", "f_Samurai", "f_Island", "f_Egypt", "b_OrangeMap", "dm_Battlepost"
    };

    /// <summary>Registers every scene (LoadingScene first, Menu second, as in the build settings) and prefab.</summary>
    public static void Register()
    {
        Engine.Scenes["LoadingScene"] = LoadingScene;
        Engine.Scenes["Menu"] = Menu;
        Engine.Scenes["Lobby"] = Lobby;
        // Each of the eighteen map names is registered to the one Map method.
        foreach (string map in Maps) Engine.Scenes[map] = Map;
        // Registering the prefabs here makes Resources.Load and Place able to find them once the
        // scenes build.
        Prefabs.Register();
        // The starting balances are 50000 in "SC" and 100 in "CR".
        PlayFabServer.InitialBalances["SC"] = 50000;
        PlayFabServer.InitialBalances["CR"] = 100;
        // The coupon code WELCOME is registered with the item Car2.
        PlayFabServer.RegisterCoupon("WELCOME", "Car2");
        // The "StarterPack" container is registered with 5000 "SC" and the item Bike1.
        PlayFabServer.RegisterContainer("StarterPack", new Dictionary<string, int> { { "SC", 5000 } }, "Bike1");
        // The arguments are, in order: mode, map, password, time of day, player limit and current
        // players. For example, "Friends" is mode 4 on map 1 with password "1234", time 4, a limit
        // of 6 and 1 player. An empty string means no password.
        ServerRoom("Sandbox", 1, 3, "", 2, 10, 3);
        ServerRoom("Friends", 4, 1, "1234", 4, 6, 1);
        ServerRoom("Parkour", 2, 1, "", 1, 2, 2);
    }

    /// <summary>A room held by other players on the stand-in server, as the lobby lists it.</summary>
    static void ServerRoom(string name, int mode, int map, string password, int time, int maxPlayers, int players)
    {
        // The cast to byte keeps only the low eight bits in C#'s default unchecked context, so a
        // limit above 255 would wrap.
        var options = new RoomOptions { maxPlayers = (byte)maxPlayers, customRoomProperties = new ExitGames.Client.Photon.Hashtable() };
        // The mode is stored under "C1" and the map under "C0".
        options.customRoomProperties.Add("C1", mode);
        options.customRoomProperties.Add("C0", map);
        options.customRoomProperties.Add("Password", password);
        options.customRoomProperties.Add("TimeDay", time);
        // "CurrentProps" starts at 0. It is left out of the lobby keys below, so it is not among
        // the properties the lobby is given.
        options.customRoomProperties.Add("CurrentProps", 0);
        options.customRoomPropertiesForLobby = new[] { "C1", "C0", "Password", "TimeDay" };
        // The room is added with the given number of players already in it.
        PhotonNetwork.AddServerRoom(name, options, players);
    }

    public static void LoadingScene()
    {
        // The loading scene holds only the Loading behaviour.
        Add<Loading>("Loading");
        FillAll();
    }

    static Camera MainCamera()
    {
        // The camera carries the "MainCamera" tag, which Menu and Lobby both give theirs.
        Camera cam = Add<Camera>("Main Camera");
        cam.gameObject.tag = "MainCamera";
        return cam;
    }

    static ShopParamItems Item(string name, GameObject parent, ShopParamItems.CatalogVersion catalog, ShopParamItems.VirtualCurrency currency,
        int price, bool inCase = false, ShopParamItems.QualityWeapon quality = ShopParamItems.QualityWeapon.common, bool active = false)
    {
        // Items start inactive unless active is passed. Every item gets a CarShop named after
        // itself and a blank sprite of the same name, even when it is not a car.
        ShopParamItems item = Add<ShopParamItems>(name, parent, active);
        item.catalogVersion = catalog;
        item.virtualCurrency = currency;
        item.Price = price;
        item.inCase = inCase;
        item.qualityWeapon = quality;
        item.CarShop = new CarShop { NameCar = name };
        item.WeaponSprite = Art<Sprite>(name);
        return item;
    }

    static ShopParamItems Weapon(string name, GameObject parent, bool active, params ShopParamItems[] skins)
    {
        // A weapon entry is free, priced in "SC" and in the Weapons catalog. Its price and
        // currency live on its skins.
        ShopParamItems weapon = Item(name, parent, ShopParamItems.CatalogVersion.Weapons, ShopParamItems.VirtualCurrency.SC, 0, active: active);
        // Passing false to SetParent keeps each skin's local values, so the skins move under the
        // weapon unchanged. Their order becomes the order of WeaponSkins.
        foreach (ShopParamItems skin in skins) skin.transform.SetParent(weapon.transform, false);
        weapon.WeaponSkins = System.Array.ConvertAll(skins, s => new WeaponShopSkin { Weaponskin = s });
        return weapon;
    }

    /// <summary>
    /// A skin starts with no parent and inactive. Weapon then moves it under its weapon.
    /// </summary>
    static ShopParamItems Skin(string name, ShopParamItems.VirtualCurrency currency, int price, ShopParamItems.QualityWeapon quality, bool inCase = false) =>
        Item(name, null, ShopParamItems.CatalogVersion.Weapons, currency, price, inCase, quality);

    public static void Menu()
    {
        const ShopParamItems.VirtualCurrency SC = ShopParamItems.VirtualCurrency.SC, CR = ShopParamItems.VirtualCurrency.CR;
        MainCamera();
        // The same save component is handed to PhotonMultiplayer below.
        SavesAllFunctions saves = Add<SavesAllFunctions>("SavesAllFunctions");
        GameObject canvas = Go("Canvas");
        canvas.AddComponent<RectTransform>();

        LocalManager local = Add<LocalManager>("LocalManager");
        local.LanguageSprite = new[] { Art<Sprite>("FlagRu"), Art<Sprite>("FlagEn") };
        // The language path is the resources folder with a trailing slash. Menu, Lobby and Map all
        // set it the same way.
        local.path = Engine.ResourcesFolder + "/";
        // Six menu labels are registered for translation.
        local.translate_text = new[]
        {
            Text("PlayText", canvas), Text("ShopText", canvas), Text("SettingsText", canvas), Text("ExitText", canvas),
            Text("CasesText", canvas), Text("LobbyText", canvas)
        };

        Setting setting = Add<Setting>("Setting", canvas);
        setting.FlagsObjects = new[] { Ui<Image>("Flag", canvas), Ui<Image>("FlagSettings", canvas) };
        setting.AudioSlider = Ui<Slider>("AudioSlider", canvas);
        // The audio slider's maximum is 100.
        setting.AudioSlider.maxValue = 100;
        setting.SensivitySlider = Ui<Slider>("SensivitySlider", canvas);
        setting.SensivitySlider.minValue = 0.1f;
        setting.SensivitySlider.maxValue = 5f;
        // The two inactive tabs get this mid-grey colour. The Sound tab is the current option.
        setting.StandartColor = new Color(0.5f, 0.5f, 0.5f);
        setting.CurrentOptionText = Text("SoundTab", canvas, "Sound");
        Text("GraphicsTab", canvas, "Graphics").color = setting.StandartColor;
        Text("ControlTab", canvas, "Control").color = setting.StandartColor;

        PhotonMultiplayer multiplayer = Add<PhotonMultiplayer>("PhotonMultiplayer");
        multiplayer.versionPhoton = "1.0";
        multiplayer.m_SavesAllFunct = saves;
        multiplayer.TouchPad = Add<TouchPad>("TouchPad", canvas);
        multiplayer.ServerInfo = Resources.Load<GameObject>("ServerInfo");
        multiplayer.ServerList = Go("ServerList", canvas);
        multiplayer.PasswordMenu = Go("PasswordMenu", canvas, false);
        multiplayer.PlayerCountSlider = Ui<Slider>("PlayerCountSlider", canvas);
        // The player-count slider has a maximum of 10.4 and starts at 4.
        multiplayer.PlayerCountSlider.maxValue = 10.4f;
        multiplayer.PlayerCountSlider.value = 4;
        // The listener is added after the value is set, so setting the value to 4 calls nothing.
        multiplayer.PlayerCountSlider.onValueChanged.AddListener(multiplayer.ChangeMaxPlayerInRoomSlider);
        // Each dropdown is set by field name through reflection. GetField(string) finds only
        // public fields, and a name that matched none would return null, making SetValue throw.
        foreach (string d in new[] { "BunyHopDropDown", "DeathMachDropDown", "RolePlayDropDown" })
            typeof(PhotonMultiplayer).GetField(d).SetValue(multiplayer, Ui<Dropdown>(d, canvas, false));

        MainMenu menu = Add<MainMenu>("MainMenu");
        // The main menu panel and its button panel are shown from the start. The play, lobby,
        // loading, connect and region panels start hidden.
        GameObject mainMenu = Go("MainMenuPanel", canvas);
        menu.MenuPanels = new MenuPanels
        {
            MainMenu = mainMenu,
            MainButtonPanel = Go("MainButtonPanel", mainMenu),
            PlayMenuPanel = Go("PlayMenuPanel", canvas, false),
            LobbyMenu = Go("LobbyMenu", canvas, false),
            LoadingPanel = Go("LoadingPanel", canvas, false),
            ConnectPanel = Go("ConnectPanel", canvas, false),
            GooglePlayerIcon = Go("GooglePlayerIcon", canvas),
            RegionPanel = Go("RegionPanel", canvas, false),
            SimpelSandboxObj = Go("SimpelSandboxObj", canvas)
        };
        menu.SettingScript = setting;
        menu.Multiplayer = multiplayer;
        menu.FreeCar = Add<FreeCar>("FreeCar", canvas);
        menu.TimeSprites = new[] { Art<Sprite>("Morning"), Art<Sprite>("Day"), Art<Sprite>("Evening"), Art<Sprite>("Night") };
        // The time image shows the first sprite, "Morning".
        Ui<Image>("TimeDayImage", canvas).sprite = menu.TimeSprites[0];

        PlayFabShop playFabShop = Add<PlayFabShop>("PlayFabShop", canvas);
        playFabShop.m_MyCoinsSC = new[] { Text("CoinsSC", canvas), Text("CoinsSCShop", canvas) };
        playFabShop.m_MyCoinsCR = new[] { Text("CoinsCR", canvas), Text("CoinsCRShop", canvas) };
        playFabShop.PurchaseItemLoading = Go("PurchaseItemLoading", canvas, false);
        PlayFabManager playFabManager = Add<PlayFabManager>("PlayFabManager");
        // The PlayFab manager and the Shops below share one PlayFabShop.
        playFabManager.s_PlayerFabShop = playFabShop;
        Add<PlayFabSingleTon>("PlayFabSingleTon");

        Shops shops = Add<Shops>("Shops", canvas);
        menu.m_Shops = shops;
        shops.m_PlayFabShop = playFabShop;
        // There are five weapon colours.
        shops.weaponColors = new[] { Color.white, new Color(0.3f, 0.5f, 1f), new Color(0.6f, 0.2f, 0.9f), Color.yellow, Color.red };
        shops.SCVirtualValute = Art<Sprite>("SC");
        shops.CRVirtualValute = Art<Sprite>("CR");
        shops.YouHaveCar = Go("YouHaveCar", canvas, false);
        shops.YouDontHaveThisPlayer = Go("YouDontHaveThisPlayer", canvas, false);
        GameObject models = Go("ShopModels");
        // In these calls a bare sixth argument is inCase, not active. So Car3 is a free case item,
        // and only Car1 is shown.
        shops.CarItems = new[] { Item("Car1", models, ShopParamItems.CatalogVersion.Car, SC, 20000, active: true), Item("Car2", models, ShopParamItems.CatalogVersion.Car, CR, 50), Item("Car3", models, ShopParamItems.CatalogVersion.Car, SC, 0, true) };
        shops.MotoItems = new[] { Item("Bike1", models, ShopParamItems.CatalogVersion.Bikes, SC, 8000, active: true), Item("Bike2", models, ShopParamItems.CatalogVersion.Bikes, SC, 0, true) };
        shops.HelicopterItems = new[] { Item("Helicopter1", models, ShopParamItems.CatalogVersion.Helicopters, SC, 30000, active: true), Item("Helicopter2", models, ShopParamItems.CatalogVersion.Helicopters, CR, 80) };
        // Player43 is marked as an admin skin and is listed last among the player items.
        ShopParamItems admin = Item("Player43", models, ShopParamItems.CatalogVersion.Players, SC, 0);
        admin.adminSkin = true;
        shops.PlayerItems = new[] { Item("Player1", models, ShopParamItems.CatalogVersion.Players, SC, 0, active: true), Item("Player2", models, ShopParamItems.CatalogVersion.Players, SC, 10000), Item("Player3", models, ShopParamItems.CatalogVersion.Players, SC, 0, true), admin };
        // Only the P250 entry starts active. The AK-47 has three skins; every other weapon has
        // two.
        shops.WeaponItems = new[]
        {
            Weapon("P250", models, true, Skin("P250_Skin1", SC, 0, ShopParamItems.QualityWeapon.common), Skin("P250_Skin2", SC, 5000, ShopParamItems.QualityWeapon.rare)),
            Weapon("AK-47", models, false, Skin("AK-47_Skin1", SC, 0, ShopParamItems.QualityWeapon.common), Skin("AK-47_Skin2", CR, 20, ShopParamItems.QualityWeapon.mystical), Skin("AK-47_Skin3", SC, 0, ShopParamItems.QualityWeapon.Legendary, true)),
            Weapon("M4", models, false, Skin("M4_Skin1", SC, 0, ShopParamItems.QualityWeapon.common), Skin("M4_Skin2", SC, 12000, ShopParamItems.QualityWeapon.rare)),
            Weapon("SniperRifle", models, false, Skin("SniperRifle_Skin1", SC, 0, ShopParamItems.QualityWeapon.common), Skin("SniperRifle_Skin2", CR, 40, ShopParamItems.QualityWeapon.Immortal)),
            Weapon("UMP45", models, false, Skin("UMP45_Skin1", SC, 0, ShopParamItems.QualityWeapon.common), Skin("UMP45_Skin2", SC, 7000, ShopParamItems.QualityWeapon.rare))
        };
        // Index 3 is SniperRifle and its skin 1 is SniperRifle_Skin2, so only that skin is flagged
        // byCrazyWar.
        shops.WeaponItems[3].WeaponSkins[1].Weaponskin.byCrazyWar = true;

        // The roulette: cells lined up along the strip, the marker's ray going up from the case script.
        CaseScript cases = Add<CaseScript>("Cases", canvas);
        cases.transform.position = new Vector3(0, -200, 0);
        // The case script's scroll speed is -2500.
        cases.scrollSpeed = -2500;
        cases.gameObject.AddComponent<AudioSource>();
        CaseOpen caseOpen = cases.gameObject.AddComponent<CaseOpen>();
        caseOpen.CaseScript = cases;
        caseOpen.PurshcaeObj = Go("PurshcaeObj", canvas, false);
        caseOpen.CENTRBOX = Go("CENTRBOX", canvas);
        caseOpen.Boxes = new GameObject[6];
        // Each of Box0 through Box5 is an asset given an Animator.
        for (int i = 0; i < 6; i++) caseOpen.Boxes[i] = Engine.Asset("Box" + i, b => b.AddComponent<Animator>());
        cases.MenuCase = Go("MenuCase", canvas, false);
        cases.dropPan = Go("DropPan", canvas, false);
        // The strip is a ScrollScript child of the hidden case menu, pointing back at the case
        // script. A horizontal layout lines its cells up. It sits at (-250, -90) and starts
        // inactive.
        cases.sp = Ui<ScrollScript>("Roulette", cases.MenuCase).gameObject;
        cases.sp.AddComponent<HorizontalLayoutGroup>();
        cases.sp.GetComponent<RectTransform>().anchoredPosition = new Vector2(-250, -90);
        cases.sp.GetComponent<ScrollScript>().cs = cases;
        cases.sp.SetActive(false);
        cases.prefabs = new WeaponCaseItem[6];
        cases.prefabsImages = new Image[6];
        for (int i = 0; i < 6; i++)
        {
            // Index i loads CaseItem i, so prefabs and prefabsImages line up with the six cells
            // registered in Prefabs.
            cases.prefabs[i] = Resources.Load<GameObject>("CaseItem" + i).GetComponent<WeaponCaseItem>();
            cases.prefabsImages[i] = cases.prefabs[i].GetComponent<Image>();
        }
        // A prize records its name, its catalog and a blank sprite of the same name.
        WSItem Won(string name, WSItem.CatalogVersion catalog) => new WSItem { NameItem = name, catalogVersion = catalog, WeaponSprite = Art<Sprite>(name) };
        // The prize names match the shop items built above, for example AK-47_Skin3, the Legendary
        // case skin, and Car3.
        cases.Items = new WSprites
        {
            CommonItem = new[] { Won("P250_Skin2", WSItem.CatalogVersion.Weapons) },
            RareItem = new[] { Won("M4_Skin2", WSItem.CatalogVersion.Weapons), Won("Bike2", WSItem.CatalogVersion.Bikes) },
            MythicalItem = new[] { Won("AK-47_Skin2", WSItem.CatalogVersion.Weapons) },
            LegendaryItem = new[] { Won("AK-47_Skin3", WSItem.CatalogVersion.Weapons), Won("Car3", WSItem.CatalogVersion.Car) },
            ImmortalItem = new[] { Won("SniperRifle_Skin2", WSItem.CatalogVersion.Weapons) },
            Money = new[] { new Money { virtualCurrency = Money.VirtualCurrency.SC, MoneySprite = Art<Sprite>("MoneySC") }, new Money { virtualCurrency = Money.VirtualCurrency.CR, MoneySprite = Art<Sprite>("MoneyCR") } }
        };
        // These are the same seven prize names, listed in the order of the tiers above. Each
        // asset's catalog comes from its prefix: "Car3" gives Car, "Bike2" gives Bikes, and the
        // rest give Weapons.
        cases.CaseFirstObject1 = new[] { "P250_Skin2", "M4_Skin2", "Bike2", "AK-47_Skin2", "AK-47_Skin3", "Car3", "SniperRifle_Skin2" }
            .Select(n => (GameObject)Engine.Asset(n, g => g.AddComponent<ShopParamItems>().catalogVersion = n.StartsWith("Car") ? ShopParamItems.CatalogVersion.Car : n.StartsWith("Bike") ? ShopParamItems.CatalogVersion.Bikes : ShopParamItems.CatalogVersion.Weapons)).ToArray();
        cases.CaseFirstMoney1 = new[] { Engine.Asset("SC"), Engine.Asset("CR") };
        cases.ac = new[] { Art<AudioClip>("Tick"), Art<AudioClip>("Drop"), Art<AudioClip>("DropRare") };
        CaseEvent caseEvent = Add<CaseEvent>("CaseEvent", canvas);
        caseEvent.Tops = new[] { Go("Top1", canvas), Go("Top2", canvas) };

        Add<ItemsPurshase>("ItemsPurshase", canvas);
        Add<VK>("VK", canvas);
        Add<CheaterDetect>("CheaterDetect");
        CheckForHave have = Add<CheckForHave>("CheckForHave", canvas);
        // Each ownership check gets one button per vehicle: three cars, two bikes, two helicopters
        // and one aircraft.
        have.Cars = new[] { Go("Car1Button", canvas), Go("Car2Button", canvas), Go("Car3Button", canvas) };
        have.Bikes = new[] { Go("Bike1Button", canvas), Go("Bike2Button", canvas) };
        have.Helis = new[] { Go("Helicopter1Button", canvas), Go("Helicopter2Button", canvas) };
        have.AirCraft = new[] { Go("AirCraft1Button", canvas) };
        CheckWeapon checkWeapon = Add<CheckWeapon>("AK-47Button", canvas);
        // The AK-47 check looks for "AK-47_Skin" with a count of 3, matching the three AK-47 skins
        // in the shop.
        checkWeapon.m_NameWeapon = "AK-47_Skin";
        checkWeapon.count = 3;
        CheckWeapon notOwned = Add<CheckWeapon>("P90Button", canvas);
        // No P90 item exists in this scene's shop.
        notOwned.m_NameWeapon = "P90_Skin";
        notOwned.count = 2;
        FillAll();
    }

    public static void Lobby()
    {
        MainCamera();
        GameObject canvas = Go("Canvas");
        canvas.AddComponent<RectTransform>();
        Lobby lobby = Add<Lobby>("Lobby");
        // The LocalManager sits on the Lobby's own object, and lobby.flags shares its sprite
        // array.
        LocalManager local = lobby.gameObject.AddComponent<LocalManager>();
        local.LanguageSprite = new[] { Art<Sprite>("FlagRu"), Art<Sprite>("FlagEn") };
        local.path = Engine.ResourcesFolder + "/";
        local.translate_text = new[] { Text("PlayText", canvas), Text("LobbyText", canvas) };
        lobby.versionPhoton = "1.0";
        lobby.flags = local.LanguageSprite;
        lobby.flag = new[] { Ui<Image>("Flag", canvas), Ui<Image>("FlagSettings", canvas) };
        lobby.m_SavesAllFunct = Add<SavesAllFunctions>("SavesAllFunctions");
        // The lobby's main menu and server list are visible from the start. The other panels start
        // hidden, and ServerInfo is the prefab each listed room is built from.
        lobby._menupanel = new AllPanell
        {
            MainMenu = Go("MainMenu", canvas),
            PlayMainMenu = Go("PlayMainMenu", canvas, false),
            LobbyPannel = Go("LobbyPannel", canvas, false),
            ConnectingPanel = Go("ConnectingPanel", canvas, false),
            RegionMenu = Go("RegionMenu", canvas, false),
            PasswordMenu = Go("PasswordMenu", canvas, false),
            ServerInfo = Resources.Load<GameObject>("ServerInfo"),
            ServerList = Go("ServerList", canvas),
            TouchPad = Add<TouchPad>("TouchPad", canvas),
            MaxPlayersButton = new[] { Ui<Image>("Max4", canvas), Ui<Image>("Max8", canvas) },
            PlayerCountSlider = Ui<Slider>("PlayerCountSlider", canvas),
            BunyHopDropDown = Ui<Dropdown>("BunyHopDropDown", canvas, false),
            DeathMachDropDown = Ui<Dropdown>("DeathMachDropDown", canvas, false),
            PasswrodFieldJoin = Ui<InputField>("PasswordJoin", canvas)
        };
        // This slider has the same 10.4 maximum as the Menu one. Its listener goes to the Lobby's
        // own handler.
        lobby._menupanel.PlayerCountSlider.maxValue = 10.4f;
        lobby._menupanel.PlayerCountSlider.onValueChanged.AddListener(lobby.ChangeMaxPlayerInRoomSlider);
        FillAll();
    }

    /// <summary>The map's moving world: the role-play bus on its route, a train, a shield field, turning and scrolling things.</summary>
    static void World()
    {
        // The route is three trigger blocks, 2 by 2 by 2, at (60, 20), (80, 20) and (80, 0) on x
        // and z. Only the middle one is a bus stop.
        Transform[] route = new Transform[3];
        Vector3[] points = { new Vector3(60, 0.75f, 20), new Vector3(80, 0.75f, 20), new Vector3(80, 0.75f, 0) };
        for (int i = 0; i < 3; i++)
        {
            GameObject point = Block("Waypoint" + i, "Untagged", points[i], new Vector3(2, 2, 2), true);
            point.AddComponent<Waypoints>().BusStop = i == 1;
            route[i] = point.transform;
        }
        // The bus is a placed Car1, renamed and given BusRP with the route.
        GameObject bus = Place("Car1", new Vector3(60, 0.75f, 0));
        bus.name = "Bus";
        BusRP busRP = bus.AddComponent<BusRP>();
        busRP.CheckPoints = route;

        TrainSimulator train = Add<TrainSimulator>("Train");
        train.waypoinContainer = Go("TrainWaypoints");
        // The four rail points lie at x 0, 20, 40 and 60 along z = -40. The locomotive starts at x
        // 0 with the wagon 6 behind it.
        for (int i = 0; i < 4; i++) Go("Rail" + i, train.waypoinContainer).transform.position = new Vector3(i * 20, 0.5f, -40);
        train.trainparts = new[] { Go("Locomotive"), Go("Wagon") };
        train.trainparts[0].transform.position = new Vector3(0, 0.5f, -40);
        train.trainparts[1].transform.position = new Vector3(-6, 0.5f, -40);
        // The start curve rises linearly from 0 to 1.
        train.startCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        train.speed = 10;

        SheldField shield = Add<SheldField>("ShieldField");
        shield.gameObject.AddComponent<PhotonView>();
        shield.MeshGameObject = Go("ShieldMesh", shield.gameObject);
        // The shield field has a PhotonView, a mesh child and a one-element audio array.
        shield.audioSource = new[] { shield.gameObject.AddComponent<AudioSource>() };
        Add<RotateObjectXYZ>("Windmill").axis = RotateObjectXYZ.Axis.y;
        Add<RotateObject>("Fan");
        Add<TilesUpdate>("Water").gameObject.AddComponent<MeshRenderer>();
        Add<SkyboxCamera>("SkyboxCamera").gameObject.AddComponent<Camera>();
    }

    /// <summary>Places a prefab in the scene under its own name, as a scene's prefab instance.</summary>
    public static GameObject Place(string prefab, Vector3 position)
    {
        // The prefab is fetched by name and copied at the position. Its name is then reset,
        // because Unity's Instantiate adds a "(Clone)" suffix to the copy's name.
        var go = (GameObject)Object.Instantiate(Resources.Load<GameObject>(prefab), position, Quaternion.identity);
        go.name = prefab;
        return go;
    }

    static GameObject Block(string name, string tag, Vector3 position, Vector3 size, bool trigger = false)
    {
        // The box collider is solid unless trigger is passed.
        GameObject go = Go(name);
        go.tag = tag;
        go.transform.position = position;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return go;
    }

    /// <summary>Every map: the manager with its spawn points, a ground to stand and aim on, props and vehicles.</summary>
    public static void Map()
    {
        // The ground is 400 by 1 by 400, centred at y -0.5, so its top lies at y 0.
        Block("Ground", "Untagged", new Vector3(0, -0.5f, 0), new Vector3(400, 1, 400));
        Manager manager = Add<Manager>("Manager");
        // SaveAndLoad sits on the manager's own object.
        manager.s_SaveAndLoad = manager.gameObject.AddComponent<SaveAndLoad>();
        manager.SpawnPoints = new[] { Go("Spawn1").transform, Go("Spawn2").transform };
        // There are two spawn points, 20 apart along x, both 1 above the ground.
        manager.SpawnPoints[0].position = new Vector3(0, 1, 0);
        manager.SpawnPoints[1].position = new Vector3(-20, 1, 0);
        // Props are placed at y 0.5 and vehicles at y 0.75.
        Place("Props1", new Vector3(4, 0.5f, 6));
        Place("Car1", new Vector3(0, 0.75f, 12));
        Place("Helicopter1", new Vector3(-12, 0.75f, 12));
        Place("Bike1", new Vector3(12, 0.75f, 12));
        Place("AirCraft1", new Vector3(24, 0.75f, 12));
        Place("Ship1", new Vector3(-24, 0.75f, 12));
        Place("PropsChair", new Vector3(40, 0.5f, 6));
        Place("PropsDoor", new Vector3(46, 0.5f, 6));
        World();
        // The JumpBlock is a solid block whose top is at 0.5. The UnJumpBlock is a trigger, 3 up.
        Block("JumpBlock", "JumpBlock", new Vector3(30, 0.25f, 0), new Vector3(2, 0.5f, 2));
        Block("UnJumpBlock", "UnJumpBlock", new Vector3(30, 3, 10), new Vector3(2, 2, 2), true);
        LocalManager local = Add<LocalManager>("LocalManager");
        local.LanguageSprite = new[] { Art<Sprite>("FlagRu"), Art<Sprite>("FlagEn") };
        local.path = Engine.ResourcesFolder + "/";
        GameObject packs = Go("Packs");
        // The two packs share scroll objects. CarsPack opens CarsScroll and closes PropsScroll and
        // WeaponsScroll. FreePack opens PropsScroll and closes CarsScroll and WeaponsScroll.
        OpenPackItems pack = Add<OpenPackItems>("CarsPack", packs);
        pack.namePack = "PackCars";
        pack.OpenSrocl = Go("CarsScroll", packs, false);
        pack.CloseScrols = new[] { Go("PropsScroll", packs), Go("WeaponsScroll", packs) };
        OpenPackItems free = Add<OpenPackItems>("FreePack", packs);
        free.namePack = "PackProps";
        free.free = true;
        free.OpenSrocl = pack.CloseScrols[0];
        free.CloseScrols = new[] { pack.OpenSrocl, pack.CloseScrols[1] };
        // The check reads Application.loadedLevelName while Map runs, so the extra block appears
        // only when that name is "dm_Battlepost".
        if (Application.loadedLevelName == "dm_Battlepost") Block("ShieldFieldDM", "Untagged", new Vector3(-30, 0.25f, 0), new Vector3(4, 0.5f, 4));
        // This FillAll covers the World objects and the placed prefabs' new objects as well.
        FillAll();
    }
}
