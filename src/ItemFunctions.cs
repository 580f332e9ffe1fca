/*
 * Marks a scene object as an item. It caches the optional sibling behaviours the object may carry
 * and holds the m_Take flag that the gravity gun sets while carrying it. Its two RPCs pass seat
 * enter and exit on to the Transport on the same object.
 */
using UnityEngine;

public class ItemFunctions : Photon.MonoBehaviour
{
    public bool m_Take;
    [HideInInspector]
    public SitDownItem s_SitDownItem;
    [HideInInspector]
    public OpenDoor s_OpenDoor;
    [HideInInspector]
    public CarFunction s_CarFunct;
    [HideInInspector]
    public HellicopterFunctions s_HellicopterFunct;
    [HideInInspector]
    public AirFunctions s_AirFunct;

    private void Awake()
    {
        // Each reference stays null when the object lacks that component.
        s_SitDownItem = GetComponent<SitDownItem>();
        s_OpenDoor = GetComponent<OpenDoor>();
        s_CarFunct = GetComponent<CarFunction>();
        s_HellicopterFunct = GetComponent<HellicopterFunctions>();
        s_AirFunct = GetComponent<AirFunctions>();
    }

    [PunRPC]
    public void SitDownVechile(string playerName)
    {
        GetComponent<Transport>().SitDownCar(playerName);
    }

    [PunRPC]
    public void ExitVechile(string playerName)
    {
        GetComponent<Transport>().ExitCar(playerName);
    }
}
