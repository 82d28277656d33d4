/*
 * Plays full-screen fades, loading and creation or evolution effects, and a slide-in character,
 * all animated with DOTween on a shared white UISprite. showBWOut fades the sprite in, fires an
 * optional first callback, waits, fades out and then fires an optional second callback.
 * ShowCreateEffect and HideCreateEffect bracket a create or evolve sequence, and cFlag remembers
 * which of the two is running.
 */
using UnityEngine;
using DG.Tweening;

public class LoadingManager : MonoBehaviour
{
		public delegate void OnFinish1 ();

		public delegate void OnFinish2 ();
	
		//エフェクト表示フラグ
		//内部用
		[SerializeField]
		private bool cFlag;
	
		//CreateScreen
		//外部設定
		//ローディングスプライン
		[SerializeField]
		private GameObject frame;
	
		//ローディングラベル
		[SerializeField]
		private GameObject loadingLabel;
	
		//誕生ラベル
		[SerializeField]
		private GameObject createLabel;

		//背景エフェクト
		[SerializeField]
		private GameObject loadingEffect;

		//生成エフェクト
		[SerializeField]
		private GameObject create;

		//進化エフェクト
		[SerializeField]
		private GameObject evo;

		[SerializeField]
		public UISprite white;

		[SerializeField]
		public UISprite resultSP;

		[SerializeField]
		public GameObject endButton;
	
		[SerializeField]
		private Transform eve;

		/// <summary>
		/// Callbacks stored for the next showBWOut; each is cleared right after it fires, so it
		/// runs at most once.
		/// </summary>
		public OnFinish1 onFinish1;
		public OnFinish2 onFinish2;

		/// <summary>
		/// Sets only onFinish1 and leaves onFinish2 as it was.
		/// </summary>
		public void showBWOut1(bool w,OnFinish1 finish)
		{

				white.color = w ? Color.white : Color.black;

				white.alpha = 0.0f;

				onFinish1 = finish;

				showBWOut(w);
		}

		public void showBWOut2(bool w,OnFinish2 finish)
		{
				white.color = w ? Color.white : Color.black;
				white.alpha = 0.0f;
				onFinish2 = finish;
				showBWOut(w);
		}

		public void showBWOut(bool w){

				white.color = w ? Color.white : Color.black;
				white.alpha = 0.0f;

				white.gameObject.SetActive (true);
				// Timeline: fade in over 1 second, run onFinish1, pause 0.5 seconds, fade out over
				// 1 second, run onFinish2, then deactivate the sprite, about 2.5 seconds in all.
				DOTween.To (() => white.alpha, (alpha) => white.alpha = alpha, 1.0f, 1).OnComplete (() => {
						if (onFinish1 != null) {
								onFinish1 ();
								onFinish1 = null;
						}
						DOTween.To (() => white.alpha, (alpha) => white.alpha = alpha, 0.0f, 1).SetDelay (0.5f).OnComplete (() => {
								if (onFinish2 != null) {
										onFinish2 ();
										onFinish2 = null;
								}
								white.gameObject.SetActive (false);

						});
				
				});
		}



		public void showEVE(){
				eve.gameObject.SetActive (true);

				Sequence seq = DOTween.Sequence ();
				seq.Append (eve.DOLocalMoveX (-520, 0.5f));
				// SetDelay(3) keeps the character parked at x -520 for 3 seconds before it slides
				// to -800 and is deactivated.
				seq.Append (eve.DOLocalMoveX (-800, 0.5f).SetDelay (3).OnComplete (() => {
						eve.gameObject.SetActive(false);
				}));

		}
	
	
	
	
	
		public void LoadingActive ()
		{
				createLabel.SetActive (false);
				loadingLabel.SetActive (true);
				frame.SetActive (true);
		}
	
		public void NotActive ()
		{
				frame.SetActive (false);
		}
	
		public void CreateActive ()
		{
				createLabel.SetActive (true);
				loadingLabel.SetActive (false);
				frame.SetActive (true);
		}
	
		public void ShowCreateEffect (bool createFlag)
		{
				white.color = Color.white;
				white.alpha= 0.0f;
				cFlag = createFlag;
				if (createFlag) {
						createLabel.SetActive (true);
				}else{
					evo.SetActive(true);

				}
				white.gameObject.SetActive (true);
				// The getter always returns 0, so the fade starts from fully transparent whatever
				// alpha the sprite had.
				DOTween.To (() => 0.0f, (alpha) => white.alpha = alpha, 1.0f, 1).OnComplete (delegate() {
						frame.SetActive (false);
						loadingEffect.SetActive (true);
						create.SetActive (true);
			
				});
		}
	
	
		public void HideCreateEffect ()
		{
				endButton.SetActive(false);

				// For tempID 10 only the evolve effect is hidden and the common and detail UI are
				// restored. Otherwise the effect chosen by cFlag is hidden and the story talk
				// starts.
				if (GameManager.Instance.tempID != 10) {
						if (cFlag) {
								createLabel.SetActive (false);
								create.SetActive (false);

						}else{
							evo.SetActive(false);
						}
			



						GameManager.Instance.storyManager.TalkStart ();
				} else {
						evo.SetActive(false);
						GameManager.Instance.common.SetActive(true);
						GameManager.Instance.detailManager.myUI.SetActive(true);
						GameManager.Instance.detailManager.ShowUpdate(true);
				}
				loadingEffect.SetActive(false);
		}


}
