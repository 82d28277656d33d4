/*
 * Dialog outcomes numbered 0 to 4, with YES as the zero default.
 */
using UnityEngine;

public enum IOSDialogResult {
	YES = 0,
	NO = 1,
	RATED = 2,
	REMIND = 3,
	DECLINED = 4
}
