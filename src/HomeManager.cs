/*
 * Drives the home screen: sliding between rooms along with the background, swapping character
 * sprites by growth stage, and placing a pop-up object inside the current room. A room move sets
 * GameManager.Instance.scMoveLock and clears it only when the slide tween completes. Both arrow
 * handlers return early while it is set, so only one slide runs at a time.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class HomeManager : ScreenManager {


		[SerializeField]
		private int roomNum=1;

		[SerializeField]
		private int roomMAX = 2;

	    [SerializeField]
		private int posi1;
		[SerializeField]
		private int posi2;
		[SerializeField]
		private Transform moveTrans;
		[SerializeField]
		private GameObject[] moveObjs;
		[SerializeField]
		private float moveTime;
	    [SerializeField]
		private float[] positionX;


	    [SerializeField]
		private Sprite[] charaStageSP1;
		[SerializeField]
		private Sprite[] charaStageSP2;
		[SerializeField]
		private Sprite[] charaStageSP3;

		[SerializeField]
		private Sprite eveSP;


		[SerializeField]
		public HomeCharacter eve;

		[SerializeField]
		private HomeCharacter[] homeCharacters;

		[SerializeField]
		private GameObject movieBP;

		[SerializeField]
		int roomMIN;
		[SerializeField]
		private UIButton ArrowL;
		[SerializeField]
		private UIButton ArrowR;


		public void MoveRoomL(){

				if (GameManager.Instance.scMoveLock)
						return;


				roomNum--;

				OnMove (roomNum);

				ArrowR.isEnabled = true;

				ArrowL.isEnabled = (roomNum==1);

				GameManager.Instance.ShowMoveInter ();

		}

		public void MoveRoomR(){
				if (GameManager.Instance.scMoveLock)
						return;
				roomNum++;

				OnMove (roomNum);

				ArrowL.isEnabled = true;
				ArrowR.isEnabled = (roomNum==1);
				GameManager.Instance.ShowMoveInter ();



		}



		/// <summary>
		/// The previous room is saved in posi2 before posi1 is overwritten, and the lock keeps it
		/// stable until the tween finishes. For example, going from room 1 to 2 activates
		/// moveObjs[2], slides to positionX[2], then hides moveObjs[1], so both rooms are visible
		/// during the slide.
		/// </summary>
		private void OnMove(int  posi){
				GameManager.Instance.scMoveLock = true;
				GameManager.Instance.OnBGMove (positionX[posi],moveTime);
				posi2 = posi1;

				posi1 = posi;

				moveObjs [posi].SetActive (true);
				moveTrans.DOLocalMoveX (positionX [posi], moveTime, false).OnComplete (() => {
						GameManager.Instance.scMoveLock = false;
						moveObjs[posi2].SetActive(false);
						return;
				});
		}

		public void OnCharacterActive(int count,int id,int stage){
				if (id != 10) {
						Sprite sp = null;
						// Stage 1, 2 or 3 picks the sprite array; any other stage leaves sp null,
						// and that null is passed to ChangeSPR.
						switch (stage) {

						case 1:
								sp = charaStageSP1 [id];
								break;
						case 2:
								sp = charaStageSP2 [id];
								break;
						case 3:
								sp = charaStageSP3 [id];
								break;


						default:
								break;
						}

						homeCharacters [count].ChangeSPR (sp);

				} else {
						eve.ChangeSPR (eveSP);
				}



		}


		public void OnShowMovieBP(){
				if (!movieBP.activeSelf) {
						float lX = UnityEngine.Random.Range (-380f, 380f);
						float lY = UnityEngine.Random.Range (-20f, 180f);
						// Subtracting the current room's positionX moves the random point, which
						// spans -380 to 380 horizontally and -20 to 180 vertically, into that
						// room's frame.
						movieBP.transform.localPositionXY(	-positionX [roomNum]+lX, lY);
						movieBP.SetActive (true);


				}
		}

		public void OnHideMovieBP(){
				if (movieBP.activeSelf) {
						GameManager.Instance.movieBPTime = 220;
						movieBP.SetActive (false);
				}
		}




		public bool OnShowCharacterBalloon(int num){
				Debug.Log ("OnShowCharacterBalloon : " + num);
				return homeCharacters [num].OnShowBalloon ();

		}
}
