/*
 * Phone is 0, Pad 1 and Undefined -1, so the default is Phone, not Undefined.
 */
using UnityEngine;


public enum ISN_InterfaceIdiom {
	Phone = 0,
	Pad = 1,
	Undefined = -1
}
