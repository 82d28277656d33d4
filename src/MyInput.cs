/*
 * Name-entry form: on enable it plays a sound, fades in and fills the input and labels from the
 * current character name; on submit it stores the name through the game manager and closes the
 * form.
 */
using UnityEngine;
using DG.Tweening;

public class MyInput : MonoBehaviour
{
	[SerializeField]UIInput myInput;
	[SerializeField]UILabel myNameLb;
	[SerializeField] UILabel nameLb;
	[SerializeField] UISprite mySP;

	void OnEnable()
	{
		//ガチャ音
		GameManager.Instance.GoodSE();
		// The fade always restarts from 0.05, whatever alpha the sprite had.
		DOTween.To(() => 0.05f, (alpha) =>
		{
			mySP.alpha = alpha;
		}, 1, 0.5f);

		if(GameManager.Instance.TutorialFlag) myNameLb.text = "请输入名字！      ";
		else myNameLb.text = string.Format("现在设定中的名字 {0}", GameManager.Instance.charaName);

		//現在の名前をPlaceHolderに格納しておく
		myInput.value = GameManager.Instance.charaName;
		nameLb.text = GameManager.Instance.charaName;
	}

	public void OnChange()
	{
	}

	public void OnSubmit()
	{
		//未記入のときは仮名をセット
		if(string.IsNullOrEmpty(myInput.value))
		{
			// An empty input stores a fixed default name.
			GameManager.Instance.UserNameChange("千春 ", true);
		}
		//記入されていれば入力された名前をセット
		else
		{
			GameManager.Instance.UserNameChange(myInput.value, true);
		}

		//チュートリアルだったら再びスタート画面を表示
		if (GameManager.Instance.TutorialFlag)
		{
			 GameManager.Instance.dialogManager.startUP.SetActive(true);
		}

		//この画面を隠す
		GameManager.Instance.dialogManager.HideNameForm();
	}

	public static bool IsHiragana(char c)
	{
		// && binds tighter than ||, so this is the hiragana block U+3041–U+309F, plus U+30FC and
		// U+30A0.
		return '\u3041' <= c && c <= '\u309F' || c == '\u30FC' || c == '\u30A0';
	}
}
