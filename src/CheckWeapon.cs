/*
 * Keeps this object active only if a key formed from m_NameWeapon plus a 0-based number holds 1.
 * Example: with count 2 it checks name0 and then name1, stopping at the first owned one; with
 * count 0 nothing is changed.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CheckWeapon : MonoBehaviour {

    public ObscuredString m_NameWeapon;
    public int count;

	// Use this for initialization
	void Start () {
        for (int i = 0; i < count; i++)
        {
            Debug.Log((string)m_NameWeapon + i);
            if (ObscuredPrefs.HasKey((string)m_NameWeapon + i))
            {
                int CheckWeapon = ObscuredPrefs.GetInt((string)m_NameWeapon + i);
                // A missing key or any value other than 1 deactivates the object, but the loop
                // goes on, so a later key holding 1 can still reactivate it.
                if (CheckWeapon != 1)
                {
                    gameObject.SetActive(false);
                }
                else
                {
                    gameObject.SetActive(true);
                    return;
                }
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
