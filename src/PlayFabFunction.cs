/*
 * Static wrappers around the PlayFab client API for crediting virtual currency and buying items;
 * both do nothing while no client is logged in. A purchase first passes an ownership check.
 * PurchaseItem with check false calls CheckPurchaseItem, which reads the inventory and calls
 * PurchaseItem again with check true only when the item is not owned. Purchase errors go to
 * OnPlayFabError, which turns some error codes into a message.
 */
using UnityEngine;
using PlayFab;
using PlayFab.ClientModels;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayFabFunction : MonoBehaviour
{
    /// <summary>
    /// Holds the last message set by OnPlayFabError; here it is only printed.
    /// </summary>
    static string errorLabel = string.Empty;

    public static void AddVirtualCurrency(string VirtualCurrency, int Money)
    {
        if (!PlayFabClientAPI.IsClientLoggedIn())
            return;

        var AddUserVirtualCurrencyRequestcheck = new AddUserVirtualCurrencyRequest
        {
            VirtualCurrency = VirtualCurrency,
            Amount = Money
        };
        // The call is asynchronous, and its result and error are only logged.
        PlayFabClientAPI.AddUserVirtualCurrency(AddUserVirtualCurrencyRequestcheck, (ModifyUserVirtualCurrencyResult result) =>
        {
            Debug.Log("Money ADD" + result.Balance);
        },
        (PlayFabError errorCall) =>
        {
            Debug.Log("PVUELog - There was an error Adding User Virtual Currency (Client)! The error is: '" + errorCall.Error + "'!");
        });
    }

    public static void PurchaseItem(string VirtualCurrency, int Money, string itemID, bool check = false)
    {
        if (!PlayFabClientAPI.IsClientLoggedIn())
            return;

        // check true means ownership was already tested, so the purchase request is sent at once.
        if (check)
        {
            var request = new PlayFab.ClientModels.PurchaseItemRequest
            {
                ItemId = itemID,
                VirtualCurrency = VirtualCurrency,
                Price = Money

            };
            PlayFabClientAPI.PurchaseItem(request, OnPurchase, OnPlayFabError);
        }
        else
        {
            CheckPurchaseItem(VirtualCurrency, Money, itemID);
        }
    }

    static void CheckPurchaseItem(string VirtualCurrency, int Money, string m_itemID)
    {
        // The callbacks capture this flag; it drops to false as soon as the item is found, which
        // blocks the purchase.
        bool CheckPurch = true;
        var checkItem = new PlayFab.ClientModels.GetUserInventoryRequest
        {
        };

        PlayFabClientAPI.GetUserInventory(checkItem, (PlayFab.ClientModels.GetUserInventoryResult result) =>
        {
            print(result.Inventory.Count);
            print(result.Inventory.Capacity);
            // Linear scan by ItemId; finding an owned item stops the scan.
            for (int i = 0; i < result.Inventory.Count; i++)
            {
                print(result.Inventory[i].ItemId);
                if (result.Inventory[i].ItemId == m_itemID)
                {
                    CheckPurch = false;
                    print("Check 1 " + CheckPurch);
                    break;
                }
            }
            if (CheckPurch)
                PurchaseItem(VirtualCurrency, Money, m_itemID, CheckPurch);
        },
        (PlayFabError errorCall) =>
        {
            // When the inventory cannot be read, no purchase is attempted.
            CheckPurch = false;
            if (CheckPurch)
                PurchaseItem(VirtualCurrency, Money, m_itemID, CheckPurch);
        });
    }

    public static void OnPurchase(PlayFab.ClientModels.PurchaseItemResult result)
    {
        Debug.Log("Dummy Purchase success");
    }

    public static void OnPlayFabError(PlayFabError error)
    {
        Debug.Log("Got an error: " + error.Error);


        // Checks run in order: invalid-parameter errors are classed by which detail key is
        // present, Password before Username, and any unlisted code falls to Unknown Error.
        if (error.Error == PlayFabErrorCode.InvalidParams && error.ErrorDetails.ContainsKey("Password"))
        {
            errorLabel = "Password is invalid (6-24 characters).";
        }
        else if (error.Error == PlayFabErrorCode.InvalidParams && error.ErrorDetails.ContainsKey("Username"))
        {
            errorLabel = "Username is invalid (3-24 characters).";
        }
        else if (error.Error == PlayFabErrorCode.AccountNotFound)
        {
            errorLabel = "That account could not be found.";
        }
        else if (error.Error == PlayFabErrorCode.AccountBanned)
        {
            errorLabel = "That account has been banned.";
        }
        else if (error.Error == PlayFabErrorCode.InvalidUsernameOrPassword)
        {
            errorLabel = "Wrong password for that user.";
        }
        else
            errorLabel = "Unknown Error.";
        print("errorLabel " + errorLabel);
    }
}
