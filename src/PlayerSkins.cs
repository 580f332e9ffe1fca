/*
 * Passes a template's settings on to per-skin components. SetPlayerShoot copies the shooter
 * settings onto the PlayerShooter of one chosen skin and turns it on. SetBikeAnimation copies the
 * bike and IK references onto every BikeAnimation and gives the BikeFunction its list of skin
 * objects.
 */
using UnityEngine;

public class PlayerSkins : MonoBehaviour {
	public  GameObject []PlayerSkinsObjects;
	public  BikeAnimation []BikeAnimations;
	private PlayerShooter currentPlayerShooter;
	public int currentSkins;
	public void SetPlayerShoot(PlayerShooter s_playerShoot,int currentPlayer){
		{
			// currentPlayer must be a valid index into PlayerSkinsObjects, and that object must
			// carry a PlayerShooter.
			currentPlayerShooter=PlayerSkinsObjects[currentPlayer].GetComponent<PlayerShooter>();
			currentPlayerShooter.s_PlayerSetup=s_playerShoot.s_PlayerSetup;
			currentPlayerShooter.m_impactPrefab=s_playerShoot.m_impactPrefab;
		    currentPlayerShooter.b_friendlyFire=s_playerShoot.b_friendlyFire;
            currentPlayerShooter.enabled = true;
        }
	}
	public void  SetBikeAnimation(BikeAnimation s_bikeAnim,BikeFunction bikeFunct){
		// A new array replaces any earlier one and is sized by BikeAnimations, so
		// PlayerSkinsObjects needs at least as many entries for the loop below.
		bikeFunct.PlayerSkins = new GameObject[BikeAnimations.Length];
		 for (int j=0;j<BikeAnimations.Length;j++){
			BikeAnimations[j].IKPoints=s_bikeAnim.IKPoints;
			BikeAnimations[j].RestTime=s_bikeAnim.RestTime;
			BikeAnimations[j].myBike=s_bikeAnim.myBike;
			BikeAnimations[j].crashSound=s_bikeAnim.crashSound;
			BikeAnimations[j].eventPoint=s_bikeAnim.eventPoint;
			
			// Index j is the same for both arrays, so skin object j pairs with bike animation j.
			bikeFunct.PlayerSkins[j]=PlayerSkinsObjects[j].gameObject;
			
		 }
	}
}
