/*
 * Runs the story screen, which is a paged character selector plus a line-by-line talk player.
 * tempPage indexes createIdArray to get a character id, and the arrows, direct taps and the
 * scroll-finished callback all move it and update the name label and button states. Choosing a
 * story checks the unlock count, loads JSON lines from Resources into talkDataList, and TalkStart
 * then plays them through OnTalk as typewriter tweens with the id "Talks", or as full-screen fades
 * for effect lines. When the lines run out, BackSelect picks one of several paths: the ending
 * flow, a follow-up story for id 10, a return home, or a return to the character detail.
 */
using UnityEngine;
using LitJson;
using DG.Tweening;
using System.Collections.Generic;

public class StoryManager : ScreenManager
{
	[SerializeField]
	private GameObject select;

	[SerializeField]
	private int selectStage;

	[SerializeField]
	private int selectTalk;

	[SerializeField]
	private int pageMax;

	[SerializeField]
	private int tempPage;

	[SerializeField]
	private StoryButtons[] storyBtns;

	[SerializeField]
	private UIButton arrowL;

	[SerializeField]
	private UIButton arrowR;

	[SerializeField]
	private UIButton selectBtn;

	[SerializeField]
	private string tempCenter;

	[SerializeField]
	private UIScrollView scroll;

	[SerializeField]
	private UICenterOnChild grid;

	[SerializeField]
	private Transform btns;

	[SerializeField]
	private UILabel nameLabel;

	[SerializeField]
	private UILabel percentLabel;

	[SerializeField]
	private GameObject talk;

	[SerializeField]
	private GameObject backBtn;

	[SerializeField]
	private List<talkData> talkDataList;

	[SerializeField]
	private bool talkFlag;

	[SerializeField]
	private bool takeruFlag;

	[SerializeField]
	private bool endingFlag;

	[SerializeField]
	private bool normalFlag;

	[SerializeField]
	private bool animeFlag;

	[SerializeField]
	private bool RSFlag;

	[SerializeField]
	private BoxCollider talkTap;

	[SerializeField]
	private int talkNum;

	[SerializeField]
	private int talkNameNum;

	[SerializeField]
	private int talkMax;

	[SerializeField]
	private float talkSpeed;

	[SerializeField]
    private UISprite bwWall;

	[SerializeField]
	private UISprite arrow;

	[SerializeField]
	private UILabel talkLabel;

	[SerializeField]
	private UILabel talkName;

	[SerializeField]
	private Color kanojoC;

	[SerializeField]
	private Color eveC;

	[SerializeField]
	private UISprite[] endSP;

	[SerializeField]
	private BoxCollider[] endBox;

	private void Start()
	{
		// Gives the highest page index, which OnRight uses as its stop.
		this.pageMax = this.grid.transform.childCount - 1;
		this.grid.onFinished = this.OnScrollFinished;
	}

	private void OnEnable()
	{
		// Each enable starts again on the first page and rewinds the scroll view.
		this.tempPage = 0;
		this.ChangeName();
		this.scroll.ResetPosition();
	}

	public void OnSelectMove()
	{
		// While GameManager sets scMoveLock, every page change on this screen is ignored.
		if (GameManager.Instance.scMoveLock)
		{
			return;
		}
		// The tapped button's name is its page index, so the buttons must be named "0", "1" and so
		// on.
		this.tempPage = int.Parse(UIButton.current.name);
		this.ChangeName();
		this.grid.CenterOn(this.grid.transform.GetChild(this.tempPage));
	}

	public void OnLeft()
	{
		if (GameManager.Instance.scMoveLock)
		{
			return;
		}
		if (this.tempPage == 0)
		{
			return;
		}
		this.tempPage--;
		this.ChangeName();
		this.grid.CenterOn(this.grid.transform.GetChild(this.tempPage));
	}

	public void OnRight()
	{
		if (GameManager.Instance.scMoveLock)
		{
			return;
		}
		if (this.tempPage == this.pageMax)
		{
			return;
		}
		this.tempPage++;
		this.ChangeName();
		this.grid.CenterOn(this.grid.transform.GetChild(this.tempPage));
	}

	public void ConfirmPercent()
	{
		// Percentage of 105 entries read; e.g. 21 read gives 21/105*100 = 20, shown as "020" by
		// the 000 format.
		this.percentLabel.text = string.Format("达成率{0:000}%", GameManager.Instance.alreadyReadCount / 105f * 100f);
	}

	private void ChangeName()
	{
		// Page 10 shows GameManager's charaName; every other page looks its name up by page index.
		if (this.tempPage != 10)
		{
			this.nameLabel.text = string.Format("{0}的故事   ", GameManager.Instance.getCharacterName(this.tempPage));
			return;
		}
		this.nameLabel.text = string.Format("{0}的故事   ", GameManager.Instance.charaName);
	}

	private void OnScrollFinished()
	{
		string name = this.grid.centeredObject.name;
		if (this.tempCenter.Equals(name))
		{
			return;
		}
		this.tempCenter = name;
		// The centered child's name must parse as an int; pages 0 and 10 are the end pages for the
		// arrows.
		this.tempPage = int.Parse(name);
		if (this.tempPage == 0)
		{
			this.arrowL.isEnabled = false;
			this.arrowR.isEnabled = true;
		}
		else if (this.tempPage == 10)
		{
			this.arrowL.isEnabled = true;
			this.arrowR.isEnabled = false;
		}
		else
		{
			this.arrowL.isEnabled = true;
			this.arrowR.isEnabled = true;
		}
		// Unity's bool test skips this when no button was disabled before or it was destroyed.
		if (this.selectBtn)
		{
			this.selectBtn.isEnabled = true;
		}
		// The button for the centered page is disabled so it cannot be picked again; the previous
		// one was re-enabled above.
		this.selectBtn = this.btns.GetChild(this.tempPage).GetComponent<UIButton>();
		this.selectBtn.isEnabled = false;
	}

	public void OnShowOP()
	{
		// Hides this screen while the tutorial manager plays the scene; OnHideOPED shows it again.
		this.myUI.SetActive(false);
		GameManager.Instance.tutorialManager.showOP();
		// Each viewing sends one Google Analytics event, whose action names what was shown.
		GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory("故事阅读数   ");
		GoogleAnalytics.Client.SetEventAction("OP");
		GoogleAnalytics.Client.Send();
	}

	public void OnShowED1()
	{
		this.myUI.SetActive(false);
		GameManager.Instance.tutorialManager.showED1(false);
		GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory("故事阅读数   ");
		GoogleAnalytics.Client.SetEventAction("ED1");
		GoogleAnalytics.Client.Send();
	}

	public void OnShowED2()
	{
		this.myUI.SetActive(false);
		GameManager.Instance.tutorialManager.showED2(false);
		GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory("故事阅读数   ");
		GoogleAnalytics.Client.SetEventAction("ED2");
		GoogleAnalytics.Client.Send();
	}

	public void OnHideOPED()
	{
		this.myUI.SetActive(true);
	}

	public void OnPreEnding()
	{
		// Fixed ending scene: page 10, stage 1, talk 3. endingFlag makes BackSelect go home and
		// show the choices instead of the normal return.
		this.endingFlag = true;
		this.tempPage = 10;
		this.selectStage = 1;
		this.selectTalk = 3;
		GameManager.Instance.OnShowStoryCharacter(10, 0);
		this.select.SetActive(false);
		this.TalkInit();
	}

	/// <summary>
	/// The three handlers map their button groups to stages 0, 1 and 2.
	/// </summary>
	public void OnSelectOne(string num)
	{
		this.OnSelectStory(0, int.Parse(num));
	}

	public void OnSelectTwo(string num)
	{
		this.OnSelectStory(1, int.Parse(num));
	}

	public void OnSelectThree(string num)
	{
		this.OnSelectStory(2, int.Parse(num));
	}

	private void OnSelectStory(int stage, int num)
	{
		// Selection is ignored unless the common UI is active.
		if (!GameManager.Instance.common.activeSelf)
		{
			return;
		}
		// A negative id means the page has no character. For other ids the stage offsets the
		// number: stage 0 uses num, stage 1 uses num+2 and stage 2 uses num+5, so stage 1 with num
		// 1 gives story 3. Id 10 uses num as it is.
		int charaID = GameManager.Instance.createIdArray[this.tempPage];
		int storyNum = 0;
		if (charaID != 10)
		{
			if (charaID < 0)
			{
				return;
			}
			switch (stage)
			{
				case 0:
					storyNum = num;
					break;
				case 1:
					storyNum = num + 2;
					break;
				case 2:
					storyNum = num + 5;
					break;
			}
		}
		else
		{
			storyNum = num;
		}
		Debug.Log("cId    : " + charaID);
		Debug.Log("number : " + storyNum);
		// A story plays only if its number is within the character's unlock count. When RSFlag,
		// read from RSArrays, is true, TalkStart shows the back button and OnRSConfirm records
		// nothing.
		if (storyNum <= GameManager.Instance.anLockStoryArray[charaID])
		{
			this.RSFlag = GameManager.Instance.RSArrays[charaID][storyNum];
			GameManager.Instance.OnShowStoryCharacter(charaID, stage);
			this.selectStage = stage + 1;
			this.selectTalk = storyNum;
			this.select.SetActive(false);
			this.TalkInit();
			GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
			GoogleAnalytics.Client.SetEventCategory("故事阅读数   ");
			GoogleAnalytics.Client.SetEventAction(string.Format("character{0}_{1}", charaID, storyNum));
			GoogleAnalytics.Client.Send();
		}
	}

	public void OnAnLockStory(int createID, int storyNum)
	{
		this.storyBtns[createID].ShowStoryIcon(storyNum);
	}

	public void OnAnLockEnding(int i)
	{
		// Each unlocked ending counts as read, swaps in its thumbnail (i=0 gives "thumbnail_ed1"),
		// enables its collider and refreshes the percentage.
		GameManager.Instance.alreadyReadCount++;
		this.endSP[i].spriteName = "thumbnail_ed" + (i + 1);
		this.endBox[i].enabled = true;
		this.ConfirmPercent();
	}

	private void TalkInit()
	{
		Debug.Log("TalkInit");
		// normalFlag makes BackSelect only hide the character and back button when the talk ends,
		// instead of taking the detail path.
		this.normalFlag = true;
		this.animeFlag = false;
		this.talkFlag = false;
		this.talkNum = 0;
		this.OnLoadStory(GameManager.Instance.createIdArray[this.tempPage], this.selectStage, this.selectTalk);
		this.talkMax = this.talkDataList.Count;
		this.talkLabel.text = string.Empty;
		this.talkName.text = string.Empty;
		// talkNameNum is the names index OnTalk uses for speaker 0.
		this.talkNameNum = GameManager.Instance.createIdArray[this.tempPage];
	}

	public void OnSelectInitStory(int id, int stage)
	{
		Debug.Log("OnSelectInitStory ID : " + id);
		// Maps the character id back to its page through createNumArray. For ordinary ids this
		// loads the newest unlocked story. For id 10 it first raises the unlock count, updates
		// that page's icon and saves the array. It does not reset the talk state, so BackSelect
		// calls OnTalkInit afterwards.
		this.tempPage = GameManager.Instance.createNumArray[id];
		this.selectStage = stage;
		if (id != 10)
		{
			this.selectTalk = GameManager.Instance.anLockStoryArray[id];
		}
		else
		{
			GameManager.Instance.anLockStoryArray[10]++;
			this.OnAnLockStory(GameManager.Instance.createNumArray[10], GameManager.Instance.anLockStoryArray[10]);
			this.selectTalk = GameManager.Instance.anLockStoryArray[10];
			PlayerPrefsX.SetIntArray("PlayerPrefsAnLockStory", GameManager.Instance.anLockStoryArray);
			PlayerPrefs.Save();
		}
		this.select.SetActive(false);
		this.OnLoadStory(id, this.selectStage, this.selectTalk);
	}

	public void OnTalkInit()
	{
		Debug.Log("OnTalkInit");
		// Clears RSFlag and normalFlag, unlike TalkInit, so the follow-up talk ends through the
		// full detail path in BackSelect.
		this.RSFlag = false;
		this.normalFlag = false;
		this.animeFlag = false;
		this.talkFlag = false;
		this.talkNum = 0;
		this.talkMax = this.talkDataList.Count;
		this.talkLabel.text = string.Empty;
		this.talkName.text = string.Empty;
		this.talkNameNum = GameManager.Instance.createIdArray[this.tempPage];
	}

	public void TalkStart()
	{
		this.talk.SetActive(true);
		this.talkTap.enabled = true;
		this.arrow.alpha = 0f;
		// The back button shows only when RSFlag is set.
		this.backBtn.SetActive(this.RSFlag);
		this.OnTalk();
		GameManager.Instance.ChangeBGM(GameManager.PlayAudio.bgm3, true);
	}

	public void OnTalk()
	{
		// animeFlag blocks taps during a fade.
		if (this.animeFlag)
		{
			return;
		}
		if (this.talkNum >= this.talkMax)
		{
			this.BackSelect();
			return;
		}
		// A tap during a running line completes the "Talks" tween, and its OnComplete runs
		// TalkComp, so the first tap reveals the whole line and the next one moves on.
		if (this.talkFlag)
		{
			DOTween.Complete("Talks");
		}
		else
		{
			int extra = this.talkDataList[this.talkNum].Extra;
			if (extra < 3)
			{
				int character = this.talkDataList[this.talkNum].Character;
				// Text is a format string in which {0} becomes the player's charaName.
				string text = string.Format(this.talkDataList[this.talkNum].Text, GameManager.Instance.charaName);
				this.talkFlag = true;
				// 0.065 s per character; e.g. a 40-character line takes 2.6 s.
				this.talkSpeed = text.Length * 0.065f;
				this.arrow.alpha = 0f;
				// Speaker 0 uses the current character's name, speakers 1 and 2 use fixed names at
				// indices 10 and 11, and speaker 3 has no name; any other value keeps the previous
				// name and colour.
				switch (character)
				{
					case 0:
						this.talkLabel.color = this.kanojoC;
						this.talkName.color = this.kanojoC;
						this.talkName.text = GameManager.Instance.names[this.talkNameNum];
						break;
					case 1:
						this.talkLabel.color = this.eveC;
						this.talkName.color = this.eveC;
						this.talkName.text = GameManager.Instance.names[10];
						break;
					case 2:
						this.talkName.color = Color.black;
						this.talkLabel.color = Color.black;
						this.talkName.text = GameManager.Instance.names[11];
						break;
					case 3:
						this.talkName.color = Color.black;
						this.talkLabel.color = Color.black;
						this.talkName.text = string.Empty;
						break;
				}
				GameManager.Instance.OnVoice(this.talkDataList[this.talkNum].Voice);
				GameManager.Instance.OnExtraAnime(extra);
				GameManager.Instance.OnAnimation(this.talkDataList[this.talkNum].Face, this.talkDataList[this.talkNum].Body);
				// Tweens the label from empty to the full text at a linear rate, revealing it
				// character by character.
				DOTween.To(() => string.Empty, delegate(string x)
				{
					this.talkLabel.text = x;
				}, text, this.talkSpeed).SetEase(Ease.Linear).OnComplete(this.TalkComp).SetId("Talks");
			}
			else
			{
				// Extra 3 fades to white and any larger value fades to black.
				this.animeFlag = true;
				this.OnBWOut(extra == 3);
			}
		}
	}

	private void TalkComp()
	{
		// Advances to the next line and shows the continue arrow.
		this.talkNum++;
		this.talkFlag = false;
		this.arrow.alpha = 1f;
	}

	public void TalkEnd()
	{
		this.select.SetActive(true);
		this.talk.SetActive(false);
		GameManager.Instance.ChangeBGM(GameManager.PlayAudio.bgm1, true);
	}

	public void BackSelect()
	{
		this.talkTap.enabled = false;
		Debug.Log("ALEADY READ COUNT BEFORE : " + GameManager.Instance.alreadyReadCount);
		// The branches are checked in this order: ending, first-read follow-up, takeruFlag,
		// normalFlag, then return to the detail.
		if (this.endingFlag)
		{
			this.endingFlag = false;
			this.TalkEnd();
			GameManager.Instance.ShowHome();
			GameManager.Instance.dialogManager.ShowChoises();
			return;
		}
		// When OnRSConfirm reports true, the id 10 stage 1 story plays next, and takeruFlag sends
		// its end back home.
		if (this.OnRSConfirm())
		{
			this.takeruFlag = true;
			this.OnSelectInitStory(10, 1);
			this.OnTalkInit();
			GameManager.Instance.OnContinueStory();
			return;
		}
		// This branch does not return, so after ShowHome the code continues below; OnTalkInit has
		// cleared normalFlag, so it reaches TalkEnd.
		if (this.takeruFlag)
		{
			this.takeruFlag = false;
			GameManager.Instance.OnHideStoryCharacter();
			GameManager.Instance.ShowHome();
		}
		if (this.normalFlag)
		{
			this.backBtn.SetActive(false);
			GameManager.Instance.OnHideStoryCharacter();
			return;
		}
		this.TalkEnd();
		GameManager.Instance.common.SetActive(true);
		GameManager.Instance.OnResetTrigger();
		GameManager.Instance.ShowDetail(GameManager.Instance.createIdArray[this.tempPage]);
		if (!GameManager.Instance.TutorialFlag && this.tempPage != 10)
		{
			// Story numbers 0, 2 and 5 are the first story of stages 0, 1 and 2 under
			// OnSelectStory's offsets.
			if (this.selectTalk == 0 || this.selectTalk == 2 || this.selectTalk == 5)
			{
				GameManager.Instance.dialogManager.ShowShare();
			}
		}
	}

	private bool OnRSConfirm()
	{
		// A story counts as read only when RSFlag is false: it records completion, marks the
		// button, and returns GameManager's follow-up check.
		if (!this.RSFlag)
		{
			Debug.Log("FIRST FINISH !");
			GameManager.Instance.OnSelectStoryReadComp(this.talkNameNum, this.selectTalk);
			this.storyBtns[this.tempPage].OnReadStory(this.selectTalk);
			Debug.Log("ALEADY READ COUNT : " + GameManager.Instance.alreadyReadCount);
			return GameManager.Instance.OnConfirmTStoryPercents();
		}
		return false;
	}

	private void OnBWOut(bool white)
	{
		this.talkLabel.text = string.Empty;
		this.bwWall.color = (white ? Color.white : Color.black);
		this.bwWall.alpha = 0f;
		this.bwWall.gameObject.SetActive(true);
		// Fades from 0 to 1 over 1 s and Yoyo plays it back to 0, 2 s in all, before BWComp runs.
		DOTween.To(() => this.bwWall.alpha, delegate(float alpha)
		{
			this.bwWall.alpha = alpha;
		}, 1f, 1f).SetLoops(2, LoopType.Yoyo).OnComplete(this.BWComp);
	}

	private void BWComp()
	{
		this.bwWall.gameObject.SetActive(false);
		this.animeFlag = false;
		// The fade counts as a line. With talkMax 5, a fade at index 3 makes talkNum 4, which
		// reaches talkMax-1 and ends the talk.
		this.TalkComp();
		if (this.talkNum >= this.talkMax - 1)
		{
			Debug.Log("BWComp : BackSelect");
			this.BackSelect();
			return;
		}
		Debug.Log("BWComp : OnTalk");
		this.OnTalk();
	}

	private void OnLoadStory(int chara, int stage, int num)
	{
		Debug.Log("chara : " + chara);
		Debug.Log(num);
		// The path uses only the character and the story number; stage is not part of it. The
		// loaded asset is instantiated, read and then destroyed.
		TextAsset textAsset = Object.Instantiate(Resources.Load(string.Format("Story/{0}/{1}", chara, num))) as TextAsset;
		string json = textAsset.text;
		Object.Destroy(textAsset);
		this.talkDataList = new List<talkData>();
		// Replaces the whole list, so the lines of the previous story are dropped.
		this.talkDataList.AddRange(JsonMapper.ToObject<talkData[]>(json));
	}
}

/// <summary>
/// One talk line as OnTalk uses it: Character picks the speaker, Face and Body go to OnAnimation,
/// Voice goes to OnVoice, Extra below 3 goes to OnExtraAnime and 3 or more plays a fade, and Text
/// is a format string.
/// </summary>
[System.Serializable]
public class talkData
{
	public int Character;

	public int Face;

	public int Body;

	public int Voice;

	public int Extra;

	public string Text;
}
