/*
 * Send modes with RELIABLE as 0, the default, and UNRELIABLE as 1.
 */
using UnityEngine;

public enum  GK_MatchSendDataMode {
	RELIABLE = 0,
	UNRELIABLE = 1
}
