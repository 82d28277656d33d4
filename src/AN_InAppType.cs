/*
 * Three in-app product kinds numbered 0 to 2; Consumable is the default.
 */
using UnityEngine;

public enum  AN_InAppType {
	Consumable = 0,
	NonConsumable = 1,
	Subscription = 2
}
