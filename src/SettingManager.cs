/*
 * Settings screen that shows four sound and push toggles as white when on or offColor when off,
 * reading the flags from GameManager.Instance. It also grants a one-time currency bonus for
 * tapping the logo ten times.
 */
using UnityEngine;
using DG.Tweening;

public class SettingManager : ScreenManager {
		[SerializeField]
		private GameObject settingBtn;
		[SerializeField]
		private UISprite bgm;
		[SerializeField]
		private UISprite se;
		[SerializeField]
		private UISprite voice;
		[SerializeField]
		private UISprite push;
		[SerializeField]
		private Color offColor;

		[SerializeField]
		private int tapCount;

		private void Start(){
				if (GameManager.Instance.bgmFlag) {
						bgm.color = Color.white;				
				} else {
						bgm.color = offColor;				
				}
				
				if (GameManager.Instance.seFlag) {
						se.color = Color.white;				
				} else {
						se.color = offColor;				
				}
				
				if (GameManager.Instance.voiceFlag) {
						voice.color = Color.white;				
				} else {
						voice.color = offColor;				
				}
				
				if (GameManager.Instance.pushFlag) {
						push.color = Color.white;				
				} else {
						push.color = offColor;				
				}
		}

		/// <summary>
		/// Only the tenth tap qualifies, since tapCount keeps rising past 10; saving the PrefsTop10
		/// key as 1 stops the 500 bonus from being granted again on later visits.
		/// </summary>
		public void OnLogo(){
				tapCount++;
				if (tapCount == 10 && PlayerPrefs.GetInt ("PrefsTop10", 0) == 0) {
						GameManager.Instance.GoodSE();
						GameManager.Instance.dialogManager.ShowTop10();
						GameManager.Instance.addCurrencyFree(500);
						PlayerPrefs.SetInt("PrefsTop10",1);
						PlayerPrefs.Save();
				}
		}


		public void ChangeBgm(){
				
				// The color is read back from bgmFlag after the toggle, so it shows the state
				// GameManager ended with rather than assuming a flip; the other three handlers
				// follow the same pattern.
				GameManager.Instance.BGM_ONOFF ();
				if (GameManager.Instance.bgmFlag) {
						bgm.color = Color.white;				
				} else {
						bgm.color = offColor;				
				}
		}
		
		public void ChangeSE(){
				GameManager.Instance.SE_ONOFF ();
				if (GameManager.Instance.seFlag) {
						se.color = Color.white;				
				} else {
						se.color = offColor;				
				}
		}
		
		public void ChangeVoice(){
				GameManager.Instance.VOICE_ONOFF();
				if (GameManager.Instance.voiceFlag) {
						voice.color = Color.white;				
				} else {
						voice.color = offColor;				
				}
		}
		
		public void ChangePush(){
				GameManager.Instance.PUSH_ONOFF ();
				if (GameManager.Instance.pushFlag) {
						push.color = Color.white;				
				} else {
						push.color = offColor;				
				}
		}
		
}
