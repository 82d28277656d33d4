/*
 * Actions numbered 0 to 4, with UPDATE_STATUS as the zero default.
 */
using UnityEngine;

public enum  ISN_SoomlaAction {
	UPDATE_STATUS = 0,
	UPDATE_STORY = 1,
	UPLOAD_IMAGE = 2,
	GET_CONTACTS = 3,
	GET_FEED = 4
	

}
