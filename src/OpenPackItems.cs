/*
 * Opens a pack's scroll panel when the player owns the pack or it is free, and otherwise posts a
 * localized "not owned" error to chat through Manager. Ownership means only that the namePack key
 * exists in ObscuredPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

public class OpenPackItems : MonoBehaviour
{
    public ObscuredString namePack;


    public GameObject OpenSrocl;
    public GameObject[] CloseScrols;
    public bool free;

    void Start()
    {
    }

    void Update()
    {
        
    }

    public void OpenPack()
    {
        if (ObscuredPrefs.HasKey(namePack) || free)
        {
            // The other scroll panels are hidden before this one is shown.
            for (int i = 0; i < CloseScrols.Length; i++)
            {
                CloseScrols[i].SetActive(false);
            }

            OpenSrocl.SetActive(true);
        }
        else
        {
            if(LocalManager.Instance.language == LocalManager.LangType.en )
            {
                Manager.Instance.ChatMessage("ERROR ", "You don't have it", false, false, false);
            }
            // Languages other than en and ru post no message.
            if (LocalManager.Instance.language == LocalManager.LangType.ru)
            {
                Manager.Instance.ChatMessage("ERROR ", "У вас его нет", false, false, false);
            }
        }
    }
}
