/*
 * Ad prompt with a five-second countdown. When the count reaches zero, or the player presses show,
 * GameManager plays the ad and the dialog closes. Because OnShow plays only while showFlag is set,
 * the ad runs at most once per opening.
 */
using UnityEngine;

public class dUnityAds : MonoBehaviour {
	[SerializeField]
	private bool showFlag;

	[SerializeField]
	private int count;
	[SerializeField]
	private UILabel label;
    [SerializeField]
    private UILabel titleLabel;





	// Use this for initialization
	void OnEnable () {
		showFlag = true;
		count = 5;
		label.text = count.ToString();


		// The reward text differs between the home screen and every other screen.
		if( GameManager.Instance.myScreen == GameManager.MyScreen.home )
		{
			titleLabel.text = "观看动画\n可免费得到30BP！   ";
		}
		else
		{
			titleLabel.text = "观看动画\n可免费得到60BP！   ";
		}





		// The first tick comes after one second, then one each second after that. OnDisable
		// cancels it so a hidden dialog stops counting.
		InvokeRepeating( "CountDown", 1.0f, 1.0f );
	}

    void OnDisable()
    {
        CancelInvoke("CountDown");
    }

	private void CountDown()
	{
		count--;
		label.text = count.ToString();

		if( count == 0 )
		{
			CancelInvoke("CountDown");
			OnShow();
		}
	}

	public void OnShow()
	{
		CancelInvoke("CountDown");

		if( showFlag )
		{
			GameManager.Instance.ShowUnityAds();

			// OnClose clears showFlag, so any later OnShow before the next enable does nothing.
			OnClose();
		}
	}

	public void OnClose()
	{
        showFlag = false;
		GameManager.Instance.HideUnityAdsDialog();
	}
}
