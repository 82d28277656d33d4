/*
 * Package kinds with explicit values: RELIABLE is 0 and UNRELIABLE is 1.
 */
using UnityEngine;

public enum GP_RTM_PackageType {
	RELIABLE = 0,
	UNRELIABLE = 1
}
