/*
 * Screen that, on start, sets each character select button's icon from the stage at the same index
 * of GameManager.Instance.charaStageArray; selectBtns must be at least as long as that array.
 */
using UnityEngine;
using DG.Tweening;

public class SelectManager : ScreenManager {

		[SerializeField]
		private SelectCharaButton[] selectBtns;


		private void Start(){
				ChangeAllBtnIcon ();
		}

		private void ChangeAllBtnIcon(){

				for (int i = 0; i < GameManager.Instance.charaStageArray.Length; i++) {
						ChangeBtnIcon (i, GameManager.Instance.charaStageArray [i]);
				}
		}

		public void ChangeBtnIcon (int num, int stage) {
				
				selectBtns [num].ChangeSP (stage);
		}
		


}
