/*
 * Hides vehicle entries the player does not own, based on flags stored in ObscuredPrefs. Each
 * array element is matched to a 1-based key such as "Car1" for Cars[0]. An entry stays in its
 * current state only if its key exists and holds 1; a missing key or any other value deactivates
 * it.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CheckForHave : MonoBehaviour {

    public GameObject[] Cars;
    public GameObject[] Helis;
    public GameObject[] Bikes;
    public GameObject[] AirCraft;

    void Start()
    {
        // The loop runs from 1 to Length so the key number is one ahead of the array index.
        // Example: a Cars array of 3 checks Car1, Car2 and Car3.
        for (int i = 1; i < Cars.Length + 1; i++)
        {
            if (ObscuredPrefs.HasKey("Car" + i))
            {
                if (ObscuredPrefs.GetInt("Car" + i) != 1)
                {
                    Cars[i - 1].SetActive(false);
                }
            }
            else { Cars[i - 1].SetActive(false); }
        }

        for (int i = 1; i < Bikes.Length + 1; i++)
        {
            if (ObscuredPrefs.HasKey("Bike" + i))
            {
                if (ObscuredPrefs.GetInt("Bike" + i) != 1)
                {
                    Bikes[i - 1].SetActive(false);
                }
            }
            else { Bikes[i - 1].SetActive(false); }
        }

        for (int i = 1; i < Helis.Length + 1; i++)
        {
            if (ObscuredPrefs.HasKey("Helicopter" + i))
            {
                if (ObscuredPrefs.GetInt("Helicopter" + i) != 1)
                {
                    Helis[i - 1].SetActive(false);
                }
            }
            else { Helis[i - 1].SetActive(false); }
        }

        for (int i = 1; i < AirCraft.Length + 1; i++)
        {
            if (ObscuredPrefs.HasKey("AirCraft" + i))
            {
                if (ObscuredPrefs.GetInt("AirCraft" + i) != 1)
                {
                    AirCraft[i - 1].SetActive(false);
                }
            }
            else { AirCraft[i - 1].SetActive(false); }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
