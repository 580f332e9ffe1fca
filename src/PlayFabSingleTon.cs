/*
 * Keeps one persistent instance that logs the player into PlayFab by email and raises the static
 * ActionPlayerConnected event after a successful login. In the Windows editor it logs in once on
 * Start with a fixed test email. Elsewhere, Update retries about every 15 seconds while Google
 * Play is connected and PlayFab isn't logged in, using the current Google Play account. Login and
 * registration call each other: a failed login with an email registers, and a successful
 * registration logs in again.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public class PlayFabSingleTon : MonoBehaviour
{
    public delegate void ConnectedAction();

    private const string PlayFabTitleId = "YOUR_PLAYFAB_TITLE_ID";

    public static event ConnectedAction ActionPlayerConnected;
    /// <summary>
    /// Starts at 15 so the first Update that sees the conditions already passes the threshold (15 +
    /// 0.016 &gt; 15).
    /// </summary>
    public float timer = 15;
    public static PlayFabSingleTon Instance
    {
        get;
        private set;
    }

    /// <summary>
    /// The first instance is kept and survives scene loads. Any later copy destroys its own
    /// GameObject, so Instance always points at the first one.
    /// </summary>
    void Awake()
    {
        // If there is an instance, and it's not me, delete myself.

        if (Instance == null)
        {
            Instance = this;
            Debug.Log("PlayFabSingleTon");
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        PlayFabSettings.TitleId = PlayFabTitleId;
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
           PlayFabLogin("editor.tester@example.com");
        }
    }

    public void PlayFabLogin(string email)
    {
        var request = new LoginWithEmailAddressRequest {TitleId = PlayFabTitleId, Email = email, Password = "123456" };
        PlayFabClientAPI.LoginWithEmailAddress(
            request,

       (result) =>
           {
               Debug.Log("Got PlayFabID: " + result.PlayFabId);
               // The ID display is optional and filled only when a PlayFabManager instance exists.
               if (PlayFabManager.Instance != null)
               {
                   PlayFabManager.Instance.PlayFabIdTest = result.PlayFabId;
                   PlayFabManager.Instance.PlayFabID.text = "ID " + PlayFabManager.Instance.PlayFabIdTest;
                   Debug.Log("Got PlayFabID: ID :" + result.PlayFabId);
               }

               // A newly created account also goes through RegisterPlayFabAccount. If that
               // registration succeeds it logs in again, which raises the event a second time.
               if (result.NewlyCreated)
               {
                   Debug.Log("(new account)");
                   RegisterPlayFabAccount(email);
                   // The event is invoked directly, so it needs at least one subscriber, such as
                   // an enabled PlayFabShop.
                   ActionPlayerConnected();
               }
               else
               {
                   Debug.Log("(existing account)");
                   ActionPlayerConnected();
               }
           },

       (error) =>
           {
               // Any login failure with a non-empty email tries registration, which on success
               // retries the login.
               if (email != string.Empty)
               {
                   RegisterPlayFabAccount(email);
               }
               Debug.Log("Error logging in player with custom ID:");
               Debug.Log("eror" + error.ErrorMessage);
           });
    }

    void RegisterPlayFabAccount(string email)
    {
        var request = new RegisterPlayFabUserRequest {TitleId = PlayFabTitleId, Email = email, Password = "123456",RequireBothUsernameAndEmail=false };
       PlayFabClientAPI.RegisterPlayFabUser(request,
           (result) =>
           {
               Debug.Log("Registering Playfab User was successful!");
               PlayFabLogin(email);
           },
       (errorCall) =>
       {
           Debug.Log("There was an error Registering Playfab User! The error is: '" + errorCall.Error + "'!");
       });
    }

    void Update()
    {
        timer += Time.deltaTime;
        // Resetting timer to 0 spaces attempts at least 15 seconds apart while the
        // connected-but-logged-out state lasts.
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED && !PlayFabClientAPI.IsClientLoggedIn() && timer > 15)
        {
            timer = 0;
            PlayFabLogin(SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.currentAccount);
        }
    }
}
