/*
 * Dialog outcomes numbered 0 to 5, with YES as the zero default.
 */
using UnityEngine;

public enum AndroidDialogResult {
	YES = 0,
	NO = 1,
	RATED = 2,
	REMIND = 3,
	DECLINED = 4,
	CLOSED = 5
}
