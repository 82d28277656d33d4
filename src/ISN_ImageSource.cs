/*
 * Image sources numbered 0 to 2, with Library as the zero default.
 */
using UnityEngine;

public enum  ISN_ImageSource {
	Library = 0,
	Album = 1,
	Camera = 2
}
