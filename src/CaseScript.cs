/*
 * Runs a case-opening roll: builds a strip of 70 random prize tiles, slows it to a stop, grants
 * the tile under a fixed marker through PlayFab, then shows that prize as a 3D object. caseBttn
 * fills the strip with the odds table for the chosen case and picks a random deceleration. Update
 * eases scrollSpeed to zero and raycasts upward to find the tile under the marker, playing a tick
 * per tile and one drop sound at the stop. When the roll has stopped, it awards money or calls
 * PurchaseItem. FinishCase then spawns the prize model, and RefreshAll destroys everything and
 * resets the shared flags for the next roll.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PlayFab.ClientModels;
using PlayFab;
using CodeStage.AntiCheat.ObscuredTypes;

public class CaseScript : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it stays null until this component has started, and the last instance
    /// to start wins.
    /// </summary>
    public static CaseScript Instance { get; private set; }

    /// <summary>
    /// Gates all of Update; set by caseBttn and cleared only by RefreshAll.
    /// </summary>
    public bool openCase;
    /// <summary>
    /// Slot meaning follows the Simulate methods: 0 common, 1 rare, 2 mythical, 3 legendary, 4
    /// immortal, 5 money. So the array needs at least six entries.
    /// </summary>
    public WeaponCaseItem[] prefabs;
    /// <summary>
    /// Parent of the spawned tiles; RefreshAll and FinishCase put its anchored position back to
    /// (-250, -90).
    /// </summary>
    public GameObject sp;
    public GameObject MenuCase;
    public WSprites Items;
    /// <summary>
    /// Tiles of the current strip; cleared at the start of each Simulate method and destroyed one
    /// by one in RefreshAll.
    /// </summary>
    public List<WeaponCaseItem> itemList;
    /// <summary>
    /// Indexed in step with prefabs; its sprite is set just before the matching prefab is cloned.
    /// </summary>
    public Image[] prefabsImages;
    public Image finalDrop;
    /// <summary>
    /// Shown when a grant or purchase request answers, whether it succeeded or failed.
    /// </summary>
    public GameObject dropPan;

    /// <summary>
    /// Set by caseBttn and only written to the log in FinishCase.
    /// </summary>
    private int currentCase;
    private AudioSource _as;
    /// <summary>
    /// Used as ac[0] for the per-tile tick, ac[1] for a plain drop, and ac[2] for a drop on a Red
    /// or Yellow tagged tile.
    /// </summary>
    public AudioClip[] ac;
    private bool wasPlayed;
    private bool wasPlayedDrop;
    /// <summary>
    /// Name of the tile that last played the tick, so the tick is not repeated while the same tile
    /// stays under the marker.
    /// </summary>
    private string Index;
    public GameObject ObjForRaycast;
    /// <summary>
    /// Prize models, matched to a won item by GameObject name equal to its NameItem.
    /// </summary>
    public GameObject[] CaseFirstObject1;
    /// <summary>
    /// Money models, matched by GameObject name equal to the currency code text.
    /// </summary>
    public GameObject[] CaseFirstMoney1;
    private GameObject spawnWonObject;
    /// <summary>
    /// Tile found under the marker at the stop; FinishCase reads it, so it must have been set by
    /// Update first.
    /// </summary>
    private WeaponCaseItem ObjectFindWon;
    /// <summary>
    /// Guards the award so it runs once per roll even though scrollSpeed stays 0 for many frames.
    /// </summary>
    private bool isActive;
    private CaseOpen CaseOpen;

    /// <summary>
    /// Eased toward 0 each frame at velocity units per second. Example: from -2500 at velocity 375
    /// it reaches 0 after about 6.7 seconds.
    /// </summary>
    public float scrollSpeed = -20f;
    public float velocity = 3f;

    private void Start()
    {
        Instance = this;
        _as = gameObject.GetComponent<AudioSource>();
        CaseOpen = GetComponent<CaseOpen>();
    }

    // Update is called once per frame
    void Update()
    {
        if (openCase)
        {
            // MoveTowards lands exactly on 0 rather than overshooting, which is what makes the ==
            // 0 checks below reachable.
            scrollSpeed = Mathf.MoveTowards(scrollSpeed, 0, velocity * Time.deltaTime);

            // Casts from this object's position straight up; whatever tile collider sits there is
            // the tile under the marker.
            RaycastHit2D ray = Physics2D.Raycast(transform.position, Vector2.up);

            if (ray.collider != null)
            {
                // The roll has fully stopped: award once, then play the drop sound once.
                if (scrollSpeed == 0)
                {
                    // Needs the case object from CaseOpen; until it exists, the award waits while
                    // the drop sounds still play.
                    if (CaseOpen.objectGet != null && !isActive)
                    {
                        isActive = true;
                        Animator anim = CaseOpen.objectGet.GetComponent<Animator>();
                        anim.SetTrigger("Open");
                        MenuCase.SetActive(false);
                        // Assumes the hit collider belongs to a WeaponCaseItem tile.
                        ObjectFindWon = ray.transform.gameObject.GetComponent<WeaponCaseItem>();
                        if (ObjectFindWon.money)
                        {
                            string CurrentMoney = ObjectFindWon.wsMoney.virtualCurrency.ToString();
                            // Only the SC and CR codes pay out (4000 and 2); any other currency
                            // code grants nothing, although the flag is still consumed.
                            if(CurrentMoney == "SC")
                            { 
                                AddVirtualCurrency(CurrentMoney, 4000);
                            }
                            else if(CurrentMoney == "CR")
                            {
                                AddVirtualCurrency(CurrentMoney, 2);
                            }
                        }
                        else
                        {
                            // Item prizes go through a zero-price purchase in the FM currency,
                            // which first checks whether the item is already owned.
                            PurchaseItem("FM", 0, ObjectFindWon.wsItem.NameItem, ObjectFindWon.wsItem.catalogVersion.ToString());
                        }
                    }
                    if (!wasPlayedDrop)
                    {
                        // The two checks are exclusive through wasPlayedDrop: a tile tagged Red or
                        // Yellow gets ac[2], any other tile gets ac[1], and only one plays per
                        // roll.
                        if (ray.collider.gameObject.tag != "Red" && ray.collider.gameObject.tag != "Yellow")
                        {
                            _as.PlayOneShot(ac[1]);
                            wasPlayedDrop = true;
                        }
                    }
                    if (!wasPlayedDrop)
                    {
                        if (ray.collider.tag == "Red" || ray.collider.tag == "Yellow")
                        {
                            _as.PlayOneShot(ac[2]);
                            wasPlayedDrop = true;
                        }
                    }                    
                }
                else if (!wasPlayed)
                {
                    // While moving, each newly reached tile ticks once; its name is remembered in
                    // Index.
                    _as.PlayOneShot(ac[0]);
                    Index = ray.collider.gameObject.name;
                    wasPlayed = true;
                }

                // When a different tile arrives, this re-arms the tick so it plays on the
                // following frame.
                if (Index != ray.collider.gameObject.name)
                {
                    wasPlayed = false;
                }
            }
            else if(scrollSpeed == 0){ scrollSpeed = Mathf.MoveTowards(scrollSpeed, -40, 50 * velocity * Time.deltaTime); }
        }
    }

    /// <summary>
    /// Starts a roll for case 0 to 5. It returns silently if no PlayFab client is logged in. Any
    /// other number still opens the UI, but with an empty strip.
    /// </summary>
    public void caseBttn(int caseInt)
    {
		if (!PlayFab.PlayFabClientAPI.IsClientLoggedIn())
		{
			return;
		}
        openCase = true;
        sp.SetActive(true);
        MenuCase.SetActive(true);
        currentCase = caseInt;

        switch (caseInt)
        {
            case 0:
                SimulateCasesOne();
                break;

            case 1:
                SimulateCasesTwo();
                break;

            case 2:
                SimulateCasesThree();
                break;

            case 3:
                SimulateCasesFour();
                break;

            case 4:
                SimulateCasesFive();
                break;

            case 5:
                SimulateCasesSix();
                break;
        }
        // A larger velocity makes the strip stop sooner; the random 350 to 400 varies where it
        // lands.
        velocity = UnityEngine.Random.Range(350f, 400f);
    }

    /// <summary>
    /// Case 0 odds over rnd 0..999: money 651/1000, common 200, rare 100, mythical 49.
    /// </summary>
    void SimulateCasesOne()
    {
        itemList.Clear();
        for (int i = 0; i < 70; i++)
        {
            int rnd = UnityEngine.Random.Range(0, 1000);
            int index = 0;
            // The money branch is a separate if. For rnd <= 650 none of the following else-if arms
            // match, so index stays 5.
            if (rnd <= 650)
            {                
                index = 5;
                int randomSprite = UnityEngine.Random.Range(0, Items.Money.Length);
                // The prefab itself is edited before cloning, so the clone carries the chosen
                // sprite, currency or item.
                prefabsImages[index].sprite = Items.Money[randomSprite].MoneySprite;
                prefabs[index].wsMoney.virtualCurrency = Items.Money[randomSprite].virtualCurrency;
                prefabs[index].money = true;
            }
            if(rnd > 650 && rnd <= 850)
            {
                index = 0;
                int randomSprite = UnityEngine.Random.Range(0, Items.CommonItem.Length);
                prefabsImages[index].sprite = Items.CommonItem[randomSprite].WeaponSprite;
                prefabs[index].wsItem.catalogVersion = Items.CommonItem[randomSprite].catalogVersion;
                prefabs[index].wsItem.NameItem = Items.CommonItem[randomSprite].NameItem;
            }
            else if (rnd > 850 && rnd <= 950)
            {
                index = 1;
                int randomSprite = UnityEngine.Random.Range(0, Items.RareItem.Length);
                prefabsImages[index].sprite = Items.RareItem[randomSprite].WeaponSprite;
                prefabs[index].wsItem.catalogVersion = Items.RareItem[randomSprite].catalogVersion;
                prefabs[index].wsItem.NameItem = Items.RareItem[randomSprite].NameItem;
            }
            else if(rnd > 950 )
            {
                index = 2;
                int randomSprite = UnityEngine.Random.Range(0, Items.MythicalItem.Length);
                prefabsImages[index].sprite = Items.MythicalItem[randomSprite].WeaponSprite;
                prefabs[index].wsItem.catalogVersion = Items.MythicalItem[randomSprite].catalogVersion;
                prefabs[index].wsItem.NameItem = Items.MythicalItem[randomSprite].NameItem;
            }


            // The clone is made at the origin and then parented under sp. Scale is reset to 1 and
            // the loop number is added to its name so the tick logic can tell the tiles apart.
            WeaponCaseItem item = Instantiate(prefabs[index], new Vector2(0, 0), Quaternion.identity) as WeaponCaseItem;
            item.transform.SetParent(sp.transform);
            item.transform.localScale = new Vector2(1, 1);
            item.name = item.name + i.ToString();

            itemList.Add(item);
        }
    }
    /// <summary>
    /// Case 1 odds: money 251/1000, common 400, rare 200, mythical 149.
    /// </summary>
    void SimulateCasesTwo()
    {
        itemList.Clear();
        for (int i = 0; i < 70; i++)
        {
            int rnd = UnityEngine.Random.Range(0, 1000);
            int index = 0;
            if (rnd <= 250)
            {
                index = 5;
                int randomSprite = UnityEngine.Random.Range(0, Items.Money.Length);
                prefabsImages[index].sprite = Items.Money[randomSprite].MoneySprite;
                prefabs[index].wsMoney.virtualCurrency = Items.Money[randomSprite].virtualCurrency;
                prefabs[index].money = true;
            }
            if (rnd > 250 && rnd <= 650)
            {
                index = 0;
                int randomSprite = UnityEngine.Random.Range(0, Items.CommonItem.Length);
                prefabsImages[index].sprite = Items.CommonItem[randomSprite].WeaponSprite;
                prefabs[index].wsItem.catalogVersion = Items.CommonItem[randomSprite].catalogVersion;
                prefabs[index].wsItem.NameItem = Items.CommonItem[randomSprite].NameItem;
            }
            else if (rnd > 650 && rnd <= 850)
            {
                index = 1;
                int randomSprite = UnityEngine.Random.Range(0, Items.RareItem.Length);
                prefabsImages[index].sprite = Items.RareItem[randomSprite].WeaponSprite;
                prefabs[index].wsItem.catalogVersion = Items.RareItem[randomSprite].catalogVersion;
                prefabs[index].wsItem.NameItem = Items.RareItem[randomSprite].NameItem;
            }
            else if (rnd > 850)
            {
                index = 2;
                int randomSprite = UnityEngine.Random.Range(0, Items.MythicalItem.Length);
                prefabsImages[index].sprite = Items.MythicalItem[randomSprite].WeaponSprite;
                prefabs[index].wsItem.catalogVersion = Items.MythicalItem[randomSprite].catalogVersion;
                prefabs[index].wsItem.NameItem = Items.MythicalItem[randomSprite].NameItem;
            }
            WeaponCaseItem item = Instantiate(prefabs[index], new Vector2(0, 0), Quaternion.identity) as WeaponCaseItem;
            item.transform.SetParent(sp.transform);
            item.transform.localScale = new Vector2(1, 1);
            item.name = item.name + i.ToString();

            itemList.Add(item);
        }
    }
    /// <summary>
    /// Case 2 has no money tiles: common 251/1000, rare 650, mythical 99.
    /// </summary>
    void SimulateCasesThree()
    {
        itemList.Clear();
        for (int i = 0; i < 70; i++)
        {
            int rnd = UnityEngine.Random.Range(0, 1000);
            int index = 0;
            if (rnd <= 250)
            {
                index = 0;
                int randomSprite = UnityEngine.Random.Range(0, Items.CommonItem.Length);
                prefabsImages[index].sprite = Items.CommonItem[randomSprite].WeaponSprite;
                prefabs[index].wsItem.catalogVersion = Items.CommonItem[randomSprite].catalogVersion;
                prefabs[index].wsItem.NameItem = Items.CommonItem[randomSprite].NameItem;
            }
            else if (rnd > 250 && rnd <= 900)
            {
                index = 1;
                int randomSprite = UnityEngine.Random.Range(0, Items.RareItem.Length);
                prefabsImages[index].sprite = Items.RareItem[randomSprite].WeaponSprite;
                prefabs[index].wsItem.catalogVersion = Items.RareItem[randomSprite].catalogVersion;
                prefabs[index].wsItem.NameItem = Items.RareItem[randomSprite].NameItem;
            }
            else if (rnd > 900)
            {
                index = 2;
                int randomSprite = UnityEngine.Random.Range(0, Items.MythicalItem.Length);
                prefabsImages[index].sprite = Items.MythicalItem[randomSprite].WeaponSprite;
                prefabs[index].wsItem.catalogVersion = Items.MythicalItem[randomSprite].catalogVersion;
                prefabs[index].wsItem.NameItem = Items.MythicalItem[randomSprite].NameItem;
            }
            WeaponCaseItem item = Instantiate(prefabs[index], new Vector2(0, 0), Quaternion.identity) as WeaponCaseItem;
            item.transform.SetParent(sp.transform);
            item.transform.localScale = new Vector2(1, 1);
            item.name = item.name + i.ToString();

            itemList.Add(item);
        }
    }
    /// <summary>
    /// Case 3 odds: common 101/1000, rare 150, mythical 600, legendary 149.
    /// </summary>
    void SimulateCasesFour()
    {
        itemList.Clear();
        for (int i = 0; i < 70; i++)
        {
            int rnd = UnityEngine.Random.Range(0, 1000);
            int index = 0;
            if (rnd <= 100)
            {
                index = 0;
                int randomSprite = UnityEngine.Random.Range(0, Items.CommonItem.Length);
                prefabsImages[index].sprite = Items.CommonItem[randomSprite].WeaponSprite;
                prefabs[index].wsItem.catalogVersion = Items.CommonItem[randomSprite].catalogVersion;
                prefabs[index].wsItem.NameItem = Items.CommonItem[randomSprite].NameItem;
            }
            else if (rnd > 100 && rnd <= 250)
            {
                index = 1;
                int randomSprite = UnityEngine.Random.Range(0, Items.RareItem.Length);
                prefabsImages[index].sprite = Items.RareItem[randomSprite].WeaponSprite;
                prefabs[index].wsItem.catalogVersion = Items.RareItem[randomSprite].catalogVersion;
                prefabs[index].wsItem.NameItem = Items.RareItem[randomSprite].NameItem;
            }
            else if (rnd > 250 && rnd <= 850)
            {
                index = 2;
                int randomSprite = UnityEngine.Random.Range(0, Items.MythicalItem.Length);
                prefabsImages[index].sprite = Items.MythicalItem[randomSprite].WeaponSprite;
                prefabs[index].wsItem.catalogVersion = Items.MythicalItem[randomSprite].catalogVersion;
                prefabs[index].wsItem.NameItem = Items.MythicalItem[randomSprite].NameItem;
            }
            else if (rnd > 850)
            {
                index = 3;
                Debug.Log("Legendary");
                int randomSprite = UnityEngine.Random.Range(0, Items.LegendaryItem.Length);
                prefabsImages[index].sprite = Items.LegendaryItem[randomSprite].WeaponSprite;
                prefabs[index].wsItem.catalogVersion = Items.LegendaryItem[randomSprite].catalogVersion;
                prefabs[index].wsItem.NameItem = Items.LegendaryItem[randomSprite].NameItem;
            }
            WeaponCaseItem item = Instantiate(prefabs[index], new Vector2(0, 0), Quaternion.identity) as WeaponCaseItem;
            item.transform.SetParent(sp.transform);
            item.transform.localScale = new Vector2(1, 1);
            item.name = item.name + i.ToString();

            itemList.Add(item);
        }
    }
    /// <summary>
    /// Case 4 odds: common 101/1000, rare 150, mythical 250, legendary 499.
    /// </summary>
    void SimulateCasesFive()
    {
        itemList.Clear();
        for (int i = 0; i < 70; i++)
        {
            int rnd = UnityEngine.Random.Range(0, 1000);
            int index = 0;
            if (rnd <= 100)
            {
                index = 0;
                int randomSprite = UnityEngine.Random.Range(0, Items.CommonItem.Length);
                prefabsImages[index].sprite = Items.CommonItem[randomSprite].WeaponSprite;
                prefabs[index].wsItem.catalogVersion = Items.CommonItem[randomSprite].catalogVersion;
                prefabs[index].wsItem.NameItem = Items.CommonItem[randomSprite].NameItem;
            }
            else if (rnd > 100 && rnd <= 250)
            {
                index = 1;
                int randomSprite = UnityEngine.Random.Range(0, Items.RareItem.Length);
                prefabsImages[index].sprite = Items.RareItem[randomSprite].WeaponSprite;
                prefabs[index].wsItem.catalogVersion = Items.RareItem[randomSprite].catalogVersion;
                prefabs[index].wsItem.NameItem = Items.RareItem[randomSprite].NameItem;
            }
            else if (rnd > 250 && rnd <= 500)
            {
                index = 2;
                int randomSprite = UnityEngine.Random.Range(0, Items.MythicalItem.Length);
                prefabsImages[index].sprite = Items.MythicalItem[randomSprite].WeaponSprite;
                prefabs[index].wsItem.catalogVersion = Items.MythicalItem[randomSprite].catalogVersion;
                prefabs[index].wsItem.NameItem = Items.MythicalItem[randomSprite].NameItem;
            }
            else if (rnd > 500)
            {
                index = 3;
                Debug.Log("Legendary");
                int randomSprite = UnityEngine.Random.Range(0, Items.LegendaryItem.Length);
                prefabsImages[index].sprite = Items.LegendaryItem[randomSprite].WeaponSprite;
                prefabs[index].wsItem.catalogVersion = Items.LegendaryItem[randomSprite].catalogVersion;
                prefabs[index].wsItem.NameItem = Items.LegendaryItem[randomSprite].NameItem;
            }
            WeaponCaseItem item = Instantiate(prefabs[index], new Vector2(0, 0), Quaternion.identity) as WeaponCaseItem;
            item.transform.SetParent(sp.transform);
            item.transform.localScale = new Vector2(1, 1);
            item.name = item.name + i.ToString();

            itemList.Add(item);
        }
    }

    /// <summary>
    /// Case 5 odds: rare 51/1000, mythical 150, legendary 750, immortal 49; no common or money
    /// tiles.
    /// </summary>
    void SimulateCasesSix()
    {
        itemList.Clear();
        for (int i = 0; i < 70; i++)
        {
            int rnd = UnityEngine.Random.Range(0, 1000);
            int index = 0;
            if (rnd <= 50)
            {
                index = 1;
                int randomSprite = UnityEngine.Random.Range(0, Items.RareItem.Length);
                prefabsImages[index].sprite = Items.RareItem[randomSprite].WeaponSprite;
                prefabs[index].wsItem.catalogVersion = Items.RareItem[randomSprite].catalogVersion;
                prefabs[index].wsItem.NameItem = Items.RareItem[randomSprite].NameItem;
            }
            else if (rnd > 50 && rnd <= 200)
            {
                index = 2;
                int randomSprite = UnityEngine.Random.Range(0, Items.MythicalItem.Length);
                prefabsImages[index].sprite = Items.MythicalItem[randomSprite].WeaponSprite;
                prefabs[index].wsItem.catalogVersion = Items.MythicalItem[randomSprite].catalogVersion;
                prefabs[index].wsItem.NameItem = Items.MythicalItem[randomSprite].NameItem;
            }
            else if (rnd > 200 && rnd <= 950)
            {
                index = 3;
                Debug.Log("Legendary");
                int randomSprite = UnityEngine.Random.Range(0, Items.LegendaryItem.Length);
                prefabsImages[index].sprite = Items.LegendaryItem[randomSprite].WeaponSprite;
                prefabs[index].wsItem.catalogVersion = Items.LegendaryItem[randomSprite].catalogVersion;
                prefabs[index].wsItem.NameItem = Items.LegendaryItem[randomSprite].NameItem;
            }
            else if (rnd > 950)
            {
                index = 4;
                Debug.Log("Immortal");
                int randomSprite = UnityEngine.Random.Range(0, Items.ImmortalItem.Length);
                prefabsImages[index].sprite = Items.ImmortalItem[randomSprite].WeaponSprite;
                prefabs[index].wsItem.catalogVersion = Items.ImmortalItem[randomSprite].catalogVersion;
                prefabs[index].wsItem.NameItem = Items.ImmortalItem[randomSprite].NameItem;
            }

            WeaponCaseItem item = Instantiate(prefabs[index], new Vector2(0, 0), Quaternion.identity) as WeaponCaseItem;
            item.transform.SetParent(sp.transform);
            item.transform.localScale = new Vector2(1, 1);
            item.name = item.name + i.ToString();

            itemList.Add(item);
        }
    }

    /// <summary>
    /// Tears down a finished roll. It destroys the prize and case objects and every strip tile, and
    /// puts back the strip position, speed and all one-shot flags so caseBttn can start a fresh
    /// roll.
    /// </summary>
    public void RefreshAll()
    {
        Destroy(spawnWonObject);
        Destroy(CaseOpen.spawnCase);

        sp.GetComponent<RectTransform>().anchoredPosition = new Vector2(-250, -90);
        // Strip speed for the next roll restarts at -2500, far from 0, so the next roll
        // decelerates for several seconds.
        scrollSpeed = -2500;
        isActive = false;
        wasPlayed = false;
        wasPlayedDrop = false;
        openCase = false;
        if (itemList != null)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                Destroy(itemList[i].gameObject);
            }
        }
    }

    /// <summary>
    /// Shows the won prize model and then resets the strip position and speed; the award itself
    /// already happened in Update.
    /// </summary>
    public void FinishCase()
    {

        Debug.Log("Cuurent case " + currentCase);

        FinishFirstCase1();

        sp.GetComponent<RectTransform>().anchoredPosition = new Vector2(-250, -90);
        scrollSpeed = -2500;
    }

    /// <summary>
    /// Finds every model whose name matches the prize and spawns it under CaseOpen.CENTRBOX. If
    /// several match, all are spawned but spawnWonObject keeps only the last, so RefreshAll
    /// destroys only that one.
    /// </summary>
    void FinishFirstCase1()
    {
        if (!ObjectFindWon.money)
        {
            for (int i = 0; i < CaseFirstObject1.Length; i++)
            {
                if (CaseFirstObject1[i].gameObject.name == ObjectFindWon.wsItem.NameItem)
                {
                    GameObject _Obj = Instantiate(CaseFirstObject1[i].gameObject, Vector3.zero, Quaternion.identity) as GameObject;
                    _Obj.transform.SetParent(CaseOpen.CENTRBOX.transform);

                    ShopParamItems Item = CaseFirstObject1[i].GetComponent<ShopParamItems>();
                    // Position, rotation and scale are set per catalog category. A category other
                    // than these four keeps the scale and rotation it got from instantiation.
                    if (Item.catalogVersion == ShopParamItems.CatalogVersion.Car)
                    {
                        _Obj.transform.localPosition = new Vector3(0, 3, 0);
                        _Obj.transform.localRotation = Quaternion.Euler(0, 50, 0);
                        _Obj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    }
                    else if (Item.catalogVersion == ShopParamItems.CatalogVersion.Weapons)
                    {
                        _Obj.transform.localPosition = new Vector3(0, 3, 0);
                        _Obj.transform.localRotation = Quaternion.Euler(0, -50, 0);
                        _Obj.transform.localScale = new Vector3(3.5f, 3.5f, 3.5f);
                    }
                    else if (Item.catalogVersion == ShopParamItems.CatalogVersion.Bikes)
                    {
                        _Obj.transform.localPosition = new Vector3(0, 2, 0);
                        _Obj.transform.localRotation = Quaternion.Euler(0, 50, 0);
                        _Obj.transform.localScale = new Vector3(1, 1, 1);
                    }
                    else if (Item.catalogVersion == ShopParamItems.CatalogVersion.Helicopters)
                    {
                        _Obj.transform.localPosition = new Vector3(0, 3, 0);
                        _Obj.transform.localRotation = Quaternion.Euler(0, 50, 0);
                        _Obj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    }

                    spawnWonObject = _Obj;
                }
            }
        }
        else
        {
            // Money prizes are matched by the text of the currency enum, as in the payout branch
            // of Update.
            string CurrentMoney = ObjectFindWon.wsMoney.virtualCurrency.ToString();
            Debug.Log("MONEY " + CurrentMoney);
            for (int i = 0; i < CaseFirstMoney1.Length; i++)
            {
                if (CaseFirstMoney1[i].gameObject.name == CurrentMoney)
                {
                    Debug.Log("MOney");
                    GameObject _Obj = Instantiate(CaseFirstMoney1[i].gameObject, Vector3.zero, Quaternion.identity) as GameObject;
                    _Obj.transform.SetParent(CaseOpen.CENTRBOX.transform);
                    _Obj.transform.localPosition = new Vector3(0, 3, 0);
                    _Obj.transform.localRotation = Quaternion.Euler(0, 50, 0);
                    _Obj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    spawnWonObject = _Obj;
                }
            }
        }
    }

	/// <summary>
	/// Grants an item by purchase unless it is already owned. Without a login it hides the purchase
	/// object and stops. The inventory call is asynchronous, so the result arrives in a callback
	/// after this method returns.
	/// </summary>
	public void PurchaseItem(string VirtualCurrency, int Money, string itemID, string catalogVersion)
	{
		if (!PlayFab.PlayFabClientAPI.IsClientLoggedIn())
		{
			CaseOpen.PurshcaeObj.SetActive(false);
			return;
		}
        Debug.Log("ITEMID " + itemID);
        Debug.Log("IitemCatalog Version " + catalogVersion);
        Debug.Log("VirtualCurreny " + VirtualCurrency);
        bool CheckPurch = true;
        PlayFab.ClientModels.GetUserInventoryRequest request = new PlayFab.ClientModels.GetUserInventoryRequest();
		PlayFabClientAPI.GetUserInventory(request, result => 
		{
			for (int i = 0; i < result.Inventory.Count; i++)
			{
				// A duplicate item pays 3000 SC instead of buying it again.
				if (result.Inventory[i].ItemId == itemID)
				{
                    CheckPurch = false;
                    AddVirtualCurrency("SC", 3000);
                    return;
                }
			}
			print("Check 2 " + CheckPurch);
            // Reached only when no inventory entry has this ItemId.
            PurchaItemReady(VirtualCurrency, Money, itemID, catalogVersion);
            return;
		}, errorCall =>
		{
			print("error");
            CheckPurch = false;
            dropPan.SetActive(true);
			return;
		}, null, null);
    }
    /// <summary>
    /// Buys the item at the given currency and price. On success it stores the item ID in
    /// ObscuredPrefs with value 1, the value CheckForHave and CheckWeapon treat as owned when their
    /// key names match.
    /// </summary>
    void PurchaItemReady(string VirtualCurrency, int Money, string itemID, string catalogVersion)
    {
        PurchaseItemRequest request = new PurchaseItemRequest();
        request.ItemId = itemID;
        request.VirtualCurrency = VirtualCurrency;
        request.Price = Money;
        request.CatalogVersion = catalogVersion;

        PlayFabClientAPI.PurchaseItem(request, result => 
        {
            Debug.Log("Dummy Purchase success");
            ObscuredPrefs.SetInt(itemID, 1);
            dropPan.SetActive(true);
            return;
        }, errorCall =>
        {
            // Errors go to the shared PlayFab error handler, and the panel is still shown so the
            // flow can continue.
            PlayFabFunction.OnPlayFabError(errorCall);
            dropPan.SetActive(true);
            return;
        }, null, null);
    }

    /// <summary>
    /// Adds the amount to the player's balance for the given currency code. Without a login it
    /// hides the purchase object and does nothing else.
    /// </summary>
    public void AddVirtualCurrency(string VirtualCurrency, int Money)
    {
        if (!PlayFab.PlayFabClientAPI.IsClientLoggedIn())
        {
            CaseOpen.PurshcaeObj.SetActive(false);
            return;
        }

        AddUserVirtualCurrencyRequest request = new AddUserVirtualCurrencyRequest {
            VirtualCurrency = VirtualCurrency,
            Amount = Money
        };

        PlayFabClientAPI.AddUserVirtualCurrency(request, (result) => {
            dropPan.SetActive(true);
            // Refreshes the shop's balance display for this currency once the server has confirmed
            // the grant.
            Shops.Instance.m_PlayFabShop.ShowVirtualCurrency(request.VirtualCurrency);
        }, (error) => {         
            dropPan.SetActive(true);
            UnityEngine.Debug.Log("PVUELog - There was an error Adding User Virtual Currency (Client)! The error is: '" + error.Error + "'!");
        }, null, null);
    }
}
