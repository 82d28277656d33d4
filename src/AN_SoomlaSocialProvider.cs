/*
 * Providers numbered 1 to 4; no member is 0, so a default value names none.
 */
using UnityEngine;

public enum  AN_SoomlaSocialProvider {
	FACEBOOK = 1,
	TWITTER = 2,
	GOOGLE = 3,
	INSTAGRAM = 4
}
