/*
 * Gallery formats with PNG as 0, the default, and JPEG as 1.
 */
using UnityEngine;

public enum  IOSGalleryLoadImageFormat {
	PNG = 0,
	JPEG = 1
	
}
