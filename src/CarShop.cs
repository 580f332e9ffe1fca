/*
 * Serializable holder for one car name string, so Unity can store it inside other objects.
 */
using UnityEngine;
using System;
[Serializable]
public class CarShop {
	public string NameCar;
}
