/*
 * Moves this object forever along a curved local path through three points, one pass every two
 * seconds.
 */
using UnityEngine;
using DG.Tweening;

public class TutoHand : MonoBehaviour {
	// Use this for initialization
	void Start () {
	    this.transform.DOLocalPath(new []{
			new Vector3(-135, -180),
			Vector3.zero, 
			new Vector3(145, 50),
		},
		2.0f,
		PathType.CatmullRom,
		PathMode.Full3D,
		10).
		SetLoops(-1);
	}
  
	 
}
