/*
 * Serializable wrapper holding one ShopParamItems value in Weaponskin.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
[System.Serializable]
public class WeaponShopSkin {
	public ShopParamItems Weaponskin;
}
