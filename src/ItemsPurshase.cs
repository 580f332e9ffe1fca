/*
 * Starts Google Play in-app purchases and consumptions for a fixed set of product IDs, with each
 * ID hard-coded in its own parameterless public method. Every method first checks
 * PlayFabClientAPI.IsClientLoggedIn() and then the static GPaymnetManagerExample.isInited flag.
 * Only when both pass does it hand the ID to AndroidInAppPurchaseManager.Client.Purchase, or, for
 * consume methods, to GPaymnetManagerExample.consume after an ownership check against the client's
 * Inventory. A failed check shows an "Error" dialog through AndroidMessage.Create and sends
 * nothing. The class holds no state of its own and reads only that shared flag and the inventory,
 * so the payment manager must be initialised before any request can get through.
 */
using UnityEngine;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// Derives from MonoBehaviour but declares no fields and no Unity lifecycle methods, so an instance
/// does nothing until one of its public methods is called.
/// </summary>
public class ItemsPurshase : MonoBehaviour
{
	/// <summary>
	/// Requests the purchase of money1lvl. The ID string is passed to Purchase unchanged, so it is
	/// the only thing that decides which product is requested.
	/// </summary>
	public void BuyMoney1lvl()
    {
        // Login is tested before initialisation, so when both fail the user sees only the login
        // message. For example, a logged-out client with isInited false gets "IsClient dont
        // LoggedIn..." and never reaches the init check.
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            // isInited is one static flag shared by every method in this class, so until it
            // becomes true no purchase or consume request leaves any of them.
            if (GPaymnetManagerExample.isInited == true)
            {
                // Nothing here reads the outcome of Purchase, so whatever happens after a purchase
                // is handled outside this class.
                AndroidInAppPurchaseManager.Client.Purchase("money1lvl");
            }
            else
            {
                AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
            }
        }
        else
        {
            AndroidMessage.Create("Error", "IsClient dont LoggedIn Google Play Services (PlayFab)");
        }
    }
    /// <summary>
    /// Consuming needs three checks in order: login, then initialisation, then ownership. Only when
    /// all three pass is GPaymnetManagerExample.consume called.
    /// </summary>
    public void ConsumeProductMoney1lvl()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            if (GPaymnetManagerExample.isInited == true)
            {
                // Ownership is taken from the Inventory of AndroidInAppPurchaseManager.Client, so
                // the check reflects whatever that inventory currently reports for money1lvl.
                if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("money1lvl"))
                {
                    // Consumption goes through GPaymnetManagerExample, while purchases call
                    // AndroidInAppPurchaseManager.Client directly. Changing either path affects
                    // only one half of the buy/consume pair.
                    GPaymnetManagerExample.consume("money1lvl");
                }
                else
                {
                    // For example, a logged-in client with isInited true that does not hold
                    // money1lvl ends here. The dialog is shown and consume is never called.
                    AndroidMessage.Create("Error", "You do not own product to consume it");
                }
            }
            else
            {
                AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
            }
        }
        else
        {
            AndroidMessage.Create("Error", "IsClient dont LoggedIn Google Play Services (PlayFab)");
        }
    }
    /// <summary>
    /// Same checks and messages as BuyMoney1lvl; only the product ID money2lvl differs.
    /// </summary>
    public void BuyMoney2lvl()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            if (GPaymnetManagerExample.isInited == true)
            {
                AndroidInAppPurchaseManager.Client.Purchase("money2lvl");
            }
            else
            {
                AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
            }
        }
        else
        {
            AndroidMessage.Create("Error", "IsClient dont LoggedIn Google Play Services (PlayFab)");
        }
    }
    /// <summary>
    /// Consume counterpart for money2lvl. It checks ownership of money2lvl specifically, so owning
    /// a different tier does not pass.
    /// </summary>
    public void ConsumeProductMoney2lvl()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            if (GPaymnetManagerExample.isInited == true)
            {
                // The ID in this check and the ID passed to consume below must stay identical. If
                // they differ, the ownership test no longer guards the product being consumed.
                if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("money2lvl"))
                {
                    GPaymnetManagerExample.consume("money2lvl");
                }
                else
                {
                    AndroidMessage.Create("Error", "You do not own product to consume it");
                }
            }
            else
            {
                AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
            }
        }
        else
        {
            AndroidMessage.Create("Error", "IsClient dont LoggedIn Google Play Services (PlayFab)");
        }
    }
    /// <summary>
    /// Purchase entry point for money3lvl, following the same login-then-init order as the other
    /// buy methods.
    /// </summary>
    public void BuyMoney3lvl()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            if (GPaymnetManagerExample.isInited == true)
            {
                AndroidInAppPurchaseManager.Client.Purchase("money3lvl");
            }
            else
            {
                AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
            }
        }
        else
        {
            AndroidMessage.Create("Error", "IsClient dont LoggedIn Google Play Services (PlayFab)");
        }
    }
    /// <summary>
    /// Consume counterpart for money3lvl, with the same three-step gate as ConsumeProductMoney1lvl.
    /// </summary>
    public void ConsumeProductMoney3lvl()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            if (GPaymnetManagerExample.isInited == true)
            {
                if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("money3lvl"))
                {
                    GPaymnetManagerExample.consume("money3lvl");
                }
                else
                {
                    AndroidMessage.Create("Error", "You do not own product to consume it");
                }
            }
            else
            {
                AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
            }
        }
        else
        {
            AndroidMessage.Create("Error", "IsClient dont LoggedIn Google Play Services (PlayFab)");
        }
    }
    /// <summary>
    /// Purchase entry point for money4lvl, the last of the money tiers handled here.
    /// </summary>
    public void BuyMoney4lvl()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            if (GPaymnetManagerExample.isInited == true)
            {
                AndroidInAppPurchaseManager.Client.Purchase("money4lvl");
            }
            else
            {
                AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
            }
        }
        else
        {
            AndroidMessage.Create("Error", "IsClient dont LoggedIn Google Play Services (PlayFab)");
        }
    }
    /// <summary>
    /// Consume counterpart for money4lvl; a missing ownership entry produces the "You do not own
    /// product" dialog instead.
    /// </summary>
    public void ConsumeProductMoney4lvl()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            if (GPaymnetManagerExample.isInited == true)
            {
                if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("money4lvl"))
                {
                    GPaymnetManagerExample.consume("money4lvl");
                }
                else
                {
                    AndroidMessage.Create("Error", "You do not own product to consume it");
                }
            }
            else
            {
                AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
            }
        }
        else
        {
            AndroidMessage.Create("Error", "IsClient dont LoggedIn Google Play Services (PlayFab)");
        }
    }
    /// <summary>
    /// The crystal tiers repeat the money pattern exactly, so each of crystals1lvl to crystals4lvl
    /// has one buy method and one consume method.
    /// </summary>
    public void BuyCrystals1lvl()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            if (GPaymnetManagerExample.isInited == true)
            {
                AndroidInAppPurchaseManager.Client.Purchase("crystals1lvl");
            }
            else
            {
                AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
            }
        }
        else
        {
            AndroidMessage.Create("Error", "IsClient dont LoggedIn Google Play Services (PlayFab)");
        }
    }
    /// <summary>
    /// Consume counterpart for crystals1lvl, checked against the inventory with that exact ID.
    /// </summary>
    public void ConsumeProductCrystals1lvl()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            if (GPaymnetManagerExample.isInited == true)
            {
                if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("crystals1lvl"))
                {
                    GPaymnetManagerExample.consume("crystals1lvl");
                }
                else
                {
                    AndroidMessage.Create("Error", "You do not own product to consume it");
                }
            }
            else
            {
                AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
            }
        }
        else
        {
            AndroidMessage.Create("Error", "IsClient dont LoggedIn Google Play Services (PlayFab)");
        }
    }
    /// <summary>
    /// Purchase entry point for crystals2lvl.
    /// </summary>
    public void BuyCrystals2lvl()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            if (GPaymnetManagerExample.isInited == true)
            {
                AndroidInAppPurchaseManager.Client.Purchase("crystals2lvl");
            }
            else
            {
                AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
            }
        }
        else
        {
            AndroidMessage.Create("Error", "IsClient dont LoggedIn Google Play Services (PlayFab)");
        }
    }
    /// <summary>
    /// Consume counterpart for crystals2lvl; as elsewhere, the ID in the ownership check must match
    /// the ID passed to consume.
    /// </summary>
    public void ConsumeProductCrystals2lvl()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            if (GPaymnetManagerExample.isInited == true)
            {
                if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("crystals2lvl"))
                {
                    GPaymnetManagerExample.consume("crystals2lvl");
                }
                else
                {
                    AndroidMessage.Create("Error", "You do not own product to consume it");
                }
            }
            else
            {
                AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
            }
        }
        else
        {
            AndroidMessage.Create("Error", "IsClient dont LoggedIn Google Play Services (PlayFab)");
        }
    }
    /// <summary>
    /// Purchase entry point for crystals3lvl.
    /// </summary>
    public void BuyCrystals3lvl()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            if (GPaymnetManagerExample.isInited == true)
            {
                AndroidInAppPurchaseManager.Client.Purchase("crystals3lvl");
            }
            else
            {
                AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
            }
        }
        else
        {
            AndroidMessage.Create("Error", "IsClient dont LoggedIn Google Play Services (PlayFab)");
        }
    }
    /// <summary>
    /// Consume counterpart for crystals3lvl.
    /// </summary>
    public void ConsumeProductCrystals3lvl()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            if (GPaymnetManagerExample.isInited == true)
            {
                if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("crystals3lvl"))
                {
                    GPaymnetManagerExample.consume("crystals3lvl");
                }
                else
                {
                    AndroidMessage.Create("Error", "You do not own product to consume it");
                }
            }
            else
            {
                AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
            }
        }
        else
        {
            AndroidMessage.Create("Error", "IsClient dont LoggedIn Google Play Services (PlayFab)");
        }
    }
    /// <summary>
    /// Purchase entry point for crystals4lvl.
    /// </summary>
    public void BuyCrystals4lvl()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            if (GPaymnetManagerExample.isInited == true)
            {
                AndroidInAppPurchaseManager.Client.Purchase("crystals4lvl");
            }
            else
            {
                AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
            }
        }
        else
        {
            AndroidMessage.Create("Error", "IsClient dont LoggedIn Google Play Services (PlayFab)");
        }
    }
    /// <summary>
    /// Consume counterpart for crystals4lvl and the last consume method in this class.
    /// </summary>
    public void ConsumeProductCrystals4lvl()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            if (GPaymnetManagerExample.isInited == true)
            {
                if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased("crystals4lvl"))
                {
                    GPaymnetManagerExample.consume("crystals4lvl");
                }
                else
                {
                    AndroidMessage.Create("Error", "You do not own product to consume it");
                }
            }
            else
            {
                AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
            }
        }
        else
        {
            AndroidMessage.Create("Error", "IsClient dont LoggedIn Google Play Services (PlayFab)");
        }
    }
    /// <summary>
    /// Requests pack1lvl. Unlike the money and crystal tiers, this class has no method that
    /// consumes pack1lvl, so any consume request for it must come from elsewhere.
    /// </summary>
    public void BuyPack1lvl()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            if (GPaymnetManagerExample.isInited == true)
            {
                AndroidInAppPurchaseManager.Client.Purchase("pack1lvl");
            }
            else
            {
                AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
            }
        }
        else
        {
            AndroidMessage.Create("Error", "IsClient dont LoggedIn Google Play Services (PlayFab)");
        }
    }
    /// <summary>
    /// The method name and product ID follow different patterns here: BuyPackShop requests the ID
    /// shoppack. This class likewise defines no consume method for it.
    /// </summary>
    public void BuyPackShop()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            if (GPaymnetManagerExample.isInited == true)
            {
                // As with every buy method, this call is reached only when the client is logged in
                // and isInited is true.
                AndroidInAppPurchaseManager.Client.Purchase("shoppack");
            }
            else
            {
                AndroidMessage.Create("Error", "PaymnetManagerExample not yet inited");
            }
        }
        else
        {
            AndroidMessage.Create("Error", "IsClient dont LoggedIn Google Play Services (PlayFab)");
        }
    }
}
