/*
 * Time spans listed in reverse order: TODAY 0, WEEK 1, ALL_TIME 2; the default is TODAY.
 */
using UnityEngine;

public enum GK_TimeSpan {
	ALL_TIME = 2,
	WEEK = 1,
	TODAY = 0
}
