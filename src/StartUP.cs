/*
 * Start button: it fades in from half alpha on enable; a tap fades it out, hides it, then ends the
 * opening during the tutorial or otherwise starts the game.
 */
using UnityEngine;
using DG.Tweening;

//ボタン
public class StartUP : MonoBehaviour
{
	[SerializeField]UISprite mySP;		//GameStartButton

	void OnEnable()
	{
		GameManager.Instance.BottiYouSE();

		mySP.alpha = 0.5f;
		DOTween.To(() => 0.5f, (alpha) =>
		{
			mySP.alpha = alpha;
		}, 1, 0.5f);
	}

	public void OnStart()
	{
		// Blocks repeat taps during the fade.
		UIButton.current.isEnabled = false;

		DOTween.To(() => 1F, (alpha) => 
		{
			mySP.alpha = alpha;
		}, 0, 0.5f).OnComplete(()=>{
			gameObject.SetActive(false);

			if (GameManager.Instance.TutorialFlag)
			{
				GameManager.Instance.EndOP();
			}
			else
			{
				GameManager.Instance.GameStart();
			}
		});
	}
}
