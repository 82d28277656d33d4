/*
 * Extension methods that change one or more components of a Transform's world position, local
 * position, Euler rotation or local scale and leave the other components as they were. Each method
 * reads the current Vector3, edits the chosen components and assigns the whole vector back. The
 * write-back is required because these Transform properties return struct copies, and editing a
 * copy alone moves nothing. Methods starting with add offset the current value, and the others
 * overwrite it. No method checks the Transform for null.
 */
using UnityEngine;

public static class TransformExtension {

	//set postion x,y,z,xy,xyz by transform
	public static void positionX (this Transform transform,float x) {
		// Without the final assignment this change would stay in the local copy and the object
		// would not move.
		Vector3 mypos = transform.position;
		mypos.x = x;
		transform.position = mypos;
	}

	/// <summary>
	/// Offsets rather than overwrites: with x at 2, addPositionX(3) leaves x at 5.
	/// </summary>
	public static void addPositionX (this Transform transform,float x) {
		Vector3 mypos = transform.position;
		mypos.x += x;
		transform.position = mypos;
	}

	/// <summary>
	/// Works in parent space through localPosition; for an object with no parent this matches
	/// positionX.
	/// </summary>
	public static void localPositionX (this Transform transform,float x) {
		Vector3 mylocalpos = transform.localPosition;
		mylocalpos.x = x;
		transform.localPosition = mylocalpos;
	}

	public static void addLocalPositionX (this Transform transform,float x) {
		Vector3 mylocalpos = transform.localPosition;
		mylocalpos.x += x;
		transform.localPosition = mylocalpos;
	}

	public static void positionY (this Transform transform,float y) {
		Vector3 mypos = transform.position;
		mypos.y = y;
		transform.position = mypos;
	}

	public static void addPositionY (this Transform transform,float y) {
		Vector3 mypos = transform.position;
		mypos.y += y;
		transform.position = mypos;
	}

	public static void localPositionY (this Transform transform,float y) {
		Vector3 mylocalpos = transform.localPosition;
		mylocalpos.y = y;
		transform.localPosition = mylocalpos;
	}

	public static void addLocalPositionY (this Transform transform,float y) {
		Vector3 mylocalpos = transform.localPosition;
		mylocalpos.y += y;
		transform.localPosition = mylocalpos;
	}

	/// <summary>
	/// Each call moves local y by the fraction 10 * deltaTime of the remaining gap, so it must run
	/// every frame to converge. At deltaTime 0.02, going from 0 toward 10 steps to 2, then to 3.6.
	/// Mathf.Lerp clamps t to 1, so at deltaTime 0.1 or more y jumps straight to the target.
	/// </summary>
	public static void localLerpMoveY (this Transform transform,float y) {
		Vector3 mylocalpos = transform.localPosition;
		mylocalpos.y = Mathf.Lerp(mylocalpos.y,y,10 * Time.deltaTime);
		transform.localPosition = mylocalpos;
	}

	public static void positionXY (this Transform transform,float x,float y) {
		Vector3 mypos = transform.position;
		mypos.x = x;
		mypos.y = y;
		transform.position = mypos;
	}

	/// <summary>
	/// Takes only x and y from vc; vc.z is ignored and the current z is kept.
	/// </summary>
	public static void positionXY (this Transform transform,Vector3 vc) {
		Vector3 mypos = transform.position;
		mypos.x = vc.x;
		mypos.y = vc.y;
		transform.position = mypos;
	}

	public static void addPositionXY (this Transform transform,float x,float y) {
		Vector3 mypos = transform.position;
		mypos.x += x;
		mypos.y += y;
		transform.position = mypos;
	}

	/// <summary>
	/// Offsets x and y by vc; vc.z is ignored, so z does not change.
	/// </summary>
	public static void addPositionXY (this Transform transform,Vector3 vc) {
		Vector3 mypos = transform.position;
		mypos.x += vc.x;
		mypos.y += vc.y;
		transform.position = mypos;
	}

	public static void localPositionXY (this Transform transform,float x,float y) {
		Vector3 mylocalpos = transform.localPosition;
		mylocalpos.x = x;
		mylocalpos.y = y;
		transform.localPosition = mylocalpos;
	}

	public static void localPositionXY (this Transform transform,Vector3 vc) {
		Vector3 mylocalpos = transform.localPosition;
		mylocalpos.x = vc.x;
		mylocalpos.y = vc.y;
		transform.localPosition = mylocalpos;
	}

	public static void addLocalPositionXY (this Transform transform,float x,float y) {
		Vector3 mylocalpos = transform.localPosition;
		mylocalpos.x += x;
		mylocalpos.y += y;
		transform.localPosition = mylocalpos;
	}

	public static void addLocalPositionXY (this Transform transform,Vector3 vc) {
		Vector3 mylocalpos = transform.localPosition;
		mylocalpos.x += vc.x;
		mylocalpos.y += vc.y;
		transform.localPosition = mylocalpos;
	}

	public static void positionXYZ (this Transform transform,float x,float y,float z) {
		Vector3 mypos = transform.position;
		mypos.x = x;
		mypos.y = y;
		mypos.z = z;
		transform.position = mypos;
	}

	/// <summary>
	/// Copies all three components of vc, so the result is the same as assigning vc to position.
	/// </summary>
	public static void positionX_YZ (this Transform transform,Vector3 vc) {
		Vector3 mypos = transform.position;
		mypos.x = vc.x;
		mypos.y = vc.y;
		mypos.z = vc.z;
		transform.position = mypos;
	}

	public static void localPositionXYZ (this Transform transform,float x,float y,float z) {
		Vector3 mylocalpos = transform.localPosition;
		mylocalpos.x = x;
		mylocalpos.y = y;
		mylocalpos.z = z;
		transform.localPosition = mylocalpos;
	}

	//turn Rotate
	public static void turnRotateX (this Transform transform,bool turn) {
		if(turn) {
			Vector3 rotate = transform.eulerAngles;
			rotate.x = 180;
			transform.eulerAngles = rotate;
		}else{
			transform.rotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// Same pattern as turnRotateX for y; false also clears any x and z rotation.
	/// </summary>
	public static void turnRotateY (this Transform transform,bool turn) {
		if(turn) {
			Vector3 rotate = transform.eulerAngles;
			rotate.y = 180;
			transform.eulerAngles = rotate;
		}else{
			transform.rotation = Quaternion.identity;
		}
	}

	/// <summary>
	/// Only z is replaced; x and y are written back as Unity reports them from the current
	/// rotation.
	/// </summary>
	public static void setRotateZ (this Transform transform,float z) {
		Vector3 rotate = transform.eulerAngles;
		rotate.z = z;
		transform.eulerAngles = rotate;
	}

	//set direction
	public static void setDirectionX (this Transform transform,bool reverse) {
		Vector3 scale = transform.localScale;
		// Abs first makes the sign depend only on reverse: x of -2 becomes 2 when reverse is false
		// and -2 when it is true.
		scale.x = Mathf.Abs(scale.x);
		if(reverse) scale.x = -scale.x;
		transform.localScale = scale;
	}

	public static void setDirectionY (this Transform transform,bool reverse) {
		Vector3 scale = transform.localScale;
		scale.y = Mathf.Abs(scale.y);
		if(reverse) scale.y = -scale.y;
		transform.localScale = scale;
	}

	//keep direction to set scale
	public static void setScaleKeepDirectionX (this Transform transform,float scale) {
		Vector3 myscale = transform.localScale;
		// Keeps x's current sign: with x at -1 and scale 2, x becomes -2. An x of exactly 0 is not
		// positive, so it takes -scale.
		if(myscale.x > 0) {
			myscale.x = scale;
		}else{
			myscale.x = -scale;
		}
		// y always becomes |scale| whatever its old sign, so any negative y turns positive; z is
		// not touched.
		myscale.y = Mathf.Abs(scale);
		transform.localScale = myscale;
	}

	/// <summary>
	/// Overwrites x including its sign, unlike setScaleKeepDirectionX.
	/// </summary>
	public static void setScaleX (this Transform transform,float scale) {
		Vector3 myscale = transform.localScale;
		myscale.x = scale;
		transform.localScale = myscale;
	}

	public static void setScaleY (this Transform transform,float scale) {
		Vector3 myscale = transform.localScale;
		myscale.y = scale;
		transform.localScale = myscale;
	}

	public static void setScaleZ (this Transform transform,float scale) {
		Vector3 myscale = transform.localScale;
		myscale.z = scale;
		transform.localScale = myscale;
	}

	/// <summary>
	/// x and y take the same value, and z keeps its current value.
	/// </summary>
	public static void setScaleXY (this Transform transform,float scale) {
		Vector3 myscale = transform.localScale;
		myscale.x = scale;
		myscale.y = scale;
		transform.localScale = myscale;
	}

	public static void setScaleXYZ (this Transform transform,float scale) {
		Vector3 myscale = transform.localScale;
		myscale.x = scale;
		myscale.y = scale;
		myscale.z = scale;
		transform.localScale = myscale;
	}

	/// <summary>
	/// Adds the same amount to x and y, so a negative x moves toward zero: x of -1 with 0.5 gives
	/// -0.5.
	/// </summary>
	public static void ScaleUP (this Transform transform,float scale) {
		Vector3 myscale = transform.localScale;
		myscale.x += scale;
		myscale.y += scale;
		transform.localScale = myscale;
	}

	/// <summary>
	/// Nothing stops a component from crossing zero and changing sign: 0.3 minus 0.5 gives -0.2.
	/// </summary>
	public static void ScaleDown (this Transform transform,float scale) {
		Vector3 myscale = transform.localScale;
		myscale.x -= scale;
		myscale.y -= scale;
		transform.localScale = myscale;
	}
}
