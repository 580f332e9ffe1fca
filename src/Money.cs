/*
 * Serializable pairing of a currency kind with its sprite, editable in the Unity inspector.
 */
using UnityEngine;

[System.Serializable]
public class Money
{
	public enum VirtualCurrency{SC,CR}
	public VirtualCurrency virtualCurrency;
	public Sprite MoneySprite;
}
