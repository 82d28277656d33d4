/*
 * Spawns heart objects from a pool at random points inside a rectangle set in the Inspector,
 * either one at a time or as a timed burst of five.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class HartManager : MonoBehaviour {

		[SerializeField]
		private float X_L;

		[SerializeField]
		private float X_R;

		[SerializeField]
		private float Y_B;

		[SerializeField]
		private float Y_T;

		[SerializeField]
		private Pool hartPool;

	public void showMaxHart(){

				StartCoroutine("OutBreakMaxHart");

	}



	private IEnumerator OutBreakMaxHart(){

				// Five spawns land at 0, 0.5, 1.0, 1.5 and 2.0 seconds after the coroutine starts.
				for (int i = 0; i < 5; i++) {
						showHart ();
						yield return new WaitForSeconds (0.5f);

				}

	}




	public void changeHart(){
				hartPool.ChangeSP ("item_14");
	}




		public void showHart(){

				float posix = UnityEngine.Random.Range (X_L, X_R);
				float posiy = UnityEngine.Random.Range (Y_B, Y_T);
				hartPool.GetInstanceLocal(new Vector3(posix,posiy,0f));

		}


}
