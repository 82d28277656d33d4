/*
 * Base for screens that fade in and out through myUISP's alpha over 0.5 seconds. Showing holds
 * GameManager.Instance.scMoveLock until the fade ends. Hiding removes the content at once and
 * deactivates the object after the fade.
 */
using UnityEngine;
using DG.Tweening;

public class ScreenManager : MonoBehaviour {

		[SerializeField]
		private bool controllFlag;
		
		[SerializeField]
		private bool showAnimeFlag;

		[SerializeField]
		public GameObject myUI;

		[SerializeField]
		private UISprite myUISP;

		[SerializeField]
		public GameObject myContent;

		public void ShowScreen () {
				GameManager.Instance.scMoveLock = true;
				this.gameObject.SetActive (true);
				DOTween.To (() => myUISP.alpha, (p) => myUISP.alpha = p, 1.0f, 0.5f).OnComplete (ShowComplete);
		}

		/// <summary>
		/// Overrides must keep this work, since it is what clears the scMoveLock set in ShowScreen.
		/// </summary>
		protected virtual void ShowComplete (){

				this.controllFlag = true;
				myContent.SetActive (true);
				GameManager.Instance.scMoveLock = false;
		}

		public void HideScreen () {
				controllFlag = false;
				myContent.SetActive(false);
			DOTween.To (() => myUISP.alpha, (p) => myUISP.alpha = p, 0.0f, 0.5f).OnComplete (HideComplete);
		}

		protected virtual void HideComplete (){
				this.gameObject.SetActive(false);
		}
}
