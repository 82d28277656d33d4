/*
 * Event phases numbered 1 to 4; no member is 0, so a default value names none.
 */
using UnityEngine;

public enum  ISN_SoomlaEvent {
	STARTED = 1,
	FINISHED = 2,
	CANCELLED = 3,
	FAILED = 4
}
