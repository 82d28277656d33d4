/*
 * RESULT_OK is -1 and RESULT_CANCELED is 0, so the default is RESULT_CANCELED.
 */
using UnityEngine;

public enum AdroidActivityResultCodes {
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1
}
