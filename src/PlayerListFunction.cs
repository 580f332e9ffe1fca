/*
 * A single player row in the admin panel lists one player's name and ID. Its buttons either kick
 * that player or forward typed money and vehicle amounts to the local player's admin console.
 */
using UnityEngine;


using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

public class PlayerListFunction : MonoBehaviour
{
    public Text pLayerName;
    /// <summary>
    /// Photon player ID, set by the console when the row is built.
    /// </summary>
    public int PlayerID;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The master client may kick anyone but itself; an admin may kick any player.
    /// </summary>
    public void KickPlayer()
    {
        if (PhotonNetwork.isMasterClient && Manager.Instance.PlayerSetup.photonView.owner.ID != PlayerID)
        {
            KickPlayerReady();
        }
        else if (Manager.Instance.PlayerSetup.admin)
        {
            KickPlayerReady();
        }
    }

    public void KickPlayerReady()
    {
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("Player");

        foreach (GameObject gameObj in gameObjects)
        {
            Debug.Log("Player nane " + gameObj.name);

            PlayerOthers playerOthers = gameObj.GetComponent<PlayerOthers>();

            if (PlayerID == playerOthers.photonView.owner.ID && gameObj.gameObject != null)
            {
                // Admins can never be kicked; the search stops here.
                if (playerOthers.GetComponent<PlayerSetup>().admin)
                {
                    return;
                }

                // Removes this row, then asks the target's client to run its KickPlayer RPC.
                Destroy(gameObject);
                playerOthers.photonView.RPC("KickPlayer", PhotonPlayer.Find(PlayerID));
            }
        }
    }

    public void GiveMoney()
    {
        if (Manager.Instance.PlayerSetup.s_PlayerAdminConsole.MoneyForPlayerText.text != string.Empty)
        {
            int moneyPlayer;
            // Text that is not a whole number sends nothing.
            if (!int.TryParse(Manager.Instance.PlayerSetup.s_PlayerAdminConsole.MoneyForPlayerText.text.ToString(), out moneyPlayer))
                return;
            Manager.Instance.PlayerSetup.s_PlayerAdminConsole.GiveMoney(moneyPlayer, PlayerID);
        }
    }

    public void GiveVechile()
    {
        if (Manager.Instance.PlayerSetup.s_PlayerAdminConsole.ObjectForPlayerText.text != string.Empty)
        {
            string vechilesName = Manager.Instance.PlayerSetup.s_PlayerAdminConsole.ObjectForPlayerText.text;
            Manager.Instance.PlayerSetup.s_PlayerAdminConsole.GiveVechile(vechilesName, PlayerID);
        }
    }
}
