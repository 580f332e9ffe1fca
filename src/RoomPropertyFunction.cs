/*
 * Static helpers that read and write values shared through the current Photon room's custom
 * properties. Each getter checks for its key, unboxes the stored value and falls back to a default
 * if the key is absent. Each add or remove reads the current value through its getter and writes
 * that value plus or minus one with SetCustomProperties. Every method dereferences
 * PhotonNetwork.room, so they may only be called while in a room.
 */
using UnityEngine;
using System.Collections;

public class RoomPropertyFunction : MonoBehaviour {
	/// <summary>
	/// Defaults to 0 when "CurrentProps" is absent. The (int) unbox throws if the stored value is
	/// not an int.
	/// </summary>
	public static int GetItemScore(){
		int countRocket=0;
		if(PhotonNetwork.room.customProperties.ContainsKey("CurrentProps"))
       {
          countRocket=(int)PhotonNetwork.room.customProperties["CurrentProps"];
		   return countRocket;
        }
		return countRocket;
    }
		/// <summary>
		/// The new value comes from the locally cached properties: with no key set, GetItemScore
		/// gives 0 and this writes 1.
		/// </summary>
		public static void AddItemScore(){
		int AddValue=GetItemScore()+1;
		ExitGames.Client.Photon.Hashtable roomPropsToSet = new ExitGames.Client.Photon.Hashtable();
        roomPropsToSet.Add("CurrentProps", AddValue);
        PhotonNetwork.room.SetCustomProperties(roomPropsToSet);

    }
		/// <summary>
		/// With no key set this writes -1, because the item score defaults to 0.
		/// </summary>
		public static void RemoveItemScore(){
		int AddValue=GetItemScore()-1;
		ExitGames.Client.Photon.Hashtable roomPropsToSet = new ExitGames.Client.Photon.Hashtable();
        roomPropsToSet.Add("CurrentProps", AddValue);
        PhotonNetwork.room.SetCustomProperties(roomPropsToSet);

    }
		/// <summary>
		/// Game mode is kept under "C1" and defaults to 1. ServerInfo.JoinRoom reads the same key.
		/// </summary>
		public static int GetGameMode()
	{
		int C1=1;

		if(PhotonNetwork.room.customProperties.ContainsKey("C1"))
		{
			C1=(int)PhotonNetwork.room.customProperties["C1"];
			return C1;

		}
		return C1;
	}
		/// <summary>
		/// Defaults to 1 when "TimeDay" is absent.
		/// </summary>
		public static int GetGameTimeDay()
	{
		int C1=1;
	
		if(PhotonNetwork.room.customProperties.ContainsKey("TimeDay"))
		{
			C1=(int)PhotonNetwork.room.customProperties["TimeDay"];
			return C1;
	
		}
		return C1;
	}
	/// <summary>
	/// Map index is kept under "C0" and defaults to 1.
	/// </summary>
	public static int GetGameMap()
	{

		int C0=1;
		if(PhotonNetwork.room.customProperties.ContainsKey("C0"))
		{
			C0=(int)PhotonNetwork.room.customProperties["C0"];

			return C0;
		}

		return C0;
	}
	/// <summary>
	/// Sends only this key, so other room properties stay untouched.
	/// </summary>
	public static void SetFriendlyFire(bool active)
	{
		ExitGames.Client.Photon.Hashtable roomPropsToSet = new ExitGames.Client.Photon.Hashtable();
		roomPropsToSet.Add("FriendlyFire", active);
		PhotonNetwork.room.SetCustomProperties(roomPropsToSet);
	}
	/// <summary>
	/// Friendly fire counts as on until a value has been set.
	/// </summary>
	public static bool GetFriendlyFire(){

		bool FriendlyFire =true;
		if(PhotonNetwork.room.customProperties.ContainsKey("FriendlyFire"))
		{
			FriendlyFire=(bool)PhotonNetwork.room.customProperties["FriendlyFire"];
			 return FriendlyFire;
		}
		// Logged only on the default path. A stored value returns before this line.
		Debug.Log("FriendlyFire "+FriendlyFire);
        return FriendlyFire;
	
		
	}
	/// <summary>
	/// The key is spelled "Buildin" and must match GetBuilding exactly.
	/// </summary>
	public static void SetBuilding(bool active)
	{
		ExitGames.Client.Photon.Hashtable roomPropsToSet = new ExitGames.Client.Photon.Hashtable();
		roomPropsToSet.Add("Buildin", active);
		PhotonNetwork.room.SetCustomProperties(roomPropsToSet);
	}
	public static bool GetBuilding(){
		
		bool CanBuilding =true;
		if(PhotonNetwork.room.customProperties.ContainsKey("Buildin"))
		{
			CanBuilding=(bool)PhotonNetwork.room.customProperties["Buildin"];
			return CanBuilding;
		}
		return CanBuilding;
	}
	/// <summary>
	/// The mob count defaults to 1, so with no key set this writes 2.
	/// </summary>
	public static void AddMobCount(){
		int AddValue=GetCountMobs()+1;
		ExitGames.Client.Photon.Hashtable roomPropsToSet = new ExitGames.Client.Photon.Hashtable();
		roomPropsToSet.Add("CurrentMobs", AddValue);
		PhotonNetwork.room.SetCustomProperties(roomPropsToSet);
		
	}
	/// <summary>
	/// With no key set the default of 1 gives 0 here.
	/// </summary>
	public static void RemoveMobCount(){
		int AddValue=GetCountMobs()-1;
		ExitGames.Client.Photon.Hashtable roomPropsToSet = new ExitGames.Client.Photon.Hashtable();
		roomPropsToSet.Add("CurrentMobs", AddValue);
		PhotonNetwork.room.SetCustomProperties(roomPropsToSet);
		
	}
	/// <summary>
	/// Shared default for both mob add and remove, and also what callers see before any write.
	/// </summary>
	public static int GetCountMobs(){
		int countMobs=1;
		if(PhotonNetwork.room.customProperties.ContainsKey("CurrentMobs"))
		{
			countMobs=(int)PhotonNetwork.room.customProperties["CurrentMobs"];
			return countMobs;
		}
		return countMobs;
	}
	/// <summary>
	/// With no key set the wave defaults to 1, so this writes 2.
	/// </summary>
	public static void AddWaveCount(){
		int AddValue=GetCurrentWave()+1;
		ExitGames.Client.Photon.Hashtable roomPropsToSet = new ExitGames.Client.Photon.Hashtable();
		roomPropsToSet.Add("CurrentWave", AddValue);
		PhotonNetwork.room.SetCustomProperties(roomPropsToSet);
		
	}
	/// <summary>
	/// This is not clamped, so it can write 0 or negative waves.
	/// </summary>
	public static void RemoveWaveCount(){
		int AddValue=GetCurrentWave()-1;
		ExitGames.Client.Photon.Hashtable roomPropsToSet = new ExitGames.Client.Photon.Hashtable();
		roomPropsToSet.Add("CurrentWave", AddValue);
		PhotonNetwork.room.SetCustomProperties(roomPropsToSet);
		
	}
	/// <summary>
	/// The default of 1 means the first wave needs no property to be set.
	/// </summary>
	public static int GetCurrentWave(){
		int CurrentWave=1;
		if(PhotonNetwork.room.customProperties.ContainsKey("CurrentWave"))
		{
			CurrentWave=(int)PhotonNetwork.room.customProperties["CurrentWave"];
			return CurrentWave;
		}
		return CurrentWave;
	}
}
