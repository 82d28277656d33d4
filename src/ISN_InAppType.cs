/*
 * In-app kinds: Consumable is 0, the default, and NonConsumable is 1.
 */
using UnityEngine;

public enum  ISN_InAppType {
	Consumable = 0,
	NonConsumable = 1
}
