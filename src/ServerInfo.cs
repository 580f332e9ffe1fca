/*
 * One entry in a room list. It holds the room's name, password and RoomInfo, and shows a
 * time-of-day icon. CheckJoinRoom sends password-protected rooms to a password menu. It prefers a
 * Lobby in the scene, otherwise the PhotonMultiplayer singleton, and hands it this entry so the
 * menu can call JoinRoom later. JoinRoom copies mode and map from the room properties before
 * joining.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
[System.Serializable]
public class TimeDay{
	public Sprite Morning;
	public Sprite Day;
	public Sprite Evening;
	public Sprite Night;
}
public class ServerInfo : MonoBehaviour {
	public Text NameServer;
	public Text playerNumber;
	public Text GameMode;
	public Text GameMap;
	public string name;
	public string Password=string.Empty;
	public GameObject PasswordImage;
	public RoomInfo GameRoomInfo;


	public Image TimeImageInfo;
	public TimeDay TimeDay;
	public void CheckJoinRoom()
	{
		// A non-empty password stores this entry on the handler and opens its password menu
		// instead of joining.
		if(Password!=string.Empty)
		{	
			Lobby lobby=FindObjectOfType<Lobby>();
			if(lobby!=null)
			{
				lobby.serverInfo=this;
				lobby._menupanel.PasswordMenu.SetActive(true);
				return;
			}
			PhotonMultiplayer.Instance.serverInfo=this;
			PhotonMultiplayer.Instance.PasswordMenu.SetActive(true);
		}
		else
		{JoinRoom();

		}
	}
	public void JoinRoom()
		{
		RoomInfo r=GameRoomInfo;
		// A full room is skipped with no message.
		if(r.playerCount!=r.maxPlayers)
		{

			// Clears the saved map to load before joining a listed room.
			ObscuredPrefs.SetString("LoadMap",string.Empty);
			Lobby lobby=FindObjectOfType<Lobby>();
			if(lobby!=null)
			{
				// "C1" and "C0" must be present as int values in the room info, or the unbox
				// throws.
				lobby.m_GameMode=(int)r.customProperties["C1"];
				lobby.m_GameMap=(int)r.customProperties["C0"];
				// The typed password is checked here. The method returns whether or not the join
				// was made.
				if(Password==string.Empty||lobby._menupanel.PasswrodFieldJoin.text==Password)
					PhotonNetwork.JoinRoom(name);
				return;
			}
			PhotonMultiplayer.Instance.m_GameMode=(int)r.customProperties["C1"];
			PhotonMultiplayer.Instance.m_GameMap=(int)r.customProperties["C0"];
			if(Password==string.Empty)
			PhotonNetwork.JoinRoom(name);
			else
			{
			if(PhotonMultiplayer.Instance.PasswrodFieldJoin.text==Password)
				PhotonNetwork.JoinRoom(name);
			}
				
		}
	
	}
	/// <summary>
	/// 1 to 4 pick morning, day, evening or night. Any other value keeps the current sprite.
	/// </summary>
	public void SetTimeDay(int time){
		switch (time) {
		case 1:
			TimeImageInfo.sprite=TimeDay.Morning;
			break;
		case 2:
			TimeImageInfo.sprite=TimeDay.Day;
			break;
		case 3:
			TimeImageInfo.sprite=TimeDay.Evening;
			break;
		case 4:
			TimeImageInfo.sprite=TimeDay.Night;
			break;
		}
	}
}
