/*
 * Shows one shop entry, such as a vehicle, player skin or weapon, in a shared Shops panel. The
 * entry holds a price, currency, category, rarity and flags. ChangeItemShop writes the price and
 * name, activates the entry, then uses the category and the inCase and adminSkin flags to choose
 * which case marker, price label and buy button the panel shows. ChangeWeaponShop does the same
 * for one entry of WeaponSkins, each of which points at another ShopParamItems. It also sets the
 * panel's weapon sprite, the purchase-source marker and a background colour chosen by rarity.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class ShopParamItems : MonoBehaviour
{
    /// <summary>
    /// Nothing in these methods reads the currency or rarity of this entry directly; weapon rarity
    /// is read from the skin entries.
    /// </summary>
    public VirtualCurrency virtualCurrency;
    [Space(5f)]
    public ObscuredInt Price;
    [Space(5f)]
    public CatalogVersion catalogVersion;
    [Space(5f)]
    public QualityWeapon qualityWeapon;
    [Space (3f)]
    public bool inCase;
    [Space(3f)]
    public bool byCrazyWar;
    [Space(3f)]
    public bool adminSkin;
    [Space(30f)]
    public CarShop CarShop;
    public Sprite WeaponSprite;

    /// <summary>
    /// Each element's Weaponskin is itself a ShopParamItems whose price, name, sprite, flags and
    /// rarity are shown by ChangeWeaponShop.
    /// </summary>
    public WeaponShopSkin[] WeaponSkins;
    public enum CatalogVersion
    {
        Car,
        Bikes,
        Helicopters,
        Players,
        Weapons
    }
    public enum QualityWeapon
    {
        common,
        rare,
        mystical,
        Legendary,
        Immortal
    }
    public enum VirtualCurrency
    {
        SC,
        CR
    }

    /// <summary>
    /// Callers pass the label for the current category. nameText is optional, but when given,
    /// CarShop must be assigned because the name is read from it.
    /// </summary>
    public void ChangeItemShop(Shops shops,Text priceText, Text nameText = null)
    {
        // Concatenating with string.Empty converts the price to its text form.
        priceText.text = string.Empty + Price;
        if (nameText != null)
        {
            nameText.text = CarShop.NameCar;
        }
        gameObject.SetActive(true);
        // Runs after the entry is activated, so the panel's controls match this entry.
        IsObjectInCase(shops);
    }
    void IsObjectInCase(Shops shops)
    {
        // Weapons has no case here, so panel controls are left as they were; weapon controls are
        // set in ChangeWeaponShop instead.
        switch (catalogVersion)
        {
            case CatalogVersion.Car:
                if (inCase)
                {
                    shops.inCaseCar.SetActive(true);
                    shops.m_priceCar.gameObject.SetActive(false);
                    shops.ButonBuyCar.SetActive(false);
                }
                else
                {
                    shops.inCaseCar.SetActive(false);
                    shops.m_priceCar.gameObject.SetActive(true);
                    shops.ButonBuyCar.SetActive(true);
                }
                break;
            case CatalogVersion.Bikes:
                if (inCase)
                {
                    shops.inCaseMoto.SetActive(true);
                    shops.m_priceMoto.gameObject.SetActive(false);
                    shops.ButonBuyMoto.SetActive(false);
                }
                else
                {
                    shops.inCaseMoto.SetActive(false);
                    shops.m_priceMoto.gameObject.SetActive(true);
                    shops.ButonBuyMoto.SetActive(true);
                }
                break;
            case CatalogVersion.Helicopters:
                if (inCase)
                {
                    shops.inCaseHeli.SetActive(true);
                    shops.m_priceHeli.gameObject.SetActive(false);
                    shops.ButonBuyHeli.SetActive(false);
                }
                else
                {
                    shops.inCaseHeli.SetActive(false);
                    shops.m_priceHeli.gameObject.SetActive(true);
                    shops.ButonBuyHeli.SetActive(true);
                }
                break;
            case CatalogVersion.Players:
                // For players, inCase takes priority over adminSkin: an in-case skin hides the
                // admin marker along with the price and buy button.
                if (inCase)
                {
                    
                    shops.inCasePlayer.SetActive(true);
                    shops.m_pricePlayer.gameObject.SetActive(false);
                    shops.ButonBuyPlayer.SetActive(false);
                    shops.adminSkin.SetActive(false);
                }
                else
                {
                    if (!adminSkin)
                    {
                        shops.inCasePlayer.SetActive(false);
                        shops.m_pricePlayer.gameObject.SetActive(true);
                        shops.ButonBuyPlayer.SetActive(true);
                        shops.adminSkin.SetActive(false);
                    }
                    else if (adminSkin)
                    {
                        shops.inCasePlayer.SetActive(false);
                        shops.m_pricePlayer.gameObject.SetActive(false);
                        shops.ButonBuyPlayer.SetActive(false);
                        shops.adminSkin.SetActive(true);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// numberSkin must be a valid index into WeaponSkins. Both this object and the chosen skin's
    /// object are activated, and every panel value shown comes from the skin, not from this entry.
    /// </summary>
    public void ChangeWeaponShop(Shops shops,int numberSkin, Text priceText, Text nameText = null)
    {
        priceText.text = string.Empty + WeaponSkins[numberSkin].Weaponskin.Price;
        if (nameText != null)
        {
            nameText.text = WeaponSkins[numberSkin].Weaponskin.CarShop.NameCar;
        }
        shops.WeaponSprite.sprite = WeaponSkins[numberSkin].Weaponskin.WeaponSprite;
        gameObject.SetActive(true);
        WeaponSkins[numberSkin].Weaponskin.gameObject.SetActive(true);
        if (WeaponSkins[numberSkin].Weaponskin.byCrazyWar)
        {
            shops.byCrazyWar.SetActive(true);
        }
        else
        {
            shops.byCrazyWar.SetActive(false);
        }
        // Mirrors the inCase handling of IsObjectInCase, using the weapon set of panel controls.
        if (WeaponSkins[numberSkin].Weaponskin.inCase)
        {
            shops.inCaseWeapon.SetActive(true);
            shops.m_priceWeapon.gameObject.SetActive(false);
            shops.ButonBuyWeapon.SetActive(false);
        }
        else
        {
            shops.inCaseWeapon.SetActive(false);
            shops.m_priceWeapon.gameObject.SetActive(true);
            shops.ButonBuyWeapon.SetActive(true);
        }
        SetWeaponColor(shops,numberSkin);
    }
    /// <summary>
    /// numberSkin is not used; the call only deactivates this entry's own object.
    /// </summary>
    public void DisableSkin(int numberSkin)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Maps rarity to weaponColors indices 0 to 4, so the panel needs at least five colours. For
    /// example, Legendary reads weaponColors[3].
    /// </summary>
    void SetWeaponColor(Shops shops, int numberSkin)
    {
        switch (WeaponSkins[numberSkin].Weaponskin.qualityWeapon)
        {
            case QualityWeapon.common:
                shops.weaponSkinFon.color = shops.weaponColors[0];
                break;
            case QualityWeapon.rare:
                shops.weaponSkinFon.color = shops.weaponColors[1];
                break;
            case QualityWeapon.mystical:
                shops.weaponSkinFon.color = shops.weaponColors[2];
                break;
            case QualityWeapon.Legendary:
                shops.weaponSkinFon.color = shops.weaponColors[3];
                break;
            case QualityWeapon.Immortal:
                shops.weaponSkinFon.color = shops.weaponColors[4];
                break;
        }
    }

    /// <summary>
    /// Returns a new array in the same order as WeaponSkins, holding each element's Weaponskin
    /// component.
    /// </summary>
    public ShopParamItems[] GetAllSkins()
    {
        ShopParamItems[] itemShop= new ShopParamItems[WeaponSkins.Length];
        for (var i =0;i< WeaponSkins.Length; i++)
        {
            itemShop[i] = WeaponSkins[i].Weaponskin;
        }

        return itemShop;
    }

}
