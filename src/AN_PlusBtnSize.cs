/*
 * Four sizes numbered 0 to 3; SIZE_STANDARD is 3, so the default is SIZE_SMALL.
 */
using UnityEngine;

public enum  AN_PlusBtnSize {
	SIZE_SMALL = 0,
	SIZE_MEDIUM = 1,
	SIZE_TALL = 2,
	SIZE_STANDARD = 3
}
