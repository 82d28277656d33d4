/*
 * Achievement kinds: TYPE_STANDARD is 0, the default, and TYPE_INCREMENTAL is 1.
 */
using UnityEngine;

public enum GPAchievementType {
	TYPE_STANDARD = 0,
	TYPE_INCREMENTAL = 1

}
