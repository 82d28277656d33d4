/*
 * Six responses numbered 0 to 5 by declaration order, so reordering members changes their values.
 */
using UnityEngine;

public enum GK_InviteRecipientResponse {
	Accepted,
	Declined,
	Failed,
	Incompatible,
	UnableToConnect,
	NoAnswer
}
