/*
 * Exercises the settings screen and what it opens: the sound switches, the name form, credits,
 * how-to pages and the ten-tap logo bonus. It also covers the review and share dialogs reached
 * through shopping and stories, pause and resume with their time stamp, notifications and
 * time-away recovery, and scene components that run on their own. Tests start from AfterTutorial
 * saves and often quit and relaunch to check that a choice persists. They check results through
 * the game manager's fields, saved preferences, shown labels and the lines collected in
 * Debug.lines.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The setting screen, the dialogs it and the shop/story open, pause/resume/quit, the scene's
// self-running components and the motion-test scene.
public class SettingsDialogsTests : Game
{
	/// <summary>
	/// Reads a field as a Unity object, so the filter's material can be compared by reference.
	/// </summary>
	static UnityEngine.Object Field(object target, string name) { return Get<UnityEngine.Object>(target, name); }

	void OpenSetting(int bp = 510, params object[] more)
	{
		AfterTutorial(bp, more);
		Start();
		Do("tap SettingButton", "wait 1");
	}

	int Hearts(int room)
	{
		// Counts the active children of the given room's heart pool, which are the hearts shown in
		// that room.
		return Active(Get<Pool>(gm.hartManager[room], "hartPool").transform);
	}

	static int Active(Transform t)
	{
		return Enumerable.Range(0, t.childCount).Count(i => t.GetChild(i).gameObject.activeSelf);
	}

	void Buy()
	{
		// Buys the first shop item once. The last review test's 510 − 8 × 10 check counts each of
		// these purchases as 10 BP.
		Do("tap ShopGrid/0/Item", "wait 1", "tap BuyButton", "wait 1", "tap SuccessOK", "wait 1");
	}

	// Creates boyfriend 1 (keywords 14, 1, 7) outside the tutorial and reads his first story to its end
	// (the guide's first story already read, so no guide story follows it).
	void CreateAndReadFirstStory()
	{
		AfterTutorial(510, "PlayerPrefsInitCreate", 0, "PlayerPrefsAnLockStory", Slots(2, -1, 0),
			"PlayerPrefsStoryRS10", new[] { true, false, false, false, false, false, false, false, false, false, false });
		Start();
		Do("tap CreateButton", "wait 1", "tap FirstButton", "tap WordButton14", "tap SecondButton", "tap WordButton1",
			"tap ThirdButton", "tap WordButton7", "tap OKButton", "wait 1", "tap YesButton", "wait 8", "tap EndButton", "wait 3");
		// Next is tapped every two seconds until the share dialog appears. The cap of 30 tries
		// ends the loop even if it never appears.
		for (int i = 0; i < 30 && Dialog != "dShare"; i++)
		{
			Tap("NextButton");
			Do("wait 2");
		}
	}

	[Fact]
	public void SoundVoiceAndPushSwitchesAreKeptAcrossLaunches()
	{
		OpenSetting();
		// All four switches are turned off. After a quit and relaunch the flags are still off, all
		// three audio sources are muted, and each button is drawn grey (0.5, 0.5, 0.5).
		Do("tap BGMButton", "tap SEButton", "tap VoiceButton", "tap PushButton");
		Assert.False(gm.bgmFlag || gm.seFlag || gm.voiceFlag || gm.pushFlag);
		Host.Quit();
		Launch();
		Assert.False(gm.bgmFlag || gm.seFlag || gm.voiceFlag || gm.pushFlag);
		foreach (var source in new[] { "audioBGM", "audioSE", "audioVOICE" }) Assert.True(Get<AudioSource>(gm, source).mute, source);
		Do("tap StartButton", "wait 2", "tap SettingButton", "wait 1");
		var off = new Color(0.5f, 0.5f, 0.5f, 1);
		foreach (var b in new[] { "BGMButton", "SEButton", "VoiceButton", "PushButton" })
			Assert.True(Host.Find(b).GetComponent<UISprite>().color.Equals(off), b);
		// Turning BGM back on unmutes its source at once.
		Do("tap BGMButton");
		Assert.True(gm.bgmFlag);
		Assert.False(Get<AudioSource>(gm, "audioBGM").mute);
	}

	[Fact]
	public void TenTapsOnTheLogoGive500BPOnlyOnceEvenAfterARelaunch()
	{
		OpenSetting(510);
		// Nine taps give nothing, and the tenth adds 500 (510 → 1010) and shows its dialog.
		// Further rounds of ten add nothing, whether in the same run or after a relaunch, so the
		// one-time flag is saved.
		Do(Times(9, "tap Logo"));
		Assert.Equal(510, gm.currency_free);
		Do("tap Logo");
		Assert.Equal(1010, gm.currency_free);
		Assert.Equal("dTop10", Dialog);
		Do("tap DialogClose");
		Do(Times(10, "tap Logo"));
		Assert.Equal(1010, gm.currency_free);
		Host.Quit();
		Launch();
		Do("tap StartButton", "wait 2", "tap SettingButton", "wait 1");
		Do(Times(10, "tap Logo"));
		Assert.Equal(1010, gm.currency_free);
		Assert.Equal("none", Dialog);
	}

	[Fact]
	public void TheNameFormChangesThePlayersNameEverywhere()
	{
		OpenSetting();
		Do("tap NameButton", "wait 1");
		Assert.True(Shown("NameForm"));
		Assert.False(Shown("BGMButton"));
		Do("type NameInput 阿花", "tap Submit", "wait 1");
		Assert.False(Shown("NameForm"));
		Assert.True(Shown("BGMButton"));
		// The new name shows in the settings label and is stored at names[11], after the eleven
		// character slots. It survives a relaunch as charaName.
		Assert.Equal("单身狗玩家名：阿花    ", Text("UserName"));
		Assert.Equal("阿花", gm.names[11]);
		Host.Quit();
		Launch();
		Assert.Equal("阿花", gm.charaName);
	}

	[Fact]
	public void TheCreditButtonOpensTheCreditDialog()
	{
		OpenSetting();
		Do("tap CreditButton", "wait 1");
		Assert.Equal("dCredit", Dialog);
		Assert.Equal("制作：开发团队", Text("dCredit/Text"));
		Do("tap DialogClose");
		Assert.Equal("none", Dialog);
		Assert.False(Shown("dCredit"));
	}

	[Fact]
	public void HowToPagesTurnWithinTheFirstAndTheThirdPage()
	{
		OpenSetting();
		Do("tap HowToButton", "wait 1");
		Assert.Equal("dHowTo", Dialog);
		// The how-to dialog has three pages, with sprites howtoplay_0 to howtoplay_2. The left
		// arrow refuses on the first page and the right arrow on the last.
		Assert.False(Tap("HowToLeft"));
		Do("tap HowToRight", "tap HowToRight");
		Assert.Equal("howtoplay_2", Host.Find("HowToSP").GetComponent<UISprite>().spriteName);
		Assert.Equal("让他进化吧！", Text("HowToText"));
		Assert.False(Tap("HowToRight"));
		Do("tap HowToLeft");
		Assert.Equal("送礼物吧！", Text("HowToText"));
		Do("tap HowToLeft");
		Assert.Equal("howtoplay_0", Host.Find("HowToSP").GetComponent<UISprite>().spriteName);
		Assert.Equal("抚摸男友吧！", Text("HowToText"));
		Assert.False(Tap("HowToLeft"));
	}

	[Fact]
	public void ReviewRateOpensTheStoreAndIsNeverAskedAgain()
	{
		AfterTutorial(510, "PlayerPrefsInitShop", 0);
		Start();
		Do("tap ShopButton", "wait 1");
		// The first purchase asks for a review. Rate opens the store page, and after that no
		// purchase asks again, even after a relaunch.
		Buy();
		Assert.Equal("dReview", Dialog);
		Debug.lines.Clear();
		Do("tap Rate", "wait 1");
		Assert.Contains("OpenURL: https://play.example/app", Debug.lines);
		Assert.Equal("none", Dialog);
		Buy();
		Assert.Equal("none", Dialog);
		Host.Quit();
		Launch();
		Do("tap StartButton", "wait 2", "tap ShopButton", "wait 1");
		Buy();
		Assert.Equal("none", Dialog);
	}

	[Fact]
	public void ReviewLaterAsksAgainOnTheThirdPurchaseAndNeverStopsIt()
	{
		AfterTutorial(510, "PlayerPrefsInitShop", 0);
		Start();
		Do("tap ShopButton", "wait 1");
		Buy();
		// Later postpones the request: the next two purchases pass without it, and the third after
		// Later asks again. Never then stops it for good and opens no store page. The eight
		// purchases cost 8 × 10 BP.
		Do("tap Later", "wait 1");
		Buy();
		Assert.Equal("none", Dialog);
		Buy();
		Assert.Equal("none", Dialog);
		Buy();
		Assert.Equal("dReview", Dialog);
		Debug.lines.Clear();
		Do("tap Never", "wait 1");
		for (int i = 0; i < 4; i++)
		{
			Buy();
			Assert.Equal("none", Dialog);
		}
		Assert.DoesNotContain(Debug.lines, l => l.StartsWith("OpenURL"));
		Assert.Equal(510 - 8 * 10, gm.currency_free);
	}

	[Fact]
	public void ShareOnTwitterCopiesTheShareImageAndPostsIt()
	{
		CreateAndReadFirstStory();
		Assert.Equal("dShare", Dialog);
		// The share image is absent before sharing. After the tap it exists in the save folder,
		// byte for byte equal to the streaming-assets copy, and the logged share line names
		// boyfriend 1 and the file.
		string image = Path.Combine(save, "share_logo.jpg");
		Assert.False(File.Exists(image));
		Debug.lines.Clear();
		Do("tap Twitter", "wait 1");
		Assert.Equal("none", Dialog);
		Assert.True(File.Exists(image));
		Assert.Equal(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "share_logo.jpg")), File.ReadAllBytes(image));
		Assert.Contains(Debug.lines, l => l.StartsWith("Share on Twitter") && l.Contains("男友1") && l.Contains("share_logo.jpg"));
	}

	[Fact]
	public void ShareOnLineOpensALineAddress()
	{
		CreateAndReadFirstStory();
		Assert.Equal("dShare", Dialog);
		Debug.lines.Clear();
		Do("tap LINE", "wait 1");
		Assert.Equal("none", Dialog);
		// The message is escaped into the address, so the check escapes the character name the
		// same way. No share-on line is logged for this route.
		Assert.Contains(Debug.lines, l => l.StartsWith("OpenURL: http://line.naver.jp/R/msg/text/?") && l.Contains(Uri.EscapeDataString("男友1")));
		Assert.DoesNotContain(Debug.lines, l => l.StartsWith("Share on"));
	}

	[Fact]
	public void CreateAndShopExplainThemselvesOnlyOnTheFirstVisit()
	{
		AfterTutorial();
		Start();
		Do("tap CreateButton", "wait 1");
		Assert.Equal("dInit", Dialog);
		// Each screen's first visit shows its own text from initText: entry 1 for create, entry 2
		// for shop. A second visit shows nothing, and neither does a visit after a relaunch, so
		// both flags are saved.
		Assert.Equal(Get<string[]>(gm.dialogManager, "initText")[1], Text("InitLabel"));
		Do("tap DialogClose", "tap CBackButton", "wait 1", "tap ShopButton", "wait 1");
		Assert.Equal("dInit", Dialog);
		Assert.Equal(Get<string[]>(gm.dialogManager, "initText")[2], Text("InitLabel"));
		Do("tap DialogClose", "tap CreateButton", "wait 1");
		Assert.Equal("none", Dialog);
		Host.Quit();
		Launch();
		Do("tap StartButton", "wait 2", "tap ShopButton", "wait 1");
		Assert.Equal("none", Dialog);
		Do("tap CreateButton", "wait 1");
		Assert.Equal("none", Dialog);
	}

	[Fact]
	public void PauseStampsTheTimeAndSchedulesANotificationOnlyWithPushOn()
	{
		// The notification list is taken from the controller's singleton before the game starts
		// and is read again after each step.
		var notes = SA_Singleton<UM_NotificationController>.Instance.scheduled;
		AfterTutorial(510, "PlayerPrefsStrokePoint", 0f, "PlayerPrefsAdsTime", 100);
		Start();
		Do("pause");
		// The stamp is parsed with the invariant culture and must be within a few seconds of now.
		var stamp = DateTime.Parse(PlayerPrefs.GetString("PrefsTimeStamp", ""), CultureInfo.InvariantCulture);
		Assert.InRange((DateTime.Now - stamp).TotalSeconds, -1, 5);
		Assert.Single(notes);
		float time = Time.time;
		Do("wait 1");
		// Time.time does not move while the game is paused.
		Assert.Equal(time, Time.time);
		Do("resume");
		// Resuming clears the scheduled notification and lowers the ad cooldown from 100 to 99.
		Assert.Empty(notes);
		Assert.Equal(99, Get<int>(gm, "adsTime"));
		// With push turned off, pausing schedules nothing but still stamps the time. Quitting
		// after a resume leaves no notification.
		Do("tap SettingButton", "wait 1", "tap PushButton", "pause");
		Assert.Empty(notes);
		Assert.NotEqual("", PlayerPrefs.GetString("PrefsTimeStamp", ""));
		Do("resume");
		Host.Quit();
		Assert.Empty(notes);
		Assert.NotEqual("", PlayerPrefs.GetString("PrefsTimeStamp", ""));
	}

	[Theory]
	[InlineData(13, 2f, 2, 87)]
	[InlineData(60, 10f, 5, 40)]
	[InlineData(3600, 10f, 5, 0)]
	public void TimeAwayRecoversStrokePointsHeartsAndTheAdCooldown(int seconds, float points, int hearts, int ads)
	{
		AfterTutorial(510, "PlayerPrefsStrokePoint", 0f, "PlayerPrefsAdsTime", 100);
		Start();
		Assert.All(Enumerable.Range(0, 3), r => Assert.Equal(0, Hearts(r)));
		Do("pause");
		// During the pause the stamp is rewritten to `seconds` ago, in the invariant format the
		// test parses above.
		PlayerPrefs.SetString("PrefsTimeStamp", DateTime.Now.AddSeconds(-seconds).ToString(CultureInfo.InvariantCulture));
		Do("resume");
		Assert.Equal(points, gm.strokePoint);
		Assert.All(Enumerable.Range(0, 3), r => Assert.Equal(hearts, Hearts(r)));
		Assert.Equal(ads, Get<int>(gm, "adsTime"));
		// At the 10-point cap the gauge fill is 1.
		if (points == 10f) Assert.Equal(1f, Get<UISprite>(gm, "strokeGauge").fillAmount);
	}

	[Fact]
	public void TheGuideSlidesInShowsHerTextAndSlidesOutOnATap()
	{
		AfterTutorial();
		Launch();
		// At 0.5 s the guide is in but her text is not; by 1.5 s the text shows. A tap hides the
		// text and shows the next mark, and about 1.5 s later she is gone.
		Do("tap StartButton", "wait 0.5");
		Assert.True(Shown("SPCharacter"));
		Assert.False(Shown("SPCharacter/TextFrame"));
		Do("wait 1");
		Assert.True(Shown("SPCharacter/TextFrame"));
		Assert.False(Shown("SPCharacter/SPNext"));
		Do("tap SPCharacter");
		Assert.False(Shown("SPCharacter/TextFrame"));
		Assert.True(Shown("SPCharacter/SPNext"));
		Do("wait 0.5");
		Assert.True(Shown("SPCharacter"));
		Do("wait 1");
		Assert.False(Shown("SPCharacter"));
	}

	[Fact]
	public void ThePlayerWandersWithinTheGameManagersBounds()
	{
		AfterTutorial();
		Start();
		var player = Host.Find("HomeContent/Player").transform;
		// The bounds must form a non-empty box. All 80 samples, 0.5 s apart, must lie inside it,
		// and more than 10 distinct x–y pairs show real movement.
		Assert.True(gm.X_L < gm.X_R && gm.Y_B < gm.Y_T);
		var seen = new System.Collections.Generic.List<Vector3>();
		for (int i = 0; i < 80; i++)
		{
			Do("wait 0.5");
			var p = player.position;
			seen.Add(p);
			Assert.InRange(p.x, gm.X_L, gm.X_R);
			Assert.InRange(p.y, gm.Y_B, gm.Y_T);
		}
		Assert.True(seen.Select(p => (p.x, p.y)).Distinct().Count() > 10);
	}

	[Fact]
	public void TheCreditLogoSpritesBecomeUI2DSprites()
	{
		OpenSetting();
		Do("tap CreditButton", "wait 1");
		var art = Host.Find("dCredit/Logo/LogoArt");
		var ui = art.GetComponent<UI2DSprite>();
		// The logo object has a UI2DSprite with the logo sprite and the ui2d material, and no
		// SpriteRenderer.
		Assert.True(ui != null);
		Assert.Equal("logo", ui.sprite2D.name);
		Assert.Equal("ui2d", ui.material.name);
		Assert.True(art.GetComponent<SpriteRenderer>() == null);
	}

	[Fact]
	public void TheHowToHandLoopsAlongItsPath()
	{
		OpenSetting();
		Do("tap HowToButton");
		var hand = Host.Find("HowToHand").transform;
		var seen = new System.Collections.Generic.List<Vector3>();
		for (int i = 0; i < 30; i++)
		{
			Do("wait 0.2");
			seen.Add(hand.localPosition);
		}
		// Thirty samples 0.2 s apart stay within the box and reach both the lower-left and
		// upper-right parts of the path. The last fifteen still differ, so the hand keeps moving
		// after one pass.
		Assert.All(seen, p => { Assert.InRange(p.x, -200, 200); Assert.InRange(p.y, -230, 100); });
		Assert.Contains(seen, p => p.x < -100 && p.y < -140);
		Assert.Contains(seen, p => p.x > 110 && p.y > 20);
		var late = seen.Skip(15).Select(p => (p.x, p.y)).Distinct().Count();
		Assert.True(late > 10, "still moving after the first pass: " + late);
	}

	[Fact]
	public void TheCameraImagePassesThroughTheFilterMaterial()
	{
		AfterTutorial();
		// The screen's filter is cleared before launch, so only this launch can set it. The check
		// compares by reference with the filter's `mat` field.
		Graphics.screen.filteredBy = null;
		Launch();
		Do("wait 0.1");
		var filter = Host.Find("MainCamera").GetComponent<CameraFilter>();
		Assert.Same(Field(filter, "mat"), Graphics.screen.filteredBy);
	}

	[Fact]
	public void TheMotionSceneShowsAFormsMotionsAndThePreviewerThenGoesBack()
	{
		AfterTutorial();
		Launch(1);
		Do("tap MotionSelect/3", "wait 2");
		Assert.False(Shown("MotionSelect"));
		var animator = Host.Find("Characters/Stage2/C1").GetComponent<Animator>();
		Do("tap Motions/4");
		// Motions/4 fires Face5 with Body0, one above its index as on the detail screen. The
		// previewer's Face/3 and Body/2 fire Face3 and Body2 unchanged, and Face/7 refuses a tap.
		Assert.Equal(new[] { "Face5", "Body0" }, animator.triggers);
		Assert.Equal("待机", Text("FaceLabel"));
		Do("tap Previewer/Face/3", "tap Previewer/Body/2", "tap Play");
		Assert.Equal("苦笑", Text("FaceLabel"));
		Assert.Equal("姿势3 ", Text("BodyLabel"));
		Assert.Equal(new[] { "Face3", "Body2" }, animator.triggers.Skip(2));
		Assert.False(Tap("Previewer/Face/7"));
		// Speed steps are capped: twelve ups stop at 2.0 and twenty downs stop at 0.5. Going back
		// restores a time scale of 1.
		Do(Times(12, "tap SpeedUp"));
		Assert.Equal(2f, Time.timeScale, 3);
		Assert.Equal("2.0", Text("SpeedLabel"));
		Do(Times(20, "tap SpeedDown"));
		Assert.Equal(0.5f, Time.timeScale, 3);
		Assert.Equal("0.5", Text("SpeedLabel"));
		Do("tap MotionBack", "wait 1");
		Assert.False(Shown("MotionTest"));
		Assert.True(Shown("StartButton"));
		Assert.Equal(1f, Time.timeScale);
	}
}
