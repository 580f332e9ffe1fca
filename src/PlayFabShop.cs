/*
 * Keeps the player's two currency balances (codes "SC" and "CR") and owned items in step with
 * PlayFab, shows the balances in UI text, and caches them in ObscuredPrefs. On Start it sends
 * balance and inventory requests, then at once paints any cached balances while the asynchronous
 * replies are pending. The same refresh runs again whenever PlayFabSingleTon raises its connected
 * event while this component is enabled. A purchase first reads the inventory and skips items
 * already owned, then buys, re-reads the spent currency and invokes the purch delegate. A
 * container purchase chains into unlocking the item it returned, with the loading panel shown
 * across both calls.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
public class PlayFabShop : MonoBehaviour
{
    public delegate void purchaseDel();

    /// <summary>
    /// Every Text here receives the same SC balance from SetMyCoins, so one balance can be shown in
    /// several places.
    /// </summary>
    public Text[] m_MyCoinsSC;
    public Text[] m_MyCoinsCR;

    public GameObject PurchaseItemLoading;
    public GameObject MainShopMenu;

    /// <summary>
    /// Must be assigned before a purchase completes, because the success callback of
    /// PurchaItemReady invokes it directly.
    /// </summary>
    public purchaseDel purch;

    public InputField couponsInputField;

    private void Start()
    {
        // The requests here complete later in callbacks, so the cached values below are what the
        // player sees first; a request is only sent when already logged in.
        SetPlayerItemsAndMoney();

        if (ObscuredPrefs.HasKey("CoinsSC"))
        {
            SetMyCoins("SC", ObscuredPrefs.GetInt("CoinsSC"));
        }
        if (ObscuredPrefs.HasKey("CoinsCR"))
        {
            SetMyCoins("CR", ObscuredPrefs.GetInt("CoinsCR"));
        }
    }
    //============ Events ============

    private void OnEnable()
    {
        // Subscribing here and removing the handler in OnDisable keeps the static event from
        // calling into a disabled or destroyed shop.
        PlayFabSingleTon.ActionPlayerConnected += SetPlayerItemsAndMoney;
    }

    private void OnDisable()
    {
        PlayFabSingleTon.ActionPlayerConnected -= SetPlayerItemsAndMoney;
    }

    //============ Money ============
    public void SetPlayerItemsAndMoney()
    {
        // ShowVirtualCurrency serves as a balance read; each code gets its own request and
        // callback.
        ShowVirtualCurrency("SC");

        ShowVirtualCurrency("CR");
        SetItemsInventory();
        Debug.Log("SetPlayerItemsAndMoney");
    }
    /// <summary>
    /// Shows the virtual currency.
    /// </summary>
    /// <param name="VirtualCurrency">Virtual currency.</param>
    public void ShowVirtualCurrency(string VirtualCurrency = null)
    {
        // The request sets only the currency code and no amount, and the returned Balance is
        // passed to SetMyCoins. When not logged in nothing is sent and the display keeps its
        // current value.
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            AddUserVirtualCurrencyRequest request = new AddUserVirtualCurrencyRequest
            {
                VirtualCurrency = VirtualCurrency
            };
            PlayFabClientAPI.AddUserVirtualCurrency(request,
               (result) =>
               {
                   SetMyCoins(VirtualCurrency, result.Balance);
               },
               (errorCall) =>
               {
                   Debug.Log("PVUELog" + " - There was an error Adding User Virtual Currency (Client)! The error is: '" + errorCall.Error + "'!");
               });
        }
    }
    //=============== Items ==============
    public void SetItemsInventory()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            var request = new GetUserInventoryRequest();
            PlayFabClientAPI.GetUserInventory(request,
                (result) =>
                {
                    for (int i = 0; i < result.Inventory.Count; i++)
                    {
                        // Ownership is recorded as value 1 under the item id, the same flag
                        // PurchaItemReady sets. Items missing from the inventory keep whatever
                        // flag they already had.
                        ObscuredPrefs.SetInt(result.Inventory[i].ItemId, 1);
                    }
                },
               (errorCall) =>
               {
               });
        }
    }
    //============ Purchase ============
    void OpenPurchaLoadingMenu(bool active)
    {
        // The two panels are swapped so that exactly one of them is visible.
        if (active)
        {
            MainShopMenu.SetActive(false);
            PurchaseItemLoading.SetActive(true);
        }
        else
        {
            PurchaseItemLoading.SetActive(false);
            MainShopMenu.SetActive(true);
        }
    }
    /// <summary>
    /// Purchaes the item.
    /// </summary>
    /// <param name="VirtualCurrency">Virtual currency.</param>
    /// <param name="Money">Money.</param>
    /// <param name="itemID">Item I.</param>
    /// <param name="catalogVersion">Catalog version.</param>
    public void PurchaseItem(string VirtualCurrency, int Money, string itemID, string catalogVersion)
    {
        // Returns before the loading panel is shown, so the menu stays untouched when not logged
        // in.
        if (PlayFabClientAPI.IsClientLoggedIn() == false) { return; }
        OpenPurchaLoadingMenu(true);
        bool CheckPurch = true;
        var request = new GetUserInventoryRequest();
        PlayFabClientAPI.GetUserInventory(request,
            (result) =>
            {
                for (int i = 0; i < result.Inventory.Count; i++)
                {
                    // The item is already owned, so the menu is restored and no purchase request
                    // is sent. purch is not invoked.
                    if (result.Inventory[i].ItemId == itemID)
                    {

                        CheckPurch = false;
                        print("Check 1 " + CheckPurch);
                        OpenPurchaLoadingMenu(false);
                        return;
                    }

                }
                print("Check 2 " + CheckPurch);
                // Reached only when no inventory entry matched itemID.
                PurchaItemReady( VirtualCurrency,  Money,  itemID,  catalogVersion);


            },
           (errorCall) =>
           {
               // A failed inventory read cancels the purchase and returns to the main menu.
               OpenPurchaLoadingMenu(false);
               CheckPurch = false;
           });
        
    }
    void PurchaItemReady(string VirtualCurrency, int Money, string itemID, string catalogVersion)
    {
        var request = new PurchaseItemRequest
        {
            ItemId = itemID,
            VirtualCurrency = VirtualCurrency,
            Price = Money,
            CatalogVersion = catalogVersion
        };

        PlayFabClientAPI.PurchaseItem(request,
            (result) =>
            {
                Debug.Log("Dummy Purchase success");
                // Marks the item owned locally right away instead of waiting for the next
                // inventory sync.
                ObscuredPrefs.SetInt(itemID, 1);

                // Re-reads only the currency that paid for the item, and SetMyCoins updates its
                // display and cache.
                ShowVirtualCurrency(request.VirtualCurrency);
                OpenPurchaLoadingMenu(false);
                // Runs after the main menu is back, so the delegate sees the shop in its normal
                // state.
                purch();

            },
           (errorCall) =>
           {
               OpenPurchaLoadingMenu(false);
               PlayFabFunction.OnPlayFabError(errorCall);
           });
    }
    //============ MyCoins =============

    public void SetMyCoins(string money, int countMoney)
    {
        // Any code other than "SC" or "CR" changes nothing. Example: SetMyCoins("SC", 250) writes
        // "250" into each SC text and stores 250 under "CoinsSC".
        if (money == "SC")
        {
            for (int i = 0; i < m_MyCoinsSC.Length; i++)
            {
                if (m_MyCoinsSC[i].text != null)
                {

                    m_MyCoinsSC[i].text = "" + countMoney;
                }
            }
            ObscuredPrefs.SetInt("CoinsSC", countMoney);
        }

        if (money == "CR")
        {
            for (int i = 0; i < m_MyCoinsCR.Length; i++)
            {

                m_MyCoinsCR[i].text = "" + countMoney;
            }
            ObscuredPrefs.SetInt("CoinsCR", countMoney);
        }
    }
    //============ Coupon ============
    public void EnterCoupon()
    {
        // The coupon code is read from the input field as typed and redeemed against catalog
        // "Car".
        var request = new RedeemCouponRequest
        {
            CouponCode = couponsInputField.text,
            CatalogVersion = "Car"
        };

        PlayFabClientAPI.RedeemCoupon(request,
            (result) =>
            {
                Debug.Log("Dummy Purchase success");
                // Shows the id of the last granted item, so this expects the coupon to grant at
                // least one item.
                AndroidMessage.Create("Dummy Purchase success", "" + result.GrantedItems[(result.GrantedItems.Count - 1)].ItemId.ToString());

            },
           (errorCall) =>
           {
               AndroidMessage.Create("Failed", "Advertising Id failed to loaed");
               PlayFabFunction.OnPlayFabError(errorCall);
           });
    }

    /// <summary>
    /// Unlocks the container with the given item id and closes the loading panel that
    /// PurchaContainer opened. Both balances are re-read rather than taken from the unlock result.
    /// </summary>
    public void UnlockContainer(string SKU)
    {
        var request = new UnlockContainerItemRequest
        {
            ContainerItemId = SKU,
            CatalogVersion = "Car"
        };

        PlayFabClientAPI.UnlockContainerItem(request,
            (result) =>
            {
                Debug.Log("SUCCES UNLOCK");
                ShowVirtualCurrency("SC");
                ShowVirtualCurrency("CR");
                OpenPurchaLoadingMenu(false);

            },
           (errorCall) =>
           {
               OpenPurchaLoadingMenu(false);
               Debug.Log("PVUELog" + " - There was an error Adding User Virtual Currency (Client)! The error is: '" + errorCall.Error + "'!");
           });
    }

    /// <summary>
    /// Buys the container at price 0 in currency "FM". On success, the ItemId of the last returned
    /// item goes to UnlockContainer, which hides the loading panel. On failure, the panel is hidden
    /// here.
    /// </summary>
    public void PurchaContainer(string SKU)//Container
    {
        OpenPurchaLoadingMenu(true);

        var request = new PurchaseItemRequest
        {
            ItemId = SKU,
            VirtualCurrency = "FM",
            Price = 0,
            CatalogVersion = "Car"
        };

        PlayFabClientAPI.PurchaseItem(request,
            (result) =>
            {
                Debug.Log("Dummy Purchase success");
                print("da : " + result.Items[(result.Items.Count - 1)].ItemInstanceId);

                // Uses the last entry of result.Items, so the purchase must return at least one
                // item.
                UnlockContainer(result.Items[result.Items.Count - 1].ItemId);
            },
           (errorCall) =>
           {
               OpenPurchaLoadingMenu(false);
               PlayFabFunction.OnPlayFabError(errorCall);
           });
    }
}
