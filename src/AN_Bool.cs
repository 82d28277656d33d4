/*
 * Two-value enum with Yes as 0, so default(AN_Bool) is Yes.
 */
using UnityEngine;

public enum  AN_Bool {
	Yes = 0,
	No = 1
}
