/*
 * Drives the shop screen for cars, helicopters, bikes, player skins and weapon skins. Each
 * category keeps a current index into its ShopParamItems array. The ShopChange* methods step that
 * index with wraparound, let the chosen item refresh its price and name labels, and then call the
 * matching Check* method. That method shows buy or accept controls from ownership flags stored in
 * ObscuredPrefs under the item's object name. PlayFab purchases hand PlayFabShop a purch callback
 * that matches the category. OnAwake has to run before OnStart, because it allocates CurrentSkins
 * and publishes Instance.
 */
using UnityEngine;
using PlayFab;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;

public class Shops : MonoBehaviour
{
    /// <summary>
    /// Assigned at the end of OnAwake and null until then.
    /// </summary>
    public static Shops Instance { get; private set; }

    public Image weaponSkinFon;
    public Sprite SCVirtualValute;
    public Sprite CRVirtualValute;
    public PlayFabShop m_PlayFabShop;
    [Space(10)]
    public Image valuteCar;
    public Image valuteHeli;
    public Image valuteMoto;
    public Image valutePlayer;
    public Image valuteWeapon;


    [Space(10)]
    public Text m_priceCar;
    public Text m_priceHeli;
    public Text m_priceMoto;
    public Text m_pricePlayer;
    public Text m_priceWeapon;
    [Space(10)]
    public Text m_NameCar;
    public Text m_nameHeli;
    public Text m_nameMoto;
    public Text m_nameWeapon;
    [Space(10)]
    public GameObject byCrazyWar;
    [Space(10)]
    public GameObject inCaseWeapon;
    public GameObject inCaseCar;
    public GameObject inCaseHeli;
    public GameObject inCaseMoto;
    public GameObject inCasePlayer;
    [Space(10)]
    public GameObject adminSkin;
    [Space(10)]

    private int currentCar;
    private int currentHeli;
    private int currentMoto;
    private int currentPlayer;
    private int currentWeapon;

    [Space(5)]
    public Image WeaponSprite;
    [Space(5)]
    public GameObject YouHaveCar;
    public GameObject YouDontHaveThisPlayer;
    public InputField i_InputKeyCode;
    public Image AcceptPlayerIM;
    public GameObject ButonBuyPlayer;
    public GameObject ButonAcceptPlayer;
    [Space(5)]
    public GameObject ButonBuyWeapon;
    public GameObject ButonBuyCar;
    public GameObject ButonBuyHeli;
    public GameObject ButonBuyMoto;

    public GameObject ButonAcceptWeapon;
    public Image AcceptWeaponIM;


    [Space(5)]
    public GameObject AcceptHeliIM;

    public GameObject AcceptMotoIM;
    public ShopParamItems[] CarItems;
    public ShopParamItems[] HelicopterItems;
    public ShopParamItems[] MotoItems;
    public ShopParamItems[] PlayerItems;

    public ShopParamItems[] WeaponItems;
    public Color[] weaponColors = new Color[5];

    /// <summary>
    /// Holds the equipped skin index for each weapon index. It is sized in OnAwake, filled from
    /// prefs in OnStart, changed by the accept and buy methods, and handed to SavesAllFunctions in
    /// OnLoadSkin.
    /// </summary>
    public ObscuredInt[] CurrentSkins;

    /// <summary>
    /// Holds the equipped player index as saved under "CurrentPlayer". It is compared with the
    /// browsed currentPlayer to decide whether the accept tick is shown.
    /// </summary>
    private int takeCurrentPlayer;

    /// <summary>
    /// Sets the starting labels for each category at index 0, since the current* fields have not
    /// moved yet. The player category gets a price label but no name label.
    /// </summary>
    public void OnAwake()
    {
        CurrentSkins = new ObscuredInt[WeaponItems.Length];
        OnStartSetPrice(CarItems, currentCar, m_priceCar, m_NameCar);
        OnStartSetPrice(HelicopterItems, currentHeli, m_priceHeli, m_nameHeli);
        OnStartSetPrice(MotoItems, currentMoto, m_priceMoto, m_nameMoto);
        OnStartSetPrice(PlayerItems, currentPlayer, m_pricePlayer);
        OnStartSetPrice(WeaponItems, currentWeapon, m_priceWeapon, m_nameWeapon);
        Instance = this;
    }
    /// <summary>
    /// The price is written only when the array has items. The name comes from the item's
    /// CarShop.NameCar, for weapons as well.
    /// </summary>
    private void OnStartSetPrice(ShopParamItems[] items, int currentItem, Text price, Text nameText = null)
    {
        if (items.Length > 0)
        {
            price.text = items[currentItem].Price.ToString();
        }
        if (nameText != null)
        {
            nameText.text = items[currentItem].CarShop.NameCar;
        }
    }
    /// <summary>
    /// For each weapon, takes the saved "CurrentWeapon"+x value as its equipped skin, but only if
    /// that value is a valid skin index. With three skins, a saved 2 gives CurrentSkins[x] = 2,
    /// while a saved 5 leaves the default 0. It then refreshes every category's controls and
    /// creates "CurrentPlayer" = 0 when the key is missing.
    /// </summary>
    public void OnStart()
    {
        for (int x = 0; x < WeaponItems.Length; x++)
        {
            bool weaponIsBuyed = false;
            for (int s = 0; s < WeaponItems[x].WeaponSkins.Length; s++)
            {
                if (!weaponIsBuyed)
                {
                    if (ObscuredPrefs.HasKey("CurrentWeapon" + x) && ObscuredPrefs.GetInt("CurrentWeapon" + x) == s)
                    {
                        CurrentSkins[x] = s;
                        weaponIsBuyed = true;
                    }
                }
            }
        }
        CheckBuyOrAcceptWeapon();
        CheckAcceptPlayerChange();
        CheckBuyCar();
        CheckBuyHeli();
        CheckBuyMoto();
        if (ObscuredPrefs.HasKey("CurrentPlayer"))
        {
            takeCurrentPlayer = ObscuredPrefs.GetInt("CurrentPlayer");
        }
        else
        {
            ObscuredPrefs.SetInt("CurrentPlayer", 0);
            takeCurrentPlayer = 0;
        }
        if (takeCurrentPlayer == currentPlayer)
        {
            AcceptPlayerIM.enabled = true;
        }
        else
        {
            AcceptPlayerIM.enabled = false;
        }
    }

    /// <summary>
    /// Maps the currency code string to its sprite and icon size. Codes other than "SC" and "CR"
    /// leave the icon unchanged.
    /// </summary>
    private void SetVirtualCurrencyImage(Image IconValue, string virtualCurrency)
    {
        switch (virtualCurrency)
        {
            case "SC":
                IconValue.sprite = SCVirtualValute;
                IconValue.rectTransform.sizeDelta = new Vector2(40, 40);
                break;
            case "CR":
                IconValue.sprite = CRVirtualValute;
                IconValue.rectTransform.sizeDelta = new Vector2(20, 30);
                break;
        }
    }
    // --------- SHOP ------------
    public void ShopChangeCar(int LR)
    {
        Change(CarItems, ref currentCar, LR, valuteCar);
        CarItems[currentCar].ChangeItemShop(this, m_priceCar, m_NameCar);
        CheckBuyCar();
    }
    public void ShopChangeHeli(int LR)
    {
        Change(HelicopterItems, ref currentHeli, LR, valuteHeli);
        HelicopterItems[currentHeli].ChangeItemShop(this, m_priceHeli, m_nameHeli);
        CheckBuyHeli();
    }
    public void ShopChangeMoto(int LR)
    {
        Change(MotoItems, ref currentMoto, LR, valuteMoto);
        MotoItems[currentMoto].ChangeItemShop(this, m_priceMoto, null);
        CheckBuyMoto();
    }
    /// <summary>
    /// Indexes the skins of the weapon at currentWeapon. ChangeWeapon resets it to 0, because a
    /// skin index from one weapon has no meaning for another.
    /// </summary>
    private int currentWeaponSkin;
    public void ShopChangeWeapon(int LR)
    {
        ChangeWeapon(WeaponItems, ref currentWeapon, LR, valuteWeapon);
        WeaponItems[currentWeapon].ChangeWeaponShop(this, currentWeaponSkin, m_priceWeapon, m_nameWeapon);
        CheckBuyOrAcceptWeapon();
    }
    public void ShopChangeWeaponSkin(int LR)
    {
        // Passes the current weapon's skin list, so the wraparound works over skins and not over
        // weapons.
        ChangeWeaponSkin(WeaponItems[currentWeapon].GetAllSkins(), ref currentWeaponSkin, LR, valuteWeapon);
        WeaponItems[currentWeapon].ChangeWeaponShop(this, currentWeaponSkin, m_priceWeapon, m_nameWeapon);
        CheckBuyOrAcceptWeapon();
    }

    public void ShopChangePlayer(int LR)
    {
        ChangePlayer(PlayerItems, ref currentPlayer, LR, valutePlayer);
        PlayerItems[currentPlayer].ChangeItemShop(this, m_pricePlayer, null);
        CheckAcceptPlayerChange();
    }

    /// <summary>
    /// Hides the "you have this" notice and deactivates the item being left. It then adds LR and
    /// wraps once. With 4 items, index 3 plus 1 gives 0, and index 0 minus 1 gives 3. Any overshoot
    /// past the end lands on 0, so 3 plus 5 also gives 0. Finally it sets the currency icon for the
    /// new item.
    /// </summary>
    public void Change(ShopParamItems[] shopItem, ref int current, int LR, Image virtualCurrencyIM)
    {
        if (YouHaveCar.activeSelf)
        {
            YouHaveCar.SetActive(false);
        }
        shopItem[current].gameObject.SetActive(false);
        current += LR;
        current = current > shopItem.Length - 1 ? 0 : current < 0 ? shopItem.Length - 1 : current;
        SetVirtualCurrencyImage(virtualCurrencyIM, shopItem[current].virtualCurrency.ToString());
    }
    public void ChangePlayer(ShopParamItems[] shopItem, ref int current, int LR, Image virtualCurrencyIM)
    {
        if (YouHaveCar.activeSelf)
        {
            YouHaveCar.SetActive(false);
        }
        shopItem[current].gameObject.SetActive(false);
        current += LR;
        current = current > shopItem.Length - 1 ? 0 : current < 0 ? shopItem.Length - 1 : current;
        SetVirtualCurrencyImage(virtualCurrencyIM, shopItem[current].virtualCurrency.ToString());
    }
    /// <summary>
    /// Hides the active skin object of the weapon being left and resets the skin index to 0 before
    /// moving. The caller then shows the new weapon with its first skin.
    /// </summary>
    public void ChangeWeapon(ShopParamItems[] shopItem, ref int current, int LR, Image virtualCurrencyIM)
    {
        if (YouHaveCar.activeSelf)
        {
            YouHaveCar.SetActive(false);
        }
        shopItem[current].WeaponSkins[currentWeaponSkin].Weaponskin.gameObject.SetActive(false);
        currentWeaponSkin = 0;
        shopItem[current].gameObject.SetActive(false);
        current += LR;
        current = current > shopItem.Length - 1 ? 0 : current < 0 ? shopItem.Length - 1 : current;
        SetVirtualCurrencyImage(virtualCurrencyIM, shopItem[current].virtualCurrency.ToString());
    }
    /// <summary>
    /// Returns at once for a weapon with no skins, since indexing an empty array would throw.
    /// </summary>
    public void ChangeWeaponSkin(ShopParamItems[] shopItem, ref int current, int LR, Image virtualCurrencyIM)
    {
        if (shopItem.Length == 0)
        {
            return;
        }
        if (YouHaveCar.activeSelf)
        {
            YouHaveCar.SetActive(false);
        }
        shopItem[current].gameObject.SetActive(false);
        current += LR;
        current = current > shopItem.Length - 1 ? 0 : current < 0 ? shopItem.Length - 1 : current;
        SetVirtualCurrencyImage(virtualCurrencyIM, shopItem[current].virtualCurrency.ToString());
    }
    /// <summary>
    /// Uses the current skin's object name as the ownership key. A flag of 1 swaps the buy button
    /// for the accept button. With no key, the accept button is hidden and the buy button is shown
    /// unless the skin is marked inCase. The tick appears only when this skin is the one equipped
    /// for the weapon.
    /// </summary>
    private void CheckBuyOrAcceptWeapon()
    {
        if (ObscuredPrefs.HasKey(WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.gameObject.name))
        {
            if (ObscuredPrefs.GetInt(WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.gameObject.name) == 1)
            {
                ButonBuyWeapon.SetActive(false);
                ButonAcceptWeapon.SetActive(true);
            }
        }
        else
        {
            ButonAcceptWeapon.SetActive(false);
            if (!WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.inCase)
            {
                ButonBuyWeapon.SetActive(true);
            }
            else
            {
                ButonBuyWeapon.SetActive(false);
            }
        }
        if (CurrentSkins[currentWeapon] == currentWeaponSkin)
        {
            AcceptWeaponIM.enabled = true;
        }
        else
        {
            AcceptWeaponIM.enabled = false;
        }
    }

    // --------- END SHOP ------------

    // ---------- BUY ITEM and PLAYER -------------
    public void BuyCar()
    {
        BuyPlayFab(CarItems, currentCar);
    }
    public void BuyHeli()
    {
        BuyPlayFab(HelicopterItems, currentHeli);
    }
    public void BuyMoto()
    {
        BuyPlayFab(MotoItems, currentMoto);
    }
    public void BuyPlayer()
    {
        BuyPlayFab(PlayerItems, currentPlayer);
    }
    /// <summary>
    /// Runs a purchase on the local coin balance. If the item is already owned, it flashes the
    /// notice. Otherwise, when coins cover the price, it deducts the price and writes the ownership
    /// flag. For example, 500 coins and a price of 300 leave 200 coins and a flag of 1. With a
    /// missing Coins key or too few coins, nothing happens.
    /// </summary>
    private void Buy(ShopParamItems[] shopItem, int currentObj)
    {
        if (ObscuredPrefs.HasKey(shopItem[currentObj].gameObject.name))
        {
            if (ObscuredPrefs.GetInt(shopItem[currentObj].gameObject.name) == 1)
            {
                // Restarting the coroutine resets its two-second timer, so an earlier run cannot
                // hide the notice early after repeated taps.
                StopCoroutine("IEYouHaveCar");
                StartCoroutine("IEYouHaveCar");
            }
        }
        else
        {
            if (ObscuredPrefs.HasKey("Coins"))
            {
                if (ObscuredPrefs.GetInt("Coins") >= shopItem[currentObj].Price)
                {
                    int coinsAfterBuy = ObscuredPrefs.GetInt("Coins") - shopItem[currentObj].Price;
                    ObscuredPrefs.SetInt(shopItem[currentObj].gameObject.name, 1);
                    ObscuredPrefs.SetInt("Coins", coinsAfterBuy);
                }
            }
        }
    }

    private void AfterPurchase()
    {
    }

    /// <summary>
    /// Does nothing unless a PlayFab client is logged in. It uses the item's object name as the
    /// catalog item id and picks the purch callback from the catalog version string. For any other
    /// catalog, the previously set callback stays in place when PurchaseItem is called.
    /// </summary>
    private void BuyPlayFab(ShopParamItems[] shopItem, int currentObj)
    {
        if (!PlayFabClientAPI.IsClientLoggedIn())
            return;

        int itemCost = shopItem[currentObj].Price;
        string itemID = shopItem[currentObj].gameObject.name;
        string virtualCurrency = shopItem[currentObj].virtualCurrency.ToString();
        string catalogVersion = shopItem[currentObj].catalogVersion.ToString();

        switch (catalogVersion)
        {
            case "Players":
                m_PlayFabShop.purch = AcceptPlayerSkin;
                break;
            case "Car":
                m_PlayFabShop.purch = CheckBuyCar;
                break;
            case "Helicopters":
                m_PlayFabShop.purch = CheckBuyHeli;
                break;
            case "Bikes":
                m_PlayFabShop.purch = CheckBuyMoto;
                break;
        }
        m_PlayFabShop.PurchaseItem(virtualCurrency, itemCost, itemID, catalogVersion);
    }
    /// <summary>
    /// Buys the skin currently browsed through PlayFab. The price is cast to int, and
    /// CheckBuyOrAcceptWeapon is set as the callback so the weapon controls can be refreshed.
    /// </summary>
    public void BuyPlayFabWeapon()
    {
        if (!PlayFabClientAPI.IsClientLoggedIn())
            return;

        int itemCost = (int)WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.Price;
        string itemID = WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.gameObject.name;
        string virtualCurrency = WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.virtualCurrency.ToString();
        string catalogVersion = WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.catalogVersion.ToString();
        Debug.Log("BUY ITEMID " + itemID);
        m_PlayFabShop.purch = CheckBuyOrAcceptWeapon;
        m_PlayFabShop.PurchaseItem(virtualCurrency, itemCost, itemID, catalogVersion);
    }

    /// <summary>
    /// When the input matches a fixed code, writes a set of ownership flags and a coin balance to
    /// prefs and clears the field. Any other text is left as it is.
    /// </summary>
    public void EnterKeyCode()
    {
        if (i_InputKeyCode.text == "ADMIN-KEY-PLACEHOLDER")
        {
            ObscuredPrefs.SetInt("ADMIN1", 1);
            ObscuredPrefs.SetInt("Coins", 3000000);
            ObscuredPrefs.SetInt("Player43", 1);
            ObscuredPrefs.SetInt("Car01", 1);
            ObscuredPrefs.SetInt("AirCraft01", 1);
            i_InputKeyCode.text = string.Empty;
        }
    }
    /// <summary>
    /// Uses the skin's CarShop.NameCar as the ownership key. When coins cover the price, it deducts
    /// them, marks the skin owned, equips it in both prefs and CurrentSkins, and refreshes the
    /// controls. With too few coins, nothing changes.
    /// </summary>
    public void BuyWeapons()
    {
        if (ObscuredPrefs.HasKey(WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.CarShop.NameCar) && ObscuredPrefs.GetInt(WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.CarShop.NameCar) == 1)
        {
            StopCoroutine("IEYouHaveCar");
            StartCoroutine("IEYouHaveCar");
        }
        else
        {
            if (ObscuredPrefs.HasKey("Coins") && ObscuredPrefs.GetInt("Coins") >= WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.Price)
            {
                int coinsAfterBuy = ObscuredPrefs.GetInt("Coins") - WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.Price;
                ObscuredPrefs.SetInt(WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.CarShop.NameCar, 1);
                ObscuredPrefs.SetInt("Coins", coinsAfterBuy);
                ObscuredPrefs.SetInt("CurrentWeapon" + currentWeapon, currentWeaponSkin);
                CurrentSkins[currentWeapon] = currentWeaponSkin;
                CheckBuyOrAcceptWeapon();
            }
        }
    }

    /// <summary>
    /// Stores the browsed skin as the equipped one for the current weapon, in both prefs and
    /// CurrentSkins, and shows the tick.
    /// </summary>
    public void AcceptWeaponSkin()
    {
        ObscuredPrefs.SetInt("CurrentWeapon" + currentWeapon, currentWeaponSkin);
        AcceptWeaponIM.enabled = true;
        CurrentSkins[currentWeapon] = currentWeaponSkin;
    }

    /// <summary>
    /// Set as the purch callback for the "Players" catalog. It equips the browsed player and
    /// refreshes the player controls.
    /// </summary>
    public void AcceptPlayerSkin()
    {
        Debug.Log("AcceptPlayerSkin");
        ObscuredPrefs.SetInt("CurrentPlayer", currentPlayer);
        takeCurrentPlayer = currentPlayer;
        CheckAcceptPlayerChange();
    }
    /// <summary>
    /// Acts only on cars not marked inCase. The buy button is hidden when the ownership flag is 1
    /// and shown otherwise. For inCase cars, the button keeps whatever state it had.
    /// </summary>
    public void CheckBuyCar()
    {
        if (!CarItems[currentCar].inCase)
        {
            if (ObscuredPrefs.HasKey(CarItems[currentCar].gameObject.name))
            {
                if (ObscuredPrefs.GetInt(CarItems[currentCar].gameObject.name) == 1)
                {
                    ButonBuyCar.SetActive(false);
                }
                else
                {
                    ButonBuyCar.SetActive(true);
                }
            }
            else
            {
                ButonBuyCar.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Uses the same ownership rule as CheckBuyCar, but hides the AcceptHeliIM object when the
    /// helicopter is owned and shows it otherwise.
    /// </summary>
    public void CheckBuyHeli()
    {
        if (!HelicopterItems[currentHeli].inCase)
        {
            if (ObscuredPrefs.HasKey(HelicopterItems[currentHeli].gameObject.name))
            {
                if (ObscuredPrefs.GetInt(HelicopterItems[currentHeli].gameObject.name) == 1)
                {
                    AcceptHeliIM.SetActive(false);
                }
                else
                {
                    AcceptHeliIM.SetActive(true);
                }
            }
            else
            {
                AcceptHeliIM.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Uses the same rule as CheckBuyHeli, applied to the current bike and AcceptMotoIM.
    /// </summary>
    public void CheckBuyMoto()
    {
        if (!MotoItems[currentMoto].inCase)
        {
            if (ObscuredPrefs.HasKey(MotoItems[currentMoto].gameObject.name))
            {
                if (ObscuredPrefs.GetInt(MotoItems[currentMoto].gameObject.name) == 1)
                {
                    AcceptMotoIM.SetActive(false);
                }
                else
                {
                    AcceptMotoIM.SetActive(true);
                }
            }
            else
            {
                AcceptMotoIM.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Sets the tick from whether the browsed player is the equipped one. With a flag of 1, it
    /// swaps the buy button for the accept button. With no key, it shows the buy button. A key
    /// holding any other value leaves both buttons as they were.
    /// </summary>
    public void CheckAcceptPlayerChange()
    {
        if (takeCurrentPlayer == currentPlayer)
        {
            AcceptPlayerIM.enabled = true;
        }
        else
        {
            AcceptPlayerIM.enabled = false;
        }

        if (ObscuredPrefs.HasKey(PlayerItems[currentPlayer].gameObject.name))
        {
            if (ObscuredPrefs.GetInt(PlayerItems[currentPlayer].gameObject.name) == 1)
            {
                ButonBuyPlayer.SetActive(false);
                ButonAcceptPlayer.SetActive(true);
            }
        }
        else
        {
            ButonAcceptPlayer.SetActive(false);
            ButonBuyPlayer.SetActive(true);
        }
    }
    public void BuyPlayer5()
    {

    }
    /// <summary>
    /// Equips the browsed player only when its ownership flag is 1. When the key does not exist, it
    /// flashes the "don't have this player" notice for two seconds instead.
    /// </summary>
    public void AcceptPlayer()
    {
        Debug.Log("AcceptPlayer");
        if (ObscuredPrefs.HasKey(PlayerItems[currentPlayer].gameObject.name))
        {
            if (ObscuredPrefs.GetInt(PlayerItems[currentPlayer].gameObject.name) == 1)
            {
                ObscuredPrefs.SetInt("CurrentPlayer", currentPlayer);
                AcceptPlayerIM.enabled = true;
                Debug.Log("YouHaveThisPlayer");
                takeCurrentPlayer = currentPlayer;
            }
        }
        else
        {
            StopCoroutine("IEYouDontHaveThisPlayer");
            StartCoroutine("IEYouDontHaveThisPlayer");
        }
    }
    // ---------- END BUY ITEM and PLAYER -------------


    private IEnumerator IEYouHaveCar()
    {
        YouHaveCar.SetActive(true);
        yield return new WaitForSeconds(2);
        YouHaveCar.SetActive(false);
    }
    private IEnumerator IEYouDontHaveThisPlayer()
    {
        YouDontHaveThisPlayer.SetActive(true);
        yield return new WaitForSeconds(2);
        YouDontHaveThisPlayer.SetActive(false);
    }

    /// <summary>
    /// Hands the equipped skin indices to SavesAllFunctions, which must already have its Instance
    /// set.
    /// </summary>
    public void OnLoadSkin()
    {
        SavesAllFunctions.Instance.ChangeCurrentWeaponSkins(CurrentSkins);
    }
}
