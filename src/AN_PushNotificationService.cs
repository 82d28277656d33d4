/*
 * Push services numbered 0 to 2, with Google as the zero default.
 */
using UnityEngine;

public enum  AN_PushNotificationService {
	Google = 0,
	OneSignal = 1,
	Parse = 2
}
