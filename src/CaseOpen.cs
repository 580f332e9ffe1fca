/*
 * Sells and opens cases: StartSimulate either plays a rewarded video for case 0 or buys the chosen
 * case through PlayFab with virtual currency. A finished video or a successful purchase calls
 * StatCase, which spawns the matching box prefab under the centre holder and tells CaseScript
 * which case was opened. PurshcaeObj serves as a busy indicator, shown when a request starts and
 * hidden on each failure or success.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class CaseOpen : MonoBehaviour, IRewardedVideoAdListener
{
    public GameObject CENTRBOX;
    public GameObject[] Boxes;
    public GameObject OtherIcon;
    public Camera m_Camera;
    private ObscuredInt currentCase;
    public CaseScript CaseScript;
    private bool open;
    private bool start;
    public GameObject objectGet;
    private Simulate m_simulate;
    [HideInInspector]
    public GameObject spawnCase;
    public GameObject PurshcaeObj;
    
    private void Awake(){

    }

    private void Update()
    {

    }

    public void StartSimulate(int number){
        PurshcaeObj.SetActive(true);
        // Each index maps to a catalog item, currency code and price, and is passed on as the box
        // prefab index, so Boxes must hold at least six entries.
        switch (number) {
            case 0:
               
                // With no rewarded video loaded, the indicator is hidden and nothing else happens;
                // otherwise the reward arrives through onRewardedVideoFinished.
                if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO)){
                    Appodeal.setRewardedVideoCallbacks(this);
                    Appodeal.show(Appodeal.REWARDED_VIDEO);
                }else{
                    PurshcaeObj.SetActive(false);
                }
                
                break;
            case 1:
                PurchaItemСase("SC", 15000, "CaseTwo", "Car", 1);
                break;
            case 2:
                PurchaItemСase("SC", 40000, "CaseThree", "Car", 2);
                break;

            case 3:
                PurchaItemСase("CR", 25, "CaseFour", "Car", 3);
                break;
            case 4:
                
                PurchaItemСase("CR", 75, "CaseFive", "Car", 4);
                break;
            case 5:
                PurchaItemСase("CR", 100, "CaseSix", "Car", 5);
                break;
        }
    }

    public void InstanseWonItem(string wonItem){

    }

    public void StatCase(int number){
        open = true;
        OtherIcon.SetActive(false);
        PurshcaeObj.SetActive(false);
        // Spawned at the centre's world position, then parented and scaled to twice unit size in
        // local space.
        objectGet = Instantiate(Boxes[number], CENTRBOX.transform.position, Quaternion.identity) as GameObject;
		objectGet.transform.SetParent(CENTRBOX.transform);
		objectGet.transform.localScale = Vector3.one * 2;
        CaseScript.caseBttn(number);
        spawnCase = objectGet;
    }

    IEnumerator IEOpenCase(int number){
        
        yield return new WaitForSeconds(0.1f);
        while (Boxes[number].transform.position != CENTRBOX.transform.position)
        {
            
            yield return new WaitForSeconds(0.1f);
            if (start) {
                Debug.Log("DAS");
                CaseScript.caseBttn(number);
                break;
            }

        }

    }

    void PurchaItemСase(string VirtualCurrency, int Money, string itemID, string catalogVersion,int numberCase){
        // Without a logged-in client no request is sent and the indicator is hidden.
        if (PlayFab.PlayFabClientAPI.IsClientLoggedIn() == false){
           
            PurshcaeObj.SetActive(false);
            return;
        }
        var request = new PurchaseItemRequest();
        request.ItemId = itemID;
        request.VirtualCurrency = VirtualCurrency;
        request.Price = Money;
        request.CatalogVersion = catalogVersion;
        // On success the box is spawned and the currency display refreshed for the currency just
        // spent; errors go to the shared PlayFab error handler.
        PlayFabClientAPI.PurchaseItem(request, (result) => {

            Debug.Log("Сase  success");
             
            PurshcaeObj.SetActive(false);
            StatCase(numberCase);
            Shops.Instance.m_PlayFabShop.ShowVirtualCurrency(request.VirtualCurrency);
            return;

        }, ((errorCall)=> {
            PlayFabFunction.OnPlayFabError(errorCall);
            PurshcaeObj.SetActive(false);
            return;
        }), null, null);
    }
    public void onRewardedVideoLoaded(){
        print("Video loaded");
    }

    public void onRewardedVideoFailedToLoad(){
        print("Video failed");
    }

    public void onRewardedVideoShown(){
        print("Video shown");
    }

    public void onRewardedVideoClosed(){
        
    }

    /// <summary>
    /// A finished video always opens box 0, whatever the amount or name.
    /// </summary>
    public void onRewardedVideoFinished(int amount, string name){
        
         StatCase(0);
       
    }

    private delegate void Simulate(int number);
   
}
