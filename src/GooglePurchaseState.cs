/*
 * Purchase states numbered 0 to 2, with PURCHASED as the zero default.
 */
using UnityEngine;

public enum  GooglePurchaseState {
	PURCHASED = 0,
	CANCELED = 1,
	REFUNDED = 2
}
