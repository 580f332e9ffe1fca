/*
 * Scene singleton whose state is mostly static: the weapon skin array and time of day outlive the
 * instance. ChangeCurrentWeaponSkins stores the same array reference in both the static and
 * instance fields.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public class SavesAllFunctions : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so the last instance to wake wins.
	/// </summary>
	public static SavesAllFunctions Instance { get; private set; }
	public ObscuredInt [] weapons;
	public static ObscuredInt [] CurrentWeaponSkins;
	public static bool Local;
	public static int TimeDay;
	public void ChangeCurrentWeaponSkins(ObscuredInt [] skins)
	{
		// Both fields refer to one array, so changing an element through either field changes it
		// for both.
		CurrentWeaponSkins=skins;
		weapons=skins;
	}
	public ObscuredInt[] returnSkins(){
		return CurrentWeaponSkins;
	}
	
	public void ChangeTimeDay(int time)
	{
		
		TimeDay=time;
		
	}
	
	public int GetTimeDay()
	{
		return TimeDay;
	}
    void Awake() {
		Instance=this;
	}
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void PlayerDisconnect(){
		// This removes only this component. The GameObject and the static fields stay.
		Destroy (this);
	}
}
