/*
 * Match kinds numbered by declaration order: TurnBased is 0 and RealTime is 1.
 */
using UnityEngine;

public enum GK_MatchType {
	TurnBased,
	RealTime
}
