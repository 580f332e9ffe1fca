/*
 * Serializable catalog entry holding a name, a sprite, a catalog group and a quality tier, with
 * Space attributes separating fields in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class WSItem
{
	public string NameItem; 
	public Sprite WeaponSprite;
	
	[Space(5)]
	public CatalogVersion catalogVersion;
	[Space(5)]
	public QualityWeapon qualityWeapon;
	
	public enum CatalogVersion{Car,Bikes,Helicopters,Players,Weapons}
	/// <summary>
	/// The tiers run from common to Immortal, so their underlying values rise from 0 to 4.
	/// </summary>
	public enum QualityWeapon{common,rare,mystical,Legendary,Immortal}
	
}
