/*
 * Plist value kinds numbered 0 to 5 from String to Dictionary; String is the default.
 */
using System;
using UnityEngine;

public enum  ISD_PlistValueTypes {
	String = 0,
	Integer = 1,
	Float = 2,
	Boolean = 3,
	Array = 4,
	Dictionary = 5
}
