/*
 * Image formats with JPG as 0, the default, and PNG as 1.
 */
using UnityEngine;

public enum  AndroidCameraImageFormat {
	JPG = 0,
	PNG = 1
}
