/*
 * Checks the menu scene and a few map pieces through their public members, then reads back UI
 * state, saved preferences and engine records. Each test begins from a reset through StartShop,
 * Play.Start or Play.Reset, because engine state, preferences and the network server are shared
 * statics and tests run one at a time. Several tests change a setting and then call Engine.Load
 * without a reset, so the next assertions read values the new scene instances load from storage
 * rather than from the old objects.
 */
using System.IO;
using CodeStage.AntiCheat.Detectors;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Resets everything through Play.Start, loads Menu and steps one frame before returning the
    /// scene's Shops, so callers see the state after the first update.
    /// </summary>
    static Shops StartShop()
    {
        Play.Start("Menu");
        Play.Frames();
        return Play.Find<Shops>();
    }

    /// <summary>
    /// Finds a direct child of the object named Canvas; a missing Canvas or child ends in a
    /// NullReferenceException rather than a null result.
    /// </summary>
    static GameObject Child(string name) => GameObject.Find("Canvas").transform.Find(name).gameObject;

    [Fact]
    public void MenuStartGrantsDefaultsAndFillsTheShop()
    {
        Shops shops = StartShop();
        MainMenu menu = Play.Find<MainMenu>();

        // After a reset the first menu start writes default ownership: the key Player1 and the
        // first AK-47 skin are stored as 1.
        Assert.Equal(1, ObscuredPrefs.GetInt("Player1"));
        Assert.Equal(1, ObscuredPrefs.GetInt("AK-47_Skin1"));
        Assert.Equal("20000", shops.m_priceCar.text);
        Assert.Equal("Car1", shops.m_NameCar.text);
        Assert.Equal(1, SavesAllFunctions.TimeDay);
        Assert.Equal(1f, AudioListener.volume);
        // The first settings flag must be the sprite LocalManager reports for the current
        // language.
        Assert.Equal(LocalManager.Instance.GetFlag(), menu.SettingScript.FlagsObjects[0].sprite);
        // With no region saved after the reset, the region panel is open and the main buttons are
        // hidden; the next test covers a saved region.
        Assert.True(menu.MenuPanels.RegionPanel.activeSelf);
        Assert.False(menu.MenuPanels.MainButtonPanel.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ChosenRegionKeepsTheRegionPanelClosed()
    {
        Play.Start("Menu");
        // The region choice is made in the running scene and Menu is then reloaded without a
        // reset, so the panels show whether the choice was kept.
        Play.Find<PhotonMultiplayer>().ChangeRegion(2);
        Engine.Load("Menu");
        Play.Frames();

        Assert.False(Play.Find<MainMenu>().MenuPanels.RegionPanel.activeSelf);
        Assert.True(Play.Find<MainMenu>().MenuPanels.MainButtonPanel.activeSelf);
    }

    [Fact]
    public void MenuNavigationHidesAndRestoresThePanel()
    {
        StartShop();
        MainMenu menu = Play.Find<MainMenu>();
        GameObject panel = menu.MenuPanels.PlayMenuPanel;
        // The panel is forced active first so that hiding it can be observed.
        panel.SetActive(true);

        // OpenSettingMenu hides the given panel and the Google player icon, and ReturnToOldMenu
        // shows both again, so the menu keeps the panel it came from.
        menu.OpenSettingMenu(panel);
        Assert.False(panel.activeSelf);
        Assert.False(menu.MenuPanels.GooglePlayerIcon.activeSelf);
        menu.ReturnToOldMenu();
        Assert.True(panel.activeSelf);
        Assert.True(menu.MenuPanels.GooglePlayerIcon.activeSelf);

        // ExitSettingMenu also restores the remembered panel.
        menu.OpenSettingMenu(panel);
        menu.ExitSettingMenu();
        Assert.True(panel.activeSelf);

        // ExitGame only requests quitting, and Engine.QuitRequested records that request.
        menu.ExitGame();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void SettingsAreKeptAndRestored()
    {
        StartShop();
        Setting setting = Play.Find<Setting>();

        // The value 55.4 ends up as volume 0.55 to three decimals and label 55, so the fraction is
        // dropped before dividing by 100.
        setting.ChangeSound(55.4f);
        Assert.Equal(0.55f, AudioListener.volume, 3);
        Assert.Equal("55", setting.AudioVolumeText.text);
        // The value 1.27 is shown as 1.2 and reloads as 1.2, so sensitivity is cut to one decimal,
        // not rounded to 1.3.
        setting.SensivitySlider.value = 1.27f;
        setting.ChangeSensivity();
        Assert.Equal("1.2", setting.currentSensivity.text);
        setting.SetDepth(true);
        setting.SetSSAO(false);
        setting.SetBloom(true);
        setting.setQuality(2);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        // The tab that was current before the switch is kept: after ChangeOptionsMenu it goes back
        // to StandartColor and the chosen tab turns white.
        Text tab = setting.CurrentOptionText;
        Text graphics = GameObject.Find("GraphicsTab").GetComponent<Text>();
        setting.ChangeOptionsMenu(graphics);
        Assert.Equal(setting.StandartColor, tab.color);
        Assert.Equal(Color.white, graphics.color);

        // A reload without a reset must bring back the toggles, the sensitivity, the volume label
        // and the slider at 55 from saved values.
        Engine.Load("Menu");
        Play.Frames();
        setting = Play.Find<Setting>();
        Assert.True(setting.ToggleDepth.isOn);
        Assert.False(setting.ToggleSSAO.isOn);
        Assert.True(setting.ToggleBloom.isOn);
        Assert.Equal(1.2f, setting.SensivitySlider.value, 3);
        Assert.Equal("55", setting.AudioVolumeText.text);
        Assert.Equal(55f, setting.AudioSlider.value);
    }

    [Fact]
    public void LanguageTranslatesCyclesAndIsKept()
    {
        Play.Start("Menu");
        // The language is written after the first load, and Menu is then reloaded so LocalManager
        // reads it when it starts.
        PlayerPrefs.SetInt("lang", (int)LocalManager.LangType.ru);
        Engine.Load("Menu");
        Play.Frames();
        LocalManager local = LocalManager.Instance;
        Text play = local.translate_text[0];
        Assert.Equal("Играть", play.text);

        // ChangeLanguage moves from Russian to English, rewrites texts already on screen, saves
        // the new value under lang and swaps the settings flag to LanguageSprite[1].
        Play.Find<Setting>().ChangeLanguage();
        Assert.Equal("Play", play.text);
        Assert.Equal((int)LocalManager.LangType.en, PlayerPrefs.GetInt("lang"));
        Assert.Equal(local.LanguageSprite[1], Play.Find<Setting>().FlagsObjects[0].sprite);

        // The T key advances the language once more, which here lands back on Russian.
        Engine.Press(KeyCode.T);
        Play.Frames();
        Assert.Equal("Играть", play.text);
        // An unknown key gives an empty string rather than throwing.
        Assert.Equal(string.Empty, local.GetWord("NoSuchText"));
    }

    [Fact]
    public void TranslationTemplateIsWrittenOnce()
    {
        StartShop();
        LocalManager local = LocalManager.Instance;
        // With Localization.xml already at local.path, CreateFileTranslation must leave the file's
        // content unchanged.
        string shipped = File.ReadAllText(local.path + "Localization.xml");
        local.CreateFileTranslation();
        Assert.Equal(shipped, File.ReadAllText(local.path + "Localization.xml"));

        // A unique temporary folder ends with a slash because local.path is joined to the file
        // name by plain concatenation.
        string folder = Path.Combine(Path.GetTempPath(), "loc" + System.Guid.NewGuid().ToString("N")) + "/";
        Directory.CreateDirectory(folder);
        local.path = folder;
        local.CreateFileTranslation();
        string written = File.ReadAllText(folder + "Localization.xml");
        // In a folder without the file, a template is written with an empty attribute for each
        // language on every key, PlayText among them.
        Assert.Contains("<PlayText Ru=\"\" En=\"\" />", written);
    }

    [Fact]
    public void PlayerNameIsRandomWhenEmptyAndKept()
    {
        StartShop();
        PhotonMultiplayer multiplayer = Play.Find<PhotonMultiplayer>();
        // With no saved name after the reset, start assigns a name beginning with Player.
        Assert.StartsWith("Player", PhotonNetwork.playerName);

        // Confirming an empty field generates Player followed by digits and writes it back into
        // the field.
        multiplayer.PlayerNameInputField.text = string.Empty;
        multiplayer.EnterName();
        Assert.Matches("^Player[0-9]+$", multiplayer.PlayerNameInputField.text);

        // A typed name is stored and, after a reload without a reset, fills both the input field
        // and the network player name.
        multiplayer.PlayerNameInputField.text = "Ivan";
        multiplayer.EnterName();
        Engine.Load("Menu");
        Assert.Equal("Ivan", Play.Find<PhotonMultiplayer>().PlayerNameInputField.text);
        Assert.Equal("Ivan", PhotonNetwork.playerName);
    }

    [Fact]
    public void TimeOfDayCyclesItsSprites()
    {
        StartShop();
        MainMenu menu = Play.Find<MainMenu>();
        Image image = GameObject.Find("TimeDayImage").GetComponent<Image>();

        // Each call advances one step: TimeDay goes from 1 to 2 with TimeSprites[1], and three
        // more calls wrap back to 1 with TimeSprites[0], a cycle of four.
        menu.ChangeTimeDay(image);
        Assert.Equal(menu.TimeSprites[1], image.sprite);
        Assert.Equal(2, SavesAllFunctions.TimeDay);
        for (int i = 0; i < 3; i++) menu.ChangeTimeDay(image);
        Assert.Equal(menu.TimeSprites[0], image.sprite);
        Assert.Equal(1, SavesAllFunctions.TimeDay);
    }

    [Fact]
    public void ShopBrowsingWrapsAndShowsEachItem()
    {
        Shops shops = StartShop();

        // One step forward shows Car2 at 50 in the CR currency with a 20 by 30 icon and a buy
        // button, and hides the Car1 model.
        shops.ShopChangeCar(1);
        Assert.Equal("50", shops.m_priceCar.text);
        Assert.Equal("Car2", shops.m_NameCar.text);
        Assert.Equal(shops.CRVirtualValute, shops.valuteCar.sprite);
        Assert.Equal(new Vector2(20, 30), shops.valuteCar.rectTransform.sizeDelta);
        Assert.True(shops.ButonBuyCar.activeSelf);
        Assert.False(shops.CarItems[0].gameObject.activeSelf);

        // From Car2, two steps back wrap past the first car to CarItems[2], an item with inCaseCar
        // shown and no price, so the list holds three cars; one step forward wraps to Car1 in the
        // SC currency.
        shops.ShopChangeCar(-1);
        shops.ShopChangeCar(-1);
        Assert.True(shops.CarItems[2].gameObject.activeSelf);
        Assert.True(shops.inCaseCar.activeSelf);
        Assert.False(shops.m_priceCar.gameObject.activeSelf);
        shops.ShopChangeCar(1);
        Assert.Equal("Car1", shops.m_NameCar.text);
        Assert.Equal(shops.SCVirtualValute, shops.valuteCar.sprite);

        // The helicopter, bike and player lists follow the same pattern; one step back from the
        // first player lands on the admin skin with no price, and two further steps reach a skin
        // with a buy button.
        shops.ShopChangeHeli(1);
        Assert.Equal("80", shops.m_priceHeli.text);
        shops.ShopChangeMoto(1);
        Assert.True(shops.inCaseMoto.activeSelf);
        shops.ShopChangePlayer(-1);
        Assert.True(shops.adminSkin.activeSelf);
        Assert.False(shops.m_pricePlayer.gameObject.activeSelf);
        shops.ShopChangePlayer(-2);
        Assert.True(shops.ButonBuyPlayer.activeSelf);
        Assert.False(shops.adminSkin.activeSelf);
    }

    [Fact]
    public void WeaponShopShowsSkinsWithQualityAndOwnership()
    {
        Shops shops = StartShop();

        // One weapon forward shows AK-47_Skin1, owned by default since the first start, so the
        // accept button and image are on and buying is off.
        shops.ShopChangeWeapon(1);
        Assert.Equal("AK-47_Skin1", shops.m_nameWeapon.text);
        Assert.True(shops.ButonAcceptWeapon.activeSelf);
        Assert.False(shops.ButonBuyWeapon.activeSelf);
        Assert.True(shops.AcceptWeaponIM.enabled);

        // The next skin costs 20 in CR, its background takes weaponColors[2], and buying replaces
        // accepting.
        shops.ShopChangeWeaponSkin(1);
        Assert.Equal("20", shops.m_priceWeapon.text);
        Assert.Equal(shops.weaponColors[2], shops.weaponSkinFon.color);
        Assert.Equal(shops.CRVirtualValute, shops.valuteWeapon.sprite);
        Assert.True(shops.ButonBuyWeapon.activeSelf);
        Assert.False(shops.AcceptWeaponIM.enabled);

        // The third skin shows inCaseWeapon without a buy button, and one more step wraps to
        // Skin1, so AK-47 has three skins here.
        shops.ShopChangeWeaponSkin(1);
        Assert.True(shops.inCaseWeapon.activeSelf);
        Assert.False(shops.ButonBuyWeapon.activeSelf);
        shops.ShopChangeWeaponSkin(1);
        Assert.Equal("AK-47_Skin1", shops.m_nameWeapon.text);

        // Weapon steps wrap as well: two back from AK-47 reach UMP45, and one more weapon back,
        // its last skin is marked byCrazyWar with weaponColors[4].
        shops.ShopChangeWeapon(-2);
        Assert.Equal("UMP45_Skin1", shops.m_nameWeapon.text);
        shops.ShopChangeWeapon(-1);
        shops.ShopChangeWeaponSkin(-1);
        Assert.True(shops.byCrazyWar.activeSelf);
        Assert.Equal(shops.weaponColors[4], shops.weaponSkinFon.color);
    }

    [Fact]
    public void PlayerChoiceNeedsOwnership()
    {
        Shops shops = StartShop();

        // Accepting the next player is refused: CurrentPlayer stays 0 and the warning shows, then
        // hides again once the 2.1 seconds have run.
        shops.ShopChangePlayer(1);
        shops.AcceptPlayer();
        Assert.Equal(0, ObscuredPrefs.GetInt("CurrentPlayer"));
        Assert.True(shops.YouDontHaveThisPlayer.activeSelf);
        Engine.Run(2.1f);
        Assert.False(shops.YouDontHaveThisPlayer.activeSelf);

        // AcceptPlayerSkin stores the shown index 1; stepping back to index 0 disables the accept
        // image until AcceptPlayer stores 0 and enables it.
        shops.AcceptPlayerSkin();
        Assert.Equal(1, ObscuredPrefs.GetInt("CurrentPlayer"));
        shops.ShopChangePlayer(-1);
        Assert.False(shops.AcceptPlayerIM.enabled);
        shops.AcceptPlayer();
        Assert.Equal(0, ObscuredPrefs.GetInt("CurrentPlayer"));
        Assert.True(shops.AcceptPlayerIM.enabled);
    }

    [Fact]
    public void WeaponsAreBoughtWithLocalCoinsAndChosen()
    {
        Shops shops = StartShop();
        // With no coins after the reset, the purchase of P250_Skin2 writes nothing.
        shops.ShopChangeWeaponSkin(1);
        shops.BuyWeapons();
        Assert.False(ObscuredPrefs.HasKey("P250_Skin2"));

        // Local coins come as a gift in a room; the shop keeps them.
        Play.AdminGift("RpcGiveMoney", 6000);
        // After the gift of 6000 coins, the reloaded shop buys P250_Skin2 and leaves 1000, so it
        // costs 5000; the purchase also equips it as CurrentWeapon0 = 1.
        Engine.Load("Menu");
        Play.Frames();
        shops = Play.Find<Shops>();
        shops.ShopChangeWeaponSkin(1);
        shops.BuyWeapons();
        Assert.Equal(1, ObscuredPrefs.GetInt("P250_Skin2"));
        Assert.Equal(1000, ObscuredPrefs.GetInt("Coins"));
        Assert.Equal(1, ObscuredPrefs.GetInt("CurrentWeapon0"));
        Assert.True(shops.ButonAcceptWeapon.activeSelf);

        // Stepping back to skin 0 and accepting stores 0 both in prefs and in the shop's
        // CurrentSkins.
        shops.ShopChangeWeaponSkin(-1);
        shops.AcceptWeaponSkin();
        Assert.Equal(0, ObscuredPrefs.GetInt("CurrentWeapon0"));
        Assert.Equal(0, (int)shops.CurrentSkins[0]);
    }

    [Fact]
    public void WrongKeyCodeChangesNothing()
    {
        Shops shops = StartShop();
        // An unknown code writes no admin flag and no coins, and the typed text stays in the
        // field.
        shops.i_InputKeyCode.text = "NOT-A-KEY";
        shops.EnterKeyCode();
        Assert.False(ObscuredPrefs.HasKey("ADMIN1"));
        Assert.False(ObscuredPrefs.HasKey("Coins"));
        Assert.Equal("NOT-A-KEY", shops.i_InputKeyCode.text);
    }

    [Fact]
    public void OwnedItemFiltersHideWhatIsNotOwned()
    {
        // After the reset the gift room is joined without a second reset, so Car2 is the only
        // vehicle owned when Menu loads.
        Play.Reset();
        Play.AdminGift("RpcGiveVechile", "Car2");
        Engine.Load("Menu");
        Play.Frames();
        CheckForHave have = Play.Find<CheckForHave>();

        // CheckForHave hides every item not owned: only Car2 is shown among vehicles, and the
        // default AK-47 button is shown while P90 is hidden.
        Assert.False(have.Cars[0].activeSelf);
        Assert.True(have.Cars[1].activeSelf);
        Assert.False(have.Helis[0].activeSelf);
        Assert.False(have.Bikes[0].activeSelf);
        Assert.False(have.AirCraft[0].activeSelf);
        Assert.True(Child("AK-47Button").activeSelf);
        Assert.False(Child("P90Button").activeSelf);
    }

    [Fact]
    public void SocialButtonsOpenTheirAddresses()
    {
        StartShop();
        VK vk = Play.Find<VK>();
        // Clearing the recorded URLs first means the count covers only these four calls, of which
        // three open an address.
        Application.OpenedUrls.Clear();

        vk.Vkshare();
        vk.OpenURL();
        vk.OpenDeveloperInstagram();
        vk.OpenDeveloperAccountGames();

        Assert.Equal(3, Application.OpenedUrls.Count);
        Assert.StartsWith("http://m.vk.com/share.php?url=", Application.OpenedUrls[0]);
        Assert.Contains("&title=Sandbox Experimental", Application.OpenedUrls[0]);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CheatMarkIsSavedAndLoadedBack()
    {
        StartShop();
        CheaterDetect detect = Play.Find<CheaterDetect>();
        // The cheat detector is already running after the menu start.
        Assert.True(ObscuredCheatingDetector.IsRunning);
        string file = Path.Combine(Path.GetTempPath(), "mark" + System.Guid.NewGuid().ToString("N"));

        // Loading from a fresh path with no file behind it must not request quitting.
        detect.Load(file);
        Assert.False(Engine.QuitRequested);

        // Save stores the Cheats pref and writes the path plus .xml with Cheat="True"; loading
        // that file back requests quitting.
        detect.Save(file);
        Assert.True(ObscuredPrefs.GetBool("Cheats"));
        Assert.Contains("Cheat=\"True\"", File.ReadAllText(file + ".xml"));
        detect.Load(file);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void PacksOpenWhenOwnedOrFreeElseTheChatSaysSo()
    {
        // A map is loaded instead of the menu, with English set so the chat error can be compared
        // word for word.
        Play.Reset();
        PlayerPrefs.SetInt("lang", (int)LocalManager.LangType.en);
        Engine.Load("f_desert");
        Play.Frames();
        OpenPackItems pack = Play.Find<OpenPackItems>();
        PlayerOthers others = Manager.Instance.PlayerSetup.s_PlayerOthers;

        // An unowned pack stays closed and posts an error as the first chat line.
        pack.OpenPack();
        Assert.False(pack.OpenSrocl.activeSelf);
        Assert.Equal("ERROR : You don't have it", others.AllMessageInChat[0].GetComponent<Text>().text);

        // After NextLanguage the second error is in Russian, so messages are translated when
        // posted, not when the pack is set up.
        LocalManager.Instance.NextLanguage();
        pack.OpenPack();
        Assert.Equal("ERROR : У вас его нет", others.AllMessageInChat[1].GetComponent<Text>().text);

        // The object named FreePack opens: its scroll becomes active and the first closed scroll
        // is hidden.
        OpenPackItems free = GameObject.Find("FreePack").GetComponent<OpenPackItems>();
        free.OpenPack();
        Assert.True(free.OpenSrocl.activeSelf);
        Assert.False(free.CloseScrols[0].activeSelf);
    }
}
