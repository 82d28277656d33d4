/*
 * Capture choice with Thumbnail as 0, the default, and FullSizePhoto as 1.
 */
using UnityEngine;

public enum  AN_CameraCaptureType {
	Thumbnail = 0,
	FullSizePhoto = 1
}
