/*
 * Shows one modal dialog at a time by enabling the child of dContent whose index equals a
 * dialogEnum value, sizing the shared frame from the matching entries of dWidth and dHeight and
 * turning on the black backdrop. The public Show methods are thin entry points into ShowDialog,
 * and OnCloseDialog hides everything and resets dEnum to none. Because ShowDialog ignores a
 * request for the kind already recorded, a dialog can only be reopened after a close or after
 * another kind is shown. Two counters throttle the hint and review prompts, and a saved preference
 * ends review prompts for good.
 */
using UnityEngine;

public class DialogManager : MonoBehaviour {
	public GameObject startUP;
	public GameObject nameForm;
	GameObject dialog;
	[SerializeField]
	UISprite dFrame;
	[SerializeField]
	Transform dContent;
	[SerializeField]
	Transform myTrans;
	[SerializeField]
	public Transform closeBtn;
	[SerializeField]
	int[] dWidth;
	[SerializeField]
	int[] dHeight;
	[SerializeField]
	dialogEnum dEnum=dialogEnum.none;
	[SerializeField]
	UILabel initLabel;
	[SerializeField][Multiline]
	string[] initText;
	[SerializeField]
	GameObject black;
	int count=0;
	/// <summary>
	/// Starts at 0, so the first ShowReview decrements it to -1 and shows the prompt; after
	/// OnAfterReview sets 3, the third later call reaches 0 and shows it again.
	/// </summary>
	int reviewCount=0;
	[SerializeField]
	public enum dialogEnum{
		dCredit,dSelectItem,dGiftItem,dBuyConfirm,dBuySuccess,dBuyFailed,dCreateConfirm,dCreateFailed,dCreateSuccess,dLPMax,dCreateFailedEffect,
		dCreateHint,dOrderRead,dInit,dHowTo,dChoices,dTutoEnd,dClear,dEveMax,dTop10,dUnityAds,dCharaMax,dShare,dReview,dCreateItem,dEveRank,dUpdate,none
	}
	public void ShowNameForm(){
		// The settings screen is hidden while the name form is open and restored in HideNameForm.
		if(GameManager.Instance.myScreen==GameManager.MyScreen.setting){
			GameManager.Instance.scManagers[(int)GameManager.MyScreen.setting].gameObject.SetActive(false);
		}
		nameForm.SetActive(true);
	}
	public void HideNameForm(){
		if(GameManager.Instance.myScreen==GameManager.MyScreen.setting){
			GameManager.Instance.scManagers[(int)GameManager.MyScreen.setting].gameObject.SetActive(true);
		}
		nameForm.SetActive(false);
	}
	public void ShowCredit(){
		ShowDialog(dialogEnum.dCredit,true);
	}
	public void ShowSelectItem(){
		ShowDialog(dialogEnum.dSelectItem,true);
	}
	public void ShowGiftItem(){
		dialog.SetActive(false);
		ShowDialog(dialogEnum.dGiftItem,false);
	}
	public void ShowBuyConfirm(){
		ShowDialog(dialogEnum.dBuyConfirm,false);
	}
	public void ShowBuySuccess(){
		dialog.SetActive(false);
		ShowDialog(dialogEnum.dBuySuccess,true);
	}
	public void ShowBuyFailed(){
		dialog.SetActive(false);
		ShowDialog(dialogEnum.dBuyFailed,true);
	}
	public void ShowCreateConfirm(){
		ShowDialog(dialogEnum.dCreateConfirm,false);
	}
	public void ShowCreateFailed(){
		dialog.SetActive(false);
		dFrame.enabled=true;
		ShowDialog(dialogEnum.dCreateFailed,false);
	}
	public void ShowCreateSuccess(){
		dialog.SetActive(false);
		ShowDialog(dialogEnum.dCreateSuccess,true);
	}
	public void ShowLPMax(){
		ShowDialog(dialogEnum.dLPMax,true);
	}
	public void ShowCreateFailedEffect(){
		dialog.SetActive(false);
		// Disables only the frame sprite; ShowDialog still activates its GameObject, so this
		// effect shows without a frame until ShowCreateFailed enables it again.
		dFrame.enabled=false;
		ShowDialog(dialogEnum.dCreateFailedEffect,false);
	}
	public void ShowCreateHint(){
		count++;
		// Calls 1 and 2 close the dialog and restart the update; call 3 resets count and shows the
		// hint. While createCount is 6, count keeps rising without a reset.
		if(count>=3&&GameManager.Instance.createCount!=6){
			count=0;
			dialog.SetActive(false);
			ShowDialog(dialogEnum.dCreateHint,false);
		}else{
			OnCloseDialog();
			GameManager.Instance.detailManager.StartELPUPdate();
		}
	}
	public void ShowOrderRead(){
		ShowDialog(dialogEnum.dOrderRead,true);
	}
	public void ShowInit(int num){
		// num must be a valid index into initText.
		initLabel.text=initText[num];
		ShowDialog(dialogEnum.dInit,true);
	}
	public void ShowHowTo(){
		ShowDialog(dialogEnum.dHowTo,true);
	}
	public void ShowChoises(){
		// Opaque backdrop for the ending choice; both selection handlers return it to 0.4.
		black.GetComponent<UISprite>().alpha=1.0f;
		ShowDialog(dialogEnum.dChoices,false);
	}
	public void SelectChoises1(){
		black.GetComponent<UISprite>().alpha=0.4f;
		GameManager.Instance.OnSelectEnding(0);
		OnCloseDialog();
	}
	public void SelectChoises2(){
		black.GetComponent<UISprite>().alpha=0.4f;
		GameManager.Instance.OnSelectEnding(1);
		OnCloseDialog();
	}
	public void ShowTutoEnd(){
		ShowDialog(dialogEnum.dTutoEnd,true);
	}
	public void ShowClear(){
		ShowDialog(dialogEnum.dClear,false);
	}
	public void ShowEveMax(){
		ShowDialog(dialogEnum.dEveMax,true);
	}
	public void ShowTop10(){
		ShowDialog(dialogEnum.dTop10,true);
	}
	public void ShowUnityAds(){
		ShowDialog(dialogEnum.dUnityAds,false);
	}
	public void ShowCharaMax(){
		ShowDialog(dialogEnum.dCharaMax,true);
	}
	public void ShowShare(){
		ShowDialog(dialogEnum.dShare,true);
	}
	public void ShowReview(){
		reviewCount--;
		// PrefsReview becomes 1 after OnReview or OnNoReview, after which every call just closes
		// the dialog.
		if(PlayerPrefs.GetInt("PrefsReview",0)==0&&reviewCount<=0){
			dialog.SetActive(false);
			ShowDialog(dialogEnum.dReview,false);
		}else{
			OnCloseDialog();
		}
	}
	public void OnReview(){
		// Saved at once so the choice survives a restart.
		PlayerPrefs.SetInt("PrefsReview",1);
		PlayerPrefs.Save();
		GameManager.Instance.OpenURL();
		OnCloseDialog();
		//GoogleAnalytics
		GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory("评价窗口     ");
		GoogleAnalytics.Client.SetEventAction("进行评价  ");
		GoogleAnalytics.Client.Send();
	}
	public void OnAfterReview(){
		reviewCount=3;
		OnCloseDialog();
		//GoogleAnalytics
		GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory("评价窗口     ");
		GoogleAnalytics.Client.SetEventAction("以后再说");
		GoogleAnalytics.Client.Send();
	}
	public void OnNoReview(){
		PlayerPrefs.SetInt("PrefsReview",1);
		PlayerPrefs.Save();
		OnCloseDialog();
		//GoogleAnalytics
		GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory("评价窗口     ");
		GoogleAnalytics.Client.SetEventAction("不评价    ");
		GoogleAnalytics.Client.Send();
	}
	public void ShowCreateItem(){
		ShowDialog(dialogEnum.dCreateItem,true);
	}
	public void ShowEveRank(){
		ShowDialog(dialogEnum.dEveRank,true);
	}
	public void ShowUpdateChange(){
		ShowDialog(dialogEnum.dUpdate,true);
	}
	public void ShowDialog(dialogEnum d,bool close){
		// Repeat requests for the open kind are ignored.
		if(d==dEnum)return;
		if(dialog!=null&&dialog.activeSelf==true){
			dialog.SetActive(false);
		}
		dEnum=d;
		int e=(int)dEnum;
		dialog=dContent.GetChild(e).gameObject;
		int width=dWidth[e];
		int height=dHeight[e];
		// Only the select-item dialog sits 20 units higher.
		myTrans.localPositionY(e==(int)dialogEnum.dSelectItem?20.0f:0.0f);
		dFrame.SetDimensions(width,height);
		dFrame.gameObject.SetActive(true);
		dialog.SetActive(true);
		black.SetActive(true);
		if(close){
			closeBtn.gameObject.SetActive(true);
			// Places the button 5 units inside the frame's top-right corner; a 400 by 300 frame
			// gives (195, 145), and odd sizes round down by integer division.
			closeBtn.localPositionXY(width/2-5.0f,height/2-5.0f);
		}else{
			closeBtn.gameObject.SetActive(false);
		}
	}
	public void OnCloseDialog(){
		// Clearing dEnum lets ShowDialog open the same kind again.
		dEnum=dialogEnum.none;
		dialog.SetActive(false);
		dFrame.gameObject.SetActive(false);
		black.SetActive(false);
	}
}
