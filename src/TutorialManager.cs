/*
 * Runs two scripted dialogue flows on one object. The tutorial types lines loaded from a JSON
 * resource. Lines with a gimmick number switch to guided taps, where only clicks on the object
 * named by tapButton are accepted, and each accepted click moves the arrow and names the next
 * target. The opening and endings type lines from inspector arrays and fade or cross through a
 * black overlay when the background changes. Both flows share talkNum, talkMax, talkFlag (a typing
 * tween is running) and animeFlag (taps blocked during gimmicks and fades).
 */
using System.Collections.Generic;
using UnityEngine;

using LitJson;
using DG.Tweening;

public class TutorialManager : MonoBehaviour
{

	// チュートリアル
	[SerializeField]bool animeFlag;		//アニメ管理
	[SerializeField]bool talkFlag;		//文字送り管理
	[SerializeField]bool endingFlag;	//OPが最後の場合

	//----------------会話
	//会話データ
	[SerializeField] UISprite tIcon;				//Iconデータ
	[SerializeField] UILabel tLabel;				//Labelデータ
	[SerializeField] string[] names;				//Icon画像
	//json化したデータ受け入れ
	[System.Serializable]
	public class tutoData
	{
		/// <summary>
		/// talkAnime is the gimmick run after the line (0 for none), talkCNum is the speaker icon
		/// index as a string, and talkText is a format string whose {0} becomes the character name.
		/// </summary>
		public int talkAnime;
		public string talkCNum;
		public string talkText;
	}
	[SerializeField]List<tutoData> tDataList;
	[SerializeField]BoxCollider nextTBtn;		//NEXTボタンコリジョン

	//----------------矢印
	[SerializeField]Transform arrow;	//矢印管理
	[SerializeField]Transform hand;		//指表示
	/// <summary>
	/// The exact GameObject name the next accepted click must come from.
	/// </summary>
	[SerializeField] string tapButton;	//当たり判定場所

	//----------------チュートリアル後半
	[SerializeField]int bpCount;					//作成ボタンタップ数
	[SerializeField]int tGimmic;						//ギミック管理
	[SerializeField]Transform[] tCreateButton;			//作成位置
	[SerializeField]Transform[] tDetailButton;			//おしゃれ度へのボタン位置
	[SerializeField]Transform tFrame;					//黒枠
	[SerializeField]GameObject oped;

	//OP ED
	[SerializeField] GameObject tuto;					//チュートリアル　会話BOX
	[SerializeField] UISprite image, black;				//背景
	[SerializeField] UILabel label;						//セリフ
	/// <summary>
	/// talkNum indexes the current line of whichever flow is showing; edNum is 0 for the opening, 1
	/// for ED1 and 2 for ED2.
	/// </summary>
	[SerializeField] int talkNum, talkMax, edNum;			//会話数

	[SerializeField] BoxCollider nextBtn;				//NEXTボタンコリジョン

	//---------------OP
	[SerializeField]string[] opSPName;		//背景名
	[SerializeField][Multiline()]string[] opText;			//セリフ

	//-----------------ED1
	[SerializeField]string[] edSPName1;		//背景名
	[SerializeField]
	[Multiline()]
	string[] edText1;			//セリフ
	//-----------------ED2
	[SerializeField]string[] edSPName2;		//背景名
	[SerializeField]
	[Multiline()]
	string[] edText2;			//セリフ

	//---------------
	[SerializeField]string[] spName;		//背景名
	[SerializeField]
	[Multiline()]
	string[] showText;			//セリフ
	

	//チュートリアル開始
	public void showTutorial()
	{
		gameObject.SetActive(true);
		tuto.SetActive(true);

		OnLoadTutorial();

		//会話数
		talkMax = tDataList.Count;
		talkNum = 0;

		//会話を0に
		tLabel.text = string.Empty;
		//アイコンをティアに
		tIcon.spriteName = names[0];

		//タッチ部位
		tapButton = "nextTButton";

		//トリガー設定
		UICamera.genericEventHandler = this.gameObject;		//GameObject

		// The generic event handler set above makes NGUI send every press and click to OnPress and
		// OnClick here as well.
		OnTNext();
	}

	//チュートリアル入力開始
	public void continueTutorial()
	{
		Debug.Log("continueTutorial");

		tFrame.localPositionY(-200);

		tuto.SetActive(true);
		//コリジョン
		nextTBtn.enabled = true;

		//おしゃれ度説明
		tLabel.text = string.Empty;
		tapButton = "nextTButton";

		OnTNext();
	}

	//チュートリアル　BPTAP終了　OP再開
	public void strokeEnd()
	{
		Debug.Log("strokeEnd");

		//矢印表示
		arrow.gameObject.SetActive(true);
		moveArrow(tDetailButton[0]);
		tapButton = tDetailButton[0].name;
	}

	//OP行動表示終了
	public void evoEnd()
	{
		//矢印表示
		arrow.gameObject.SetActive(true);
		moveArrow(tDetailButton[4]);
		tapButton = tDetailButton[4].name;
	}

	//-----------------矢印UI

	public void continueTutorial2_1()
	{
		// Unlike the other resume methods, this neither shows the talk box nor calls OnTNext; the
		// talk resumes through continueTutorial2_2 when CloseButton is clicked.
		Debug.Log("continueTutorial2_1");

		tFrame.localPositionY(-200);

		//矢印表示OFF
		arrow.gameObject.SetActive(false);

		//おしゃれ度説明
		tLabel.text = string.Empty;
	}
	public void continueTutorial2_2()
	{
		Debug.Log("continueTutorial2_2");

		tuto.SetActive(true);
		//コリジョン
		nextTBtn.enabled = true;
		//おしゃれ度説明
		tapButton = "nextTButton";

		OnTNext();
	}

	public void continueTutorial3()
	{
		Debug.Log("continueTutorial3");

		tFrame.localPositionY(-200);

		tuto.SetActive(true);
		//コリジョン
		nextTBtn.enabled = true;

		//おしゃれ度説明
		tLabel.text = string.Empty;
		tapButton = "nextTButton";

		OnTNext();
	}

	//---------------------会話表示

	//会話送り
	public void OnTNext()
	{
		Debug.Log("OnTalk");

		//アニメ中はフラグkyansel
		if (animeFlag) return;

		//会話数超えていたら終了
		if (talkNum >= talkMax)
		{
			tTalkEnd();
			return;
		}

		//会話中断
		if (talkFlag)
		{
			// A tap during typing jumps the tween to its full text and fires its OnComplete, so
			// the line counts as finished.
			DOTween.Complete("tTalks");
		}
		else
		{
			talkFlag = true;
			// 文字送り実行

			string tNum = tDataList[talkNum].talkCNum;
			string talkText = string.Format(tDataList[talkNum].talkText, GameManager.Instance.charaName);
			tGimmic = tDataList[talkNum].talkAnime;
			
			// talkCNum must parse to a valid index into names, or this throws.
			tIcon.spriteName = names[int.Parse(tNum)];

			// At 0.065 s per character, a 40-character line takes 2.6 s.
			float time = talkText.Length * 0.065f;

			DOTween.To(() => string.Empty, x => tLabel.text = x, talkText, time)
				.SetEase(Ease.Linear).SetId("tTalks")
				.OnComplete(() =>
				{
					// talkNum only advances here; a nonzero gimmick blocks taps through animeFlag
					// and runs OnGimmic 0.5 s later.
					talkNum++;
					talkFlag = false;
					//ギミック　出来てから
					if (tGimmic != 0)
					{
						//会話なしフラグ
						animeFlag = true;
						//指定秒後にgimmick
						Invoke("OnGimmic", 0.5f);
					}
				});
		}
	}

	//チュートリアル会話終了
	void tTalkEnd()
	{
		// Detaches the generic handler so touches are no longer filtered, hides everything and
		// reports the tutorial's end.
		Debug.Log("tTALK END");
		//トリガー解除
		UICamera.genericEventHandler = null;

		tuto.SetActive(false);
		gameObject.SetActive(false);

		GameManager.Instance.TutorialEnd();
	}

	//----------------------ギミック
	void OnGimmic()
	{
		//会話フラグ解除
		animeFlag = false;

		// Clears animeFlag first; gimmicks outside 1–5 do nothing more. Cases 2–5 disable the talk
		// collider and hand control to OnClick through tapButton.
		switch(tGimmic)
		{
			case 1:
				//おしゃれ度表示
				GameManager.Instance.showEvePartcle.gameObject.SetActive(true);
				GameManager.Instance.showEvePartcle.Emit(20);
				GameManager.Instance.homeManager.eve.gameObject.SetActive(true);
				break;

			case 2:
				//作成ボタンタップ指定
				tapButton = "CreateButton";
				//コリジョン
				nextTBtn.enabled = false;

				//矢印位置変更
				arrow.localPositionXY(-512, 76);
				//矢印表示ON
				arrow.gameObject.SetActive(true);

				GameManager.Instance.common.SetActive(true);

				break;

			case 3:
				//作成ボタンタップ指定
				tapButton = "Detail";
				//コリジョン
				nextTBtn.enabled = false;
				
				//指to部位移動
				hand.gameObject.SetActive(true);
				// Three-point local path of 2 s, run five times, about 10 s, before the hand
				// hides.
				hand.DOLocalPath(new Vector3[] { new Vector3(-135, -180, 0), Vector3.zero, new Vector3(145, 50, 0) }, 2, PathType.CatmullRom, PathMode.Full3D, 10, null).SetLoops(5).
					OnComplete(() =>
					{
						hand.gameObject.SetActive(false);
					});

				//矢印位置変更
				arrow.localPositionXY(-12, 135);
				//矢印表示ON
				arrow.gameObject.SetActive(true);

				//会話いったんOFF
				tuto.SetActive(false);

				break;

			case 4:

				//おしゃれ度作成ボタンタップ
				tapButton = "ItemButtonN";
				//コリジョン
				nextTBtn.enabled = false;

				//矢印表示ON
				arrow.gameObject.SetActive(true);

				//会話いったんOFF
				tuto.SetActive(false);

				moveArrow(tDetailButton[0]);
				break;
			case 5:
				//マッサージBP
				tapButton = "Button";
				//コリジョン
				nextTBtn.enabled = false;

				//矢印表示OFF
				arrow.gameObject.SetActive(false);

				//会話いったんOFF
				tuto.SetActive(false);

				break;
		}
	}


	//---------------------BTAP
	void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			string touchName = UICamera.currentTouch.current.name;
			Debug.Log("OnPress : " + touchName);

			if (touchName != tapButton)
			{
				UICamera.selectedObject = null;
			}
		}
	}
	void OnClick()
	{
		string touchName = UICamera.currentTouch.current.name;

		Debug.Log("OnClick : " + touchName);

		// Clicks anywhere but the expected object are dropped here.
		if (touchName != tapButton)
		{
			return;
		}

		// The creation chain walks tCreateButton[0..7], so each of those transforms must carry the
		// name of the next case label, FirstButton through YesButton; otherwise the click falls to
		// default and tapButton stays the same.
		switch (touchName)
		{
			//作成ボタン
			case "CreateButton":
				//会話終了
				tuto.gameObject.SetActive(false);

				moveArrow(tCreateButton[0]);

				//指定部位
				tapButton = tCreateButton[0].name;
				break;

			//1行目作成ボタン
			case "FirstButton":

				moveArrow(tCreateButton[1]);

				//指定部位
				tapButton = tCreateButton[1].name;
				break;

			//1行目単語3番目
			case "WordButton13":

				moveArrow(tCreateButton[2]);

				//指定部位
				tapButton = tCreateButton[2].name;
				break;

			//2行目作成ボタン
			case "SecondButton":

				moveArrow(tCreateButton[3]);

				//指定部位
				tapButton = tCreateButton[3].name;
				break;

			//2行目単語1番目
			case "WordButton0":

				moveArrow(tCreateButton[4]);

				//指定部位
				tapButton = tCreateButton[4].name;
				break;

			//3行目作成ボタン
			case "ThirdButton":

				moveArrow(tCreateButton[5]);

				//指定部位
				tapButton = tCreateButton[5].name;
				break;

			//3行目単語1番目
			case "WordButton6":

				moveArrow(tCreateButton[6]);

				//指定部位
				tapButton = tCreateButton[6].name;
				break;

			//作成開始OK
			case "OKButton":

				moveArrow(tCreateButton[7]);

				//指定部位
				tapButton = tCreateButton[7].name;
				break;

			//作成開始Yes
			case "YesButton":

				//矢印表示OFF
				arrow.gameObject.SetActive(false);

				//次の指定部位
				tapButton = "EndButton";
				break;

			//完成
			case "EndButton":
				Debug.Log("Tutorial EndButton");
				//次の指定部位
				tapButton = "NextButton";

				break;

			//---------------------おしゃれ度部
			case "Detail":

				break;

			//おしゃれ度TOPタップ
			case "ItemButton":

				moveArrow(tDetailButton[1]);
				//指定部位
				tapButton = tDetailButton[1].name;

				//おしゃれ度UIボタンの名前を変更(次と同じボタンだと切り替わらないため)
				tDetailButton[0].name = "ItemButtonN";
				break;


			//「show eve」ボタン
			case "ItemButton4":

				moveArrow(tDetailButton[2]);

				//指定部位
				tapButton = tDetailButton[2].name;

				break;

			//おしゃれ度ギフトタップ
			case "GiftButton":

				// tapButton still holds GiftButton after the rename below, so no click is accepted
				// until OnDelay sets CloseButton 2.5 s later; ItemButton5 later expects
				// GiftButtonN.
				Invoke("OnDelay", 2.5f);

				// The Vector2 becomes a Vector3 with z 0, so this uses the local-space overload.
				moveArrow(new Vector2(-12, 135));

				tDetailButton[2].name = "GiftButtonN";
				break;

			//画面閉じるコリジョン反映
			case "CloseButton":

				//矢印表示OFF
				arrow.gameObject.SetActive(false);
				//会話再開
				continueTutorial2_2();

				break;

			//----------------おしゃれ度部
			case "ItemButtonN":

				moveArrow(tDetailButton[3]);

				tapButton = tDetailButton[3].name;
				break;

			case "ItemButton5":

				moveArrow(tDetailButton[2]);

				tapButton = "GiftButtonN";
				break;

			//ギフトにタップ
			case "GiftButtonN":

				//矢印表示OFF
				arrow.gameObject.SetActive(false);

				//次の指定部
				tapButton = "EndButton";
				break;

			//----------------完成部
			case "BackButton":

				//次の指定
				tapButton = "SBackButton";

				break;

			//完成部　戻る
			case "SBackButton":

				GameManager.Instance.HomeTutorial();

				//矢印表示OFF
				arrow.gameObject.SetActive(false);

				//会話再開
				continueTutorial();

				break;

			//ボタンタップ　BPたまる部位
			case "Button":

				// Only the fifth accepted tap resumes the talk; later taps just keep counting.
				bpCount++;
				if (bpCount == 5)
				{
					continueTutorial3();
				}

				break;

			default:

				Debug.Log("default : " + touchName);
				break;
		}
	}

	void OnDelay(){
		tapButton = "CloseButton";
	}

	/// <summary>
	/// Moves to a world position over 1 s; the Vector3 overload moves in local space.
	/// </summary>
	void moveArrow(Transform trans)
	{
		arrow.DOMove(trans.position, 1);
	}

	void moveArrow(Vector3 posi)
	{
		arrow.DOLocalMove(posi, 1);
	}

	//--------------------各テキスト代わり
	//ローカルからOP等を取得
	void OnLoadTutorial()
	{
		// Replaces tDataList with the JSON array from the Story/tutorial resource, mapped by
		// LitJson.
		var textAsset = Instantiate(Resources.Load("Story/tutorial")) as TextAsset;
		string jsonText = textAsset.text;

		tDataList = new List<tutoData>();
		tDataList.AddRange(JsonMapper.ToObject<tutoData[]>(jsonText));
	}

	//----------------------OP関連
	//OP
	public void showOP()
	{
		edNum = 0;

		GameManager.Instance.ChangeBGM(GameManager.PlayAudio.bgmOP, true);

		gameObject.SetActive(true);
		oped.SetActive(true);

		talkNum = -1;

		spName = opSPName;
		showText = opText;
		talkMax = opText.Length;

		label.text = string.Empty;
		image.spriteName = "clear";
		TalkComp();
	}

	//ED　勝利ルート
	public void showED1(bool end)
	{
		edNum = 1;

		GameManager.Instance.ChangeBGM(GameManager.PlayAudio.bgmOP, true);

		endingFlag = end;
		
		gameObject.SetActive(true);
		oped.SetActive(true);

		//会話リセット
		talkNum = -1;

		spName = edSPName1;
		showText = edText1;
		talkMax = edText1.Length;

		label.text = string.Empty;
		image.spriteName = "clear";
		TalkComp();
	}

	//ED　エンディングアイコン入力前メッセージ
	public void showED2(bool end)
	{
		edNum = 2;

		//何もなしサウンド
		GameManager.Instance.ChangeBGM(GameManager.PlayAudio.stop, true);

		endingFlag = end;
		
		gameObject.SetActive(true);
		oped.SetActive(true);

		//会話リセット
		talkNum = -1;

		spName = edSPName2;
		showText = edText2;
		talkMax = edText2.Length;

		label.text = string.Empty;
		image.spriteName = "clear";
		TalkComp();
	}

	//文字送り
	public void OnNext()
	{
		//アニメ中ははじく
		if (animeFlag) return;

		//会話終了
		if (talkNum >= talkMax)
		{
			animeFlag = true;
			TalkEnd();
			return;
		}

		//会話中断
		if (talkFlag)
		{
			DOTween.Complete("opedTalks");
		}

		else
		{
			talkFlag = true;

			// 文字送り実行
			float time = showText[talkNum].Length * 0.08f;
			// At 0.08 s per character, 25 characters take 2 s; TalkComp runs on completion, early
			// taps included.
			DOTween.To(() => string.Empty, x => label.text = x, showText[talkNum], time)
				.SetEase(Ease.Linear)
				.SetId("opedTalks")
				.OnComplete(TalkComp);
		}
	}

	//文字送り終わった後
	void TalkComp()
	{
		// If the next line's background is fadeOut, this schedules a fade after 0.8 s. If talkNum
		// runs past spName or the sprite differs, it schedules the black overlay after 1.2 s.
		// Either way taps stay blocked until the transition calls OnNext itself. A matching
		// background waits for a tap.
		talkNum++;
		talkFlag = false;

		//フェードアウト種類
		if (talkNum < spName.Length && spName[talkNum] == "fadeOut")
		{
			animeFlag = true;
			nextBtn.enabled = false;
			Invoke("OnFadeOut", 0.8f);
		}

		//白黒フェードアウト
		else if (talkNum >= spName.Length || image.spriteName != spName[talkNum])
		{
			animeFlag = true;
			nextBtn.enabled = false;
			Invoke("OnBWOut", 1.2f);
		}
	}

	//会話終了
	void TalkEnd()
	{
		// In the tutorial the name form opens and this object stays active; otherwise GameClear
		// runs if endingFlag is set, the story manager is told, and this object hides.
		Debug.Log("TALK END");

		oped.SetActive(false);
		animeFlag = false;

		//BGM変更
		GameManager.Instance.ChangeBGM(GameManager.PlayAudio.bgm1, true);

		//チュートリアルだったら次タップへ
		if (GameManager.Instance.TutorialFlag)
		{
			GameManager.Instance.dialogManager.ShowNameForm();
		}
		else
		{
			//エンディングフラグがtrueならクリア演出
			if (endingFlag) GameManager.Instance.GameClear();

			//ストーリーからOPEDの終わりを知らせる
			GameManager.Instance.storyManager.OnHideOPED();

			gameObject.SetActive(false);
		}
	}

	//フェードアウト
	void OnFadeOut()
	{
		// Fades the background out over 2 s, resets it to clear at full alpha, then OnNext types
		// the next line or ends the talk.
		label.text = string.Empty;

		DOTween.To(() => image.alpha, (alpha) =>
		{
			image.alpha = alpha;
		}, 0, 2).OnComplete(() =>
		{
			image.spriteName = "clear";
			image.alpha = 1;
			animeFlag = false;
			nextBtn.enabled = true;
			OnNext();
		});
	}

	//白黒アウト
	void OnBWOut()
	{
		// The black overlay goes opaque in 1 s, the background swaps to spName[talkNum] or to
		// clear past its end, and the overlay clears in 1 s before OnNext.
		label.text = string.Empty;
		black.alpha = 0;
		black.gameObject.SetActive(true);

		DOTween.To(() => black.alpha, (alpha) =>
		{
			black.alpha = alpha;
		}, 1, 1).OnComplete(() =>
		{
			if (talkNum < spName.Length)
			{
				image.spriteName = spName[talkNum];
			}
			else
			{
				image.spriteName = "clear";
			}

			DOTween.To(() => black.alpha, (alpha) =>
			{
				black.alpha = alpha;
			}, 0, 1).OnComplete(() =>
			{
				//ED2　非正規エンディングは最後のみBGMを変更
				if (edNum == 2 && talkNum == 11) GameManager.Instance.ChangeBGM(GameManager.PlayAudio.bgmED2, true);

				// The ED2 music change happens as the overlay clears, before OnNext types the line
				// at index 11.
				animeFlag = false;
				nextBtn.enabled = true;
				OnNext();
			});
		});
	}
}
