/*
 * Sizes numbered by declaration order: GKPhotoSizeSmall is 0 and GKPhotoSizeNormal is 1.
 */
using UnityEngine;

public enum GK_PhotoSize {
	GKPhotoSizeSmall,
	GKPhotoSizeNormal
}
