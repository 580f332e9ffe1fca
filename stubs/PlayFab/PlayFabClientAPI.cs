// Stand-in for the PlayFab client SDK and its server (accounts, virtual currency, inventory): an
// in-memory server written from this project's calls, not PlayFab's code. Accounts are registered
// and logged in with e-mail and password; balances are kept per currency; purchases charge their
// price and fail for want of funds; coupons and containers are what the host registers through
// PlayFabServer. Callbacks run at once. Every call before login fails with NotAuthenticated.
using System;
using System.Collections.Generic;
using System.Linq;
using PlayFab.ClientModels;

namespace PlayFab
{
    public enum PlayFabErrorCode
    {
        /// <summary>
        /// The members here are numbered 0, 1, 2 and on in the order written. In the SDK's enum,
        /// Success is 0 and the error codes start at 1000 (InvalidParams is 1000). Only the names
        /// match, so an int cast or a logged number differs from PlayFab's.
        /// </summary>
        Success, InvalidParams, AccountNotFound, AccountBanned, InvalidUsernameOrPassword,
        EmailAddressNotAvailable, NotAuthenticated, InsufficientFunds, CouponCodeNotFound,
        ItemNotFound, ContainerNotOwned
    }

    public class PlayFabError
    {
        public PlayFabErrorCode Error;
        public string ErrorMessage;
        public Dictionary<string, List<string>> ErrorDetails = new Dictionary<string, List<string>>();
    }

    public static class PlayFabSettings
    {
        public static string TitleId;
    }

    /// <summary>The stand-in server's own calls, for the host and tests.</summary>
    public static class PlayFabServer
    {
        internal class Account
        {
            public string Email, Password, Id;
            public readonly Dictionary<string, int> Balances = new Dictionary<string, int>();
            public readonly List<ItemInstance> Inventory = new List<ItemInstance>();
        }

        internal static readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        internal static readonly Dictionary<string, string> coupons = new Dictionary<string, string>();
        internal static readonly Dictionary<string, (Dictionary<string, int> currencies, string[] items)> containers =
            new Dictionary<string, (Dictionary<string, int>, string[])>();
        internal static Account current;
        internal static int nextInstance = 1;

        /// <summary>What a new account starts with, per currency.</summary>
        public static readonly Dictionary<string, int> InitialBalances = new Dictionary<string, int>();

        public static void RegisterCoupon(string code, string itemId) => coupons[code] = itemId;
        public static void RegisterContainer(string containerId, Dictionary<string, int> currencies, params string[] items) =>
            containers[containerId] = (currencies, items);
        public static void Logout() => current = null;
        public static void Reset()
        {
            accounts.Clear(); coupons.Clear(); containers.Clear(); InitialBalances.Clear();
            current = null;
        }

        internal static ItemInstance Grant(string itemId, string catalog)
        {
            var item = new ItemInstance { ItemId = itemId, CatalogVersion = catalog, ItemInstanceId = (nextInstance++).ToString("X8") };
            current.Inventory.Add(item);
            return item;
        }
    }

    public static class PlayFabClientAPI
    {
        public static bool IsClientLoggedIn() => PlayFabServer.current != null;

        static bool Fail(Action<PlayFabError> error, PlayFabErrorCode code, string message)
        {
            error?.Invoke(new PlayFabError { Error = code, ErrorMessage = message });
            return false;
        }

        static bool LoggedIn(Action<PlayFabError> error) =>
            IsClientLoggedIn() || Fail(error, PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method");

        public static void LoginWithEmailAddress(LoginWithEmailAddressRequest request, Action<LoginResult> success, Action<PlayFabError> error,
            object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            if (!PlayFabServer.accounts.TryGetValue(request.Email ?? "", out PlayFabServer.Account a))
            {
                Fail(error, PlayFabErrorCode.AccountNotFound, "User not found");
                return;
            }
            if (a.Password != request.Password)
            {
                Fail(error, PlayFabErrorCode.InvalidUsernameOrPassword, "Invalid email address or password");
                return;
            }
            PlayFabServer.current = a;
            success?.Invoke(new LoginResult { PlayFabId = a.Id, NewlyCreated = false });
        }

        public static void RegisterPlayFabUser(RegisterPlayFabUserRequest request, Action<RegisterPlayFabUserResult> success, Action<PlayFabError> error,
            object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            // Only a missing e-mail or a password under six characters is refused here. PlayFab
            // also refuses a password longer than 100 characters and checks the e-mail's form, so
            // an address like "abc" passes in this stub but not on PlayFab.
            if (string.IsNullOrEmpty(request.Email) || request.Password == null || request.Password.Length < 6)
            {
                var e = new PlayFabError { Error = PlayFabErrorCode.InvalidParams, ErrorMessage = "Invalid input parameters" };
                e.ErrorDetails[string.IsNullOrEmpty(request.Email) ? "Email" : "Password"] = new List<string> { "invalid" };
                error?.Invoke(e);
                return;
            }
            if (PlayFabServer.accounts.ContainsKey(request.Email))
            {
                Fail(error, PlayFabErrorCode.EmailAddressNotAvailable, "Email address not available");
                return;
            }
            var a = new PlayFabServer.Account { Email = request.Email, Password = request.Password, Id = (PlayFabServer.accounts.Count + 0x1000).ToString("X16") };
            foreach (var pair in PlayFabServer.InitialBalances) a.Balances[pair.Key] = pair.Value;
            PlayFabServer.accounts[request.Email] = a;
            PlayFabServer.current = a;
            success?.Invoke(new RegisterPlayFabUserResult { PlayFabId = a.Id });
        }

        public static void AddUserVirtualCurrency(AddUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> success, Action<PlayFabError> error,
            object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            if (!LoggedIn(error)) return;
            var balances = PlayFabServer.current.Balances;
            balances.TryGetValue(request.VirtualCurrency ?? "", out int balance);
            balances[request.VirtualCurrency ?? ""] = balance + request.Amount;
            success?.Invoke(new ModifyUserVirtualCurrencyResult { VirtualCurrency = request.VirtualCurrency, BalanceChange = request.Amount, Balance = balance + request.Amount });
        }

        public static void GetUserInventory(GetUserInventoryRequest request, Action<GetUserInventoryResult> success, Action<PlayFabError> error,
            object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            if (!LoggedIn(error)) return;
            success?.Invoke(new GetUserInventoryResult
            {
                Inventory = PlayFabServer.current.Inventory.ToList(),
                VirtualCurrency = new Dictionary<string, int>(PlayFabServer.current.Balances)
            });
        }

        public static void PurchaseItem(PurchaseItemRequest request, Action<PurchaseItemResult> success, Action<PlayFabError> error,
            object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            if (!LoggedIn(error)) return;
            // No catalog is consulted here: any ItemId is granted at whatever Price the request
            // names. PlayFab looks the item up in the title's catalog and fails when the item is
            // absent or the price differs from the catalog's.
            var balances = PlayFabServer.current.Balances;
            balances.TryGetValue(request.VirtualCurrency ?? "", out int balance);
            if (balance < request.Price)
            {
                Fail(error, PlayFabErrorCode.InsufficientFunds, "Insufficient funds in " + request.VirtualCurrency);
                return;
            }
            balances[request.VirtualCurrency ?? ""] = balance - request.Price;
            ItemInstance item = PlayFabServer.Grant(request.ItemId, request.CatalogVersion);
            success?.Invoke(new PurchaseItemResult { Items = new List<ItemInstance> { item } });
        }

        public static void RedeemCoupon(RedeemCouponRequest request, Action<RedeemCouponResult> success, Action<PlayFabError> error,
            object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            if (!LoggedIn(error)) return;
            if (!PlayFabServer.coupons.TryGetValue(request.CouponCode ?? "", out string itemId))
            {
                Fail(error, PlayFabErrorCode.CouponCodeNotFound, "Coupon code not found");
                return;
            }
            PlayFabServer.coupons.Remove(request.CouponCode);
            ItemInstance item = PlayFabServer.Grant(itemId, request.CatalogVersion);
            success?.Invoke(new RedeemCouponResult { GrantedItems = new List<ItemInstance> { item } });
        }

        public static void UnlockContainerItem(UnlockContainerItemRequest request, Action<UnlockContainerItemResult> success, Action<PlayFabError> error,
            object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            if (!LoggedIn(error)) return;
            ItemInstance owned = PlayFabServer.current.Inventory.FirstOrDefault(i => i.ItemId == request.ContainerItemId);
            if (owned == null || !PlayFabServer.containers.TryGetValue(request.ContainerItemId, out var contents))
            {
                Fail(error, PlayFabErrorCode.ContainerNotOwned, "Container not owned or not a container");
                return;
            }
            PlayFabServer.current.Inventory.Remove(owned);
            var granted = contents.items.Select(id => PlayFabServer.Grant(id, request.CatalogVersion)).ToList();
            foreach (var pair in contents.currencies)
            {
                PlayFabServer.current.Balances.TryGetValue(pair.Key, out int b);
                PlayFabServer.current.Balances[pair.Key] = b + pair.Value;
            }
            success?.Invoke(new UnlockContainerItemResult
            {
                UnlockedItemInstanceId = owned.ItemInstanceId,
                GrantedItems = granted,
                VirtualCurrency = contents.currencies.ToDictionary(p => p.Key, p => (uint)p.Value)
            });
        }
    }
}

namespace PlayFab.SharedModels
{
    /// <summary>
    /// This class is empty in the stub. In the SDK, the result base carries the Request and the
    /// caller's CustomData, so the customData argument that every call here accepts is never handed
    /// back.
    /// </summary>
    public class PlayFabResultCommon { }
}

namespace PlayFab.ClientModels
{
    public class ItemInstance
    {
        public string ItemId, ItemInstanceId, CatalogVersion;
    }

    public class LoginWithEmailAddressRequest { public string TitleId, Email, Password; }
    public class LoginResult : SharedModels.PlayFabResultCommon { public string PlayFabId; public bool NewlyCreated; }
    public class RegisterPlayFabUserRequest { public string TitleId, Email, Password, Username; public bool? RequireBothUsernameAndEmail; }
    public class RegisterPlayFabUserResult : SharedModels.PlayFabResultCommon { public string PlayFabId; }
    public class AddUserVirtualCurrencyRequest { public string VirtualCurrency; public int Amount; }
    public class ModifyUserVirtualCurrencyResult : SharedModels.PlayFabResultCommon { public string VirtualCurrency; public int Balance, BalanceChange; }
    public class GetUserInventoryRequest { }
    public class GetUserInventoryResult : SharedModels.PlayFabResultCommon
    {
        public List<ItemInstance> Inventory;
        public Dictionary<string, int> VirtualCurrency;
    }
    public class PurchaseItemRequest { public string ItemId, VirtualCurrency, CatalogVersion; public int Price; }
    public class PurchaseItemResult : SharedModels.PlayFabResultCommon { public List<ItemInstance> Items; }
    public class RedeemCouponRequest { public string CouponCode, CatalogVersion; }
    public class RedeemCouponResult : SharedModels.PlayFabResultCommon { public List<ItemInstance> GrantedItems; }
    public class UnlockContainerItemRequest { public string ContainerItemId, CatalogVersion; }
    public class UnlockContainerItemResult : SharedModels.PlayFabResultCommon
    {
        public string UnlockedItemInstanceId;
        public List<ItemInstance> GrantedItems;
        public Dictionary<string, uint> VirtualCurrency;
    }
}
