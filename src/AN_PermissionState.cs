/*
 * Granted is 0 and denied is -1, so default(AN_PermissionState) is PERMISSION_GRANTED.
 */
using UnityEngine;


public enum AN_PermissionState {
	PERMISSION_GRANTED = 0,
	PERMISSION_DENIED = -1
}
