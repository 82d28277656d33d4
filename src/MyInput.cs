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
		SingletonMonoBehaviourFast<GameManager>.Instance.GoodSE();
		DOTween.To(() => 0.05f, (alpha) =>
		{
			mySP.alpha = alpha;
		}, 1, 0.5f);

		if(SingletonMonoBehaviourFast<GameManager>.Instance.TutorialFlag) myNameLb.text = "请输入名字！      ";
		else myNameLb.text = string.Format("现在设定中的名字 {0}", SingletonMonoBehaviourFast<GameManager>.Instance.charaName);

		//現在の名前をPlaceHolderに格納しておく
		myInput.value = SingletonMonoBehaviourFast<GameManager>.Instance.charaName;
		nameLb.text = SingletonMonoBehaviourFast<GameManager>.Instance.charaName;
	}

	public void OnChange()
	{
	}

	public void OnSubmit()
	{
		//未記入のときは仮名をセット
		if(string.IsNullOrEmpty(myInput.value))
		{
			SingletonMonoBehaviourFast<GameManager>.Instance.UserNameChange("千春 ", true);
		}
		//記入されていれば入力された名前をセット
		else
		{
			SingletonMonoBehaviourFast<GameManager>.Instance.UserNameChange(myInput.value, true);
		}

		//チュートリアルだったら再びスタート画面を表示
		if (SingletonMonoBehaviourFast<GameManager>.Instance.TutorialFlag)
		{
			 SingletonMonoBehaviourFast<GameManager>.Instance.dialogManager.startUP.SetActive(true);
		}

		//この画面を隠す
		SingletonMonoBehaviourFast<GameManager>.Instance.dialogManager.HideNameForm();
	}

	public static bool IsHiragana(char c)
	{
		return '\u3041' <= c && c <= '\u309F' || c == '\u30FC' || c == '\u30A0';
	}
}
