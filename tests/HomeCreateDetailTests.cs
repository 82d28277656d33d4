/*
 * Drives the game through scripted taps, drags and waits, and checks the home rooms, character
 * creation, the character list and the detail screen. Results are read from the game manager's
 * state, the saved preferences and the shown labels. Each test starts from a save built by Home,
 * which passes the create screen's first-visit flag and any extra key/value pairs to AfterTutorial
 * before Start. Row, LP and Created build the eleven-slot arrays these saves need, always with the
 * guide in the last slot. Pick and OpenDetail bundle the tap sequences for choosing three keywords
 * and for opening one character's detail screen.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Home (rooms, wandering characters, their talk, hearts), creating characters and items, the
// character list and the detail screen (stroke, gifts, evolution, profile, zoom, forms, guide rank).
public class HomeCreateDetailTests : Game
{
	// After the tutorial, the create screen's first-visit note already seen; at home.
	void Home(int bp = 510, params object[] more)
	{
		// The first-visit pair is put in front of the caller's pairs, so single pairs and whole
		// Created saves both pass through `more` unchanged.
		AfterTutorial(bp, new object[] { "PlayerPrefsInitCreate", 0 }.Concat(more).ToArray());
		Start();
	}

	// Keywords from the first, second and third rows (WordButton names), then OK and Yes.
	static string[] Pick(int first, int second, int third)
	{
		// Each row's button is tapped before its word, and the one-second wait lets the confirm
		// step come up before Yes. For example, Pick(14, 1, 7) taps WordButton14, then
		// WordButton1, then WordButton7.
		return new[] { "tap FirstButton", "tap WordButton" + first, "tap SecondButton", "tap WordButton" + second,
			"tap ThirdButton", "tap WordButton" + third, "tap OKButton", "wait 1", "tap YesButton" };
	}

	void OpenDetail(int id)
	{
		// The four-second wait lets the detail screen open before the caller's next step. Only
		// owned characters can be opened this way, since the list test shows unowned buttons
		// disabled.
		Do("tap SelectButton", "wait 1", "tap SelectChara" + id, "wait 4");
	}

	// Eleven slots: the given first ones, `rest` after them, the guide's last.
	static int[] Row(int rest, int guide, params int[] first)
	{
		// Trace: Row(-1, 10, 0, 1) gives [0, 1, -1, -1, -1, -1, -1, -1, -1, -1, 10]. Values past
		// index 9 in `first` are ignored, because slot 10 always takes `guide`.
		return Enumerable.Range(0, 11).Select(i => i == 10 ? guide : i < first.Length ? first[i] : rest).ToArray();
	}

	static float[] LP(float guide, params float[] first)
	{
		// Same layout as Row, with 0 as the filler. LP(1f, 1f, 0.9f) gives slot 0 = 1, slot 1 =
		// 0.9, slots 2 to 9 = 0 and the guide's slot = 1.
		return Enumerable.Range(0, 11).Select(i => i == 10 ? guide : i < first.Length ? first[i] : 0f).ToArray();
	}

	// Characters 0..n-1 created in order (ids = slots), with the given forms and unlocked stories.
	static object[] Created(int[] stages, int[] stories)
	{
		// Character i sits in slot i, so the number and id arrays are the same list 0..n-1, with
		// -1 in unused slots and 10 in the guide's slot.
		var ids = Enumerable.Range(0, stages.Length).ToArray();
		// Trace: Created({2, 3}, {4, 5}) saves a count of 2, stages [2, 3, 0 … 0, 1] and stories
		// [4, 5, -1 … -1]. The guide's stage slot is 1 and its story slot is -1.
		return new object[] { "PlayerPrefsCreateCount", stages.Length, "PlayerPrefsCreateNum", Row(-1, 10, ids),
			"PlayerPrefsCreateID", Row(-1, 10, ids), "PlayerPrefsCharaStage", Row(0, 1, stages), "PlayerPrefsAnLockStory", Row(-1, -1, stories) };
	}

	float Stage(int id) { return gm.GetCharacterLPPercent(id, gm.charaStageArray[id] - 1); }

	// ---- Home ----

	[Fact]
	public void RoomArrowsMoveBetweenTheThreeRoomsAndTurnOffAtTheEnds()
	{
		Home();
		var left = Host.Find("LeftButton").GetComponent<UIButton>();
		var right = Host.Find("RightButton").GetComponent<UIButton>();
		// Home starts in the middle room. One left tap reaches Room0 with the rooms shifted to x =
		// 1280. Two right taps from there reach Room2 at x = -1280, and each end room turns off
		// its own arrow.
		Do("tap LeftButton", "wait 1");
		Assert.False(left.isEnabled);
		Assert.True(right.isEnabled);
		Assert.True(Shown("Rooms/Room0"));
		Assert.False(Shown("Rooms/Room1"));
		Assert.Equal(1280f, Host.Find("Rooms").transform.localPosition.x);
		// Tap is expected to report failure while the left arrow is disabled.
		Assert.False(Tap("LeftButton"));
		Do("tap RightButton", "wait 1", "tap RightButton", "wait 1");
		Assert.True(left.isEnabled);
		Assert.False(right.isEnabled);
		Assert.True(Shown("Rooms/Room2"));
		Assert.False(Shown("Rooms/Room1"));
		Assert.Equal(-1280f, Host.Find("Rooms").transform.localPosition.x);
	}

	[Fact]
	public void ACreatedCharacterWandersAndTappingItShowsItsTalkUntilTheBalloonIsTapped()
	{
		Home();
		var chara = Host.Find("HomeContent/Chara0").transform;
		// Positions go into a set, so more than one entry after twenty one-second samples means
		// the character moved at least once.
		var seen = new HashSet<Vector3>();
		for (int i = 0; i < 20; i++)
		{
			seen.Add(chara.localPosition);
			Do("wait 1");
		}
		Assert.True(seen.Count > 1, "the character stayed where it was for 20 s");
		Assert.All(seen, p => Assert.InRange(p.x, -550f, 550f));
		Do("tap Chara0", "wait 5");
		// The pattern accepts either of two talk lines, since the test does not fix which one is
		// picked.
		Assert.Matches("^（男友0·二）第[12]句，千春 。$", Text("HomeBalloon/Label"));
		Assert.False(Shown("HomeUI"));
		Assert.True(Shown("Characters/Stage1/C0"));
		Do("tap HomeBalloon", "wait 3");
		Assert.False(Shown("HomeBalloon"));
		Assert.False(Shown("Characters/Stage1/C0"));
		Assert.True(Shown("HomeUI/LeftButton"));
		Assert.True(Shown("Menu/CreateButton"));
		// Talking to a character leaves the starting 510 BP unchanged.
		Assert.Equal(510, gm.currency_free);
	}

	[Fact]
	public void HeartsAppearEverySixSecondsAndTappingOneAddsBP()
	{
		Home();
		Assert.False(Shown("Hearts/Button"));
		Do("wait 6.5");
		var hearts = Host.Find("Room1/Hearts").transform;
		// By 6.5 s exactly one heart is active in Room1's heart container.
		Assert.Equal(1, Enumerable.Range(0, hearts.childCount).Count(i => hearts.GetChild(i).gameObject.activeSelf));
		Do("tap Hearts/Button", "wait 1");
		Assert.False(Shown("Hearts/Button"));
		// A heart is worth 2 BP: 510 becomes 512, and the BP label follows.
		Assert.Equal(512, gm.currency_free);
		Assert.Equal("512", Text("BP"));
	}

	// ---- Create ----

	[Fact]
	public void TheRightKeywordsCreateANewCharacterFor20BP()
	{
		Home();
		Do("tap CreateButton", "wait 1");
		// Creating a character costs 20 BP here; with six characters the same label shows 50 BP
		// for an item.
		Assert.Equal("BP 20消费", Text("Create/ValueLabel"));
		Do(Pick(14, 1, 7));
		// 510 − 20 = 490. The new character takes slot 1 with id 1 at stage 1, and createCount
		// goes from 1 to 2.
		Assert.Equal(490, gm.currency_free);
		Assert.Equal(2, gm.createCount);
		Assert.Equal(1, gm.charaStageArray[1]);
		Assert.Equal(1, gm.createIdArray[1]);
		Assert.Equal(GameManager.MyScreen.story, gm.myScreen);
		Do("wait 8", "tap EndButton", "wait 3");
		Assert.NotEqual("", Text("Talk/TalkLabel"));
		// Slot 1's home character becomes active with its first sprite, and entry 1 of the create
		// manager's `first` word list is deactivated.
		var home = Get<HomeCharacter[]>(gm.homeManager, "homeCharacters")[1];
		Assert.True(home.gameObject.activeSelf);
		Assert.Equal("chara1_1", Get<SpriteRenderer>(home, "mySPR").sprite.name);
		Assert.False(Get<Word[]>(gm.createManager, "first")[1].gameObject.activeSelf);
	}

	[Fact]
	public void WrongKeywordsCostBPAndShowTheFailureEffectThenTheFailedDialog()
	{
		Home();
		Do("tap CreateButton", "wait 1");
		// Only the second keyword differs from the successful Pick(14, 1, 7), yet the 20 BP is
		// still charged.
		Do(Pick(14, 0, 7));
		Assert.Equal(490, gm.currency_free);
		Assert.Equal("dCreateFailedEffect", Dialog);
		Assert.Equal(GameManager.MyScreen.detail, gm.myScreen);
		Do("wait 2", "tap EffectNext");
		Assert.Equal("dCreateFailed", Dialog);
		Assert.StartsWith("很可惜…\n创造失败了", Text("dCreateFailed/Label"));
		Do("tap FailedOK", "wait 2");
		Assert.Equal("none", Dialog);
		Assert.Equal(1, gm.createCount);
		Assert.Equal(0, gm.charaStageArray[1]);
		// A failure adds 0.05 to the guide's EP; the guide-rank test below relies on this step.
		Assert.Equal(0.05f, gm.getEP(), 4);
	}

	[Fact]
	public void CreatingWithTooLittleBPShowsTheNotEnoughDialog()
	{
		// With 10 BP, below the 20 BP price, nothing is charged and no character is made.
		Home(10);
		Do("tap CreateButton", "wait 1");
		Do(Pick(14, 1, 7));
		Assert.Equal("dBuyFailed", Dialog);
		Assert.Equal(10, gm.currency_free);
		Assert.Equal(1, gm.createCount);
		Assert.Equal(0, gm.charaStageArray[1]);
	}

	[Fact]
	public void WithSixCharactersThreeEqualKeywordsMakeAnItemFor50BP()
	{
		// Six created characters bring up the dCharaMax dialog, and the price label then switches
		// to 50 BP.
		Home(510, Created(new[] { 2, 1, 1, 1, 1, 1 }, new[] { 2, 0, 0, 0, 0, 0 }));
		Do("tap CreateButton", "wait 1");
		Assert.Equal("dCharaMax", Dialog);
		Do("tap DialogClose");
		Assert.Equal("BP 50消费", Text("Create/ValueLabel"));
		Do(Pick(13, 0, 6));
		Assert.Equal("dCreateItem", Dialog);
		// 510 − 50 = 460. The item goes into consumeItems slot 0, raising it from 1 to 2, and
		// createCount stays at 6.
		Assert.Equal(460, gm.currency_free);
		Assert.Equal(new[] { 2, 1, 1, 1, 1, 1 }, gm.consumeItems);
		Assert.Equal("所持数 2个", Text("dCreateItem/ItemLabel"));
		Assert.Equal(6, gm.createCount);
	}

	// ---- Select and detail ----

	[Fact]
	public void TheListShowsOwnedCharactersAndShadowsTheOthers()
	{
		Home();
		Do("tap SelectButton", "wait 1");
		var owned = Host.Find("SelectChara0");
		Assert.True(owned.GetComponent<UIButton>().isEnabled);
		// Owned slot 0 shows a white thumbnail ending in _2, matching its stage 2, and the guide's
		// slot 10 ends in _1. Unowned slot 1 is black, disabled and refuses a tap.
		Assert.Equal("thumbnail_c0_2", owned.GetComponent<UISprite>().spriteName);
		Assert.Equal(Color.white, owned.GetComponent<UISprite>().color);
		Assert.Equal("thumbnail_c10_1", Host.Find("SelectChara10").GetComponent<UISprite>().spriteName);
		var other = Host.Find("SelectChara1");
		Assert.False(other.GetComponent<UIButton>().isEnabled);
		Assert.Equal(Color.black, other.GetComponent<UISprite>().color);
		Assert.False(Tap("SelectChara1"));
		Do("tap SelectChara0", "wait 4");
		Assert.Equal(GameManager.MyScreen.detail, gm.myScreen);
		Assert.True(Shown("Characters/Stage1/C0"));
	}

	[Fact]
	public void StrokingRaisesLPAndUnlocksTheNextStoryAtItsThreshold()
	{
		// Character 0 starts at stage 1 with story 0 open and form-1 LP at 0. Seven seconds of
		// stroking lift LP to about a third, which unlocks story 1 and opens the story screen at
		// once.
		Home(510, "PlayerPrefsCharaStage", Row(0, 1, 1), "PlayerPrefsAnLockStory", Row(-1, -1, 0), "PlayerPrefsCharaLP1", LP(1f, 0f));
		OpenDetail(0);
		Do("drag Detail 7");
		Assert.InRange(gm.GetCharacterLPPercent(0, 0), 0.3f, 0.34f);
		Assert.Equal(1, gm.anLockStoryArray[0]);
		Assert.Equal(GameManager.MyScreen.story, gm.myScreen);
		Do("wait 5");
		Assert.NotEqual("", Text("Talk/TalkLabel"));
	}

	[Fact]
	public void GiftsRaiseLPByTheItemsEffectTimesHowMuchHeLikesIt()
	{
		Home();
		OpenDetail(0);
		Do("tap ItemButton", "wait 1", "tap ItemButton0", "wait 1", "tap GiftButton", "wait 2");
		// The first gift should raise LP by 2 × 1.5 / 40 = 0.075.
		Assert.Equal(2 * 1.5f / 40, gm.GetCharacterLPPercent(0, 1), 4);
		Assert.Equal("（男友0）谢谢你的礼物千春 ！(3)", Text("CharaBalloon/BalloonLabel"));
		Do("tap CloseButton", "wait 2", "tap ItemButton", "wait 1", "tap ItemButton1", "wait 1", "tap GiftButton", "wait 2");
		// The second gift adds 4 × 1 / 40 = 0.1, for 0.175 in all. Each gift uses up one of its
		// item, and both items start at 1.
		Assert.Equal((2 * 1.5f + 4 * 1f) / 40, gm.GetCharacterLPPercent(0, 1), 4);
		Assert.Equal("（男友0）谢谢你的礼物千春 ！(4)", Text("CharaBalloon/BalloonLabel"));
		Assert.Equal(new[] { 0, 0, 1, 1, 1, 1 }, gm.consumeItems);
		// Form index 1 in GetCharacterLPPercent is saved under the key ending in 2, at slot 0 for
		// character 0. The value is written to the save without a quit.
		Assert.Equal((2 * 1.5f + 4 * 1f) / 40, PlayerPrefsX.GetFloatArray("PlayerPrefsCharaLP2")[0], 4);
	}

	[Fact]
	public void EvolutionIsRefusedBelowFullLPAndAtTheFinalForm()
	{
		// Character 0 is at stage 2 with form-2 LP 0.99, and character 1 is at stage 3. Item 5 is
		// refused for both, each with its own message.
		Home(510, Created(new[] { 2, 3 }, new[] { 4, 5 }).Concat(new object[] { "PlayerPrefsCharaLP2", LP(0f, 0.99f) }).ToArray());
		OpenDetail(0);
		Do("tap ItemButton", "wait 1", "tap ItemButton5");
		Assert.Equal("好感度没有达到100%\n不能使用！       ", Text("dSelectItem/Failed/FailedLabel"));
		Assert.False(Shown("Select/ItemButton0"));
		Do("tap FailedBack", "tap DialogClose", "tap BackButton", "wait 2");
		OpenDetail(1);
		Do("tap ItemButton", "wait 1", "tap ItemButton5");
		Assert.Equal("已经是最终形态了\n不能使用！        ", Text("dSelectItem/Failed/FailedLabel"));
		// Neither refusal changes a stage or uses an item.
		Assert.Equal(new[] { 2, 3 }, gm.charaStageArray.Take(2));
		Assert.Equal(1, gm.consumeItems[5]);
	}

	[Fact]
	public void EvolutionIsRefusedFromAnEarlierFormAtFullLP()
	{
		Home();
		OpenDetail(0);
		// Character 0 is switched to its first form before item 5 is chosen. This brings the LP
		// refusal, and the saved stage stays 2.
		Do("tap ChangeButton", "tap ChangeYes", "wait 4", "tap ItemButton", "wait 1", "tap ItemButton5");
		Assert.Equal("好感度没有达到100%\n不能使用！       ", Text("dSelectItem/Failed/FailedLabel"));
		Assert.Equal(2, gm.charaStageArray[0]);
		Assert.Equal(1, gm.consumeItems[5]);
	}

	[Fact]
	public void TheProfileShowsTheShownFormsText()
	{
		Home();
		OpenDetail(0);
		Do("tap ProfileButton");
		// The profile text follows the shown form, here the second. The change-form test reads the
		// first form's text after switching.
		Assert.Equal("男友0的简介（二）", Text("Profile/ProfileLabel"));
		Assert.False(Shown("LoveUP"));
		Do("tap LPButton");
		Assert.True(Shown("LoveUP"));
	}

	[Fact]
	public void ZoomShowsMotionButtonsThatTriggerTheCharactersAnimator()
	{
		Home();
		OpenDetail(0);
		Do("tap ZoomButton");
		Assert.True(Shown("ScaleUI/AnimeBtns"));
		Assert.False(Shown("NormalUI"));
		// The test keeps one reference to the Animator's `triggers` list and checks its last two
		// entries after each tap.
		var triggers = Get<List<string>>(Host.Find("Characters/Stage1/C0").GetComponent<Animator>(), "triggers");
		Do("tap AnimeBtns/0");
		// Button 0 fires Face1 and button 3 fires Face4, both with Body0, so the face trigger
		// number is one above the button index.
		Assert.Equal(new[] { "Face1", "Body0" }, triggers.Skip(triggers.Count - 2));
		Do("tap AnimeBtns/3");
		Assert.Equal(new[] { "Face4", "Body0" }, triggers.Skip(triggers.Count - 2));
		Do("tap ZoomOut");
		Assert.True(Shown("NormalUI"));
	}

	[Fact]
	public void TheChangeButtonSwitchesToTheOtherForm()
	{
		Home();
		OpenDetail(0);
		Assert.True(Host.Find("ChangeButton").GetComponent<UIButton>().isEnabled);
		Do("tap ChangeButton");
		Assert.Equal("dUpdate", Dialog);
		Do("tap ChangeYes", "wait 4");
		Assert.Equal("none", Dialog);
		// tempStage 0 shows the first form's object under Stage0; the evolution test above shows
		// that the saved stage stays 2.
		Assert.Equal(0, gm.tempStage);
		Assert.True(Shown("Characters/Stage0/C0"));
		Assert.False(Shown("Characters/Stage1/C0"));
		Do("tap ProfileButton");
		Assert.Equal("男友0的简介（一）", Text("Profile/ProfileLabel"));
	}

	[Fact]
	public void TheGuidesRankRisesWhenACreateFailureFillsHerEP()
	{
		// EP starts at 0.95, and one failed create adds 0.05 to fill it. The rank goes from 0 to
		// 1, EP resets to 0 and the new rank is saved.
		Home(510, "PlayerPrefsEvePoint", 0.95f);
		Do("tap CreateButton", "wait 1");
		Do(Pick(14, 0, 7));
		Do("wait 3", "tap EffectNext", "tap FailedOK", "wait 2");
		Assert.Equal(1, gm.getEveRank());
		Assert.Equal(0f, gm.getEP());
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerPrefsEveRank"));
		// The rank mark's sprite and its dialog both reflect rank 1.
		Assert.Equal("skill_01", Host.Find("RankMark").GetComponent<UISprite>().spriteName);
		Do("tap RankMark");
		Assert.Equal("dEveRank", Dialog);
		Assert.Contains("+1", Text("dEveRank/Label"));
	}

	// ---- Rules ----

	[Fact]
	public void StrokeLPRisesWithTimeCapsAt100AndStopsWhenTheGaugeIsEmpty()
	{
		// Character 1 is at stage 1 with form-1 LP 0.9 and stories [3, 1] open; character 0 is at
		// stage 2.
		Home(510, Created(new[] { 2, 1 }, new[] { 2, 0 }).Concat(new object[] { "PlayerPrefsCharaLP1", LP(1f, 1f, 0.9f),
			"PlayerPrefsAnLockStory", Row(-1, -1, 3, 1) }).ToArray());
		OpenDetail(1);
		// Three seconds of stroking hit the 100% cap: LP is 1 in memory and in the save, the gauge
		// keeps 6.9 to 8 points, and the full-LP dialog opens.
		Do("drag Detail 3");
		Assert.Equal(1f, gm.GetCharacterLPPercent(1, 0));
		Assert.Equal(1f, PlayerPrefsX.GetFloatArray("PlayerPrefsCharaLP1")[1]);
		Assert.InRange(gm.strokePoint, 6.9f, 8f);
		Assert.Equal("dLPMax", Dialog);
		Do("tap DialogClose", "tap BackButton", "wait 2");
		OpenDetail(0);
		float before = gm.strokePoint;
		Do("drag Detail 16");
		// Multiplying the form-2 percent by 40 turns it back into stroke points. The result must
		// lie between the gauge's starting points and 2.1 more. After 16 s the gauge has run dry,
		// strokeFlag is off and the fill equals points / 10.
		float stroked = gm.GetCharacterLPPercent(0, 1) * 40;
		Assert.InRange(stroked, before, before + 2.1f);
		Assert.False(Get<bool>(gm.detailManager, "strokeFlag"));
		Assert.Equal(gm.strokePoint / 10, Host.Find("StrokeGauge").GetComponent<UISprite>().fillAmount, 4);
		// Stroking form 2 here opens no new story, so the count stays at 3.
		Assert.Equal(3, gm.anLockStoryArray[0]);
		// The last frame's stroke (1/30 s) is more than is left: only what is left is credited.
		Home(510, Created(new[] { 2, 1 }, new[] { 2, 0 }).Concat(new object[] { "PlayerPrefsStrokePoint", 0.02f }).ToArray());
		OpenDetail(1);
		before = gm.strokePoint;
		Do("drag Detail 2");
		// Character 1's form-1 LP starts at 0, so the expected percent is the leftover points over
		// 20.
		Assert.Equal(before / 20, gm.GetCharacterLPPercent(1, 0), 5);
	}

	[Fact]
	public void EachFormUnlocksItsStoriesAtItsOwnThresholds()
	{
		// Character 0 is at stage 2 with stories up to 3 and form-2 LP 0.55. Character 1 is at
		// stage 3 with stories up to 5 and form-3 LP 0.15. For each, the first drag leaves the
		// story count unchanged and the second crosses the next threshold (3 → 4, 5 → 6).
		var save = Created(new[] { 2, 3 }, new[] { 3, 5 }).Concat(new object[] { "PlayerPrefsCharaLP1", LP(1f, 1f, 1f),
			"PlayerPrefsCharaLP2", LP(0f, 0.55f, 1f), "PlayerPrefsCharaLP3", LP(0f, 0f, 0.15f) }).ToArray();
		Home(510, save);
		OpenDetail(0);
		Do("drag Detail 1");
		Assert.Equal(3, gm.anLockStoryArray[0]);
		Do("drag Detail 1.5");
		Assert.Equal(4, gm.anLockStoryArray[0]);
		// Start runs the scene again on the saved state before the second character is opened.
		Start();
		OpenDetail(1);
		Do("drag Detail 2");
		Assert.Equal(5, gm.anLockStoryArray[1]);
		Do("drag Detail 2");
		Assert.Equal(6, gm.anLockStoryArray[1]);
	}

	[Fact]
	public void PartlyMatchingKeywordsFailAndEveryThirdFailureGivesTheHint()
	{
		Home();
		// Between attempts the test leaves the create screen and opens it again.
		var back = new[] { "wait 1", "tap BackButton", "wait 2", "tap CreateButton", "wait 1" };
		Do("tap CreateButton", "wait 1");
		Do(Pick(14, 1, 6));
		Do("wait 3", "tap EffectNext", "tap FailedOK");
		Assert.Equal("none", Dialog);
		// The dialog manager's failure count is 1 after the first failure and drops to 0 when the
		// third failure brings up the hint.
		Assert.Equal(1, Get<int>(gm.dialogManager, "count"));
		Do(back);
		Do(Pick(15, 1, 7));
		Do("wait 3", "tap EffectNext", "tap FailedOK");
		Assert.Equal("none", Dialog);
		Do(back);
		Do(Pick(16, 3, 8));
		Do("wait 3", "tap EffectNext", "tap FailedOK");
		Assert.Equal("dCreateHint", Dialog);
		Assert.Equal("提示：男友3的关键词……", Text("dCreateHint/HintLabel"));
		Assert.Equal(0, Get<int>(gm.dialogManager, "count"));
		// Three failures at 20 BP each: 510 − 60 = 450, and no character is created.
		Assert.Equal(450, gm.currency_free);
		Assert.Equal(1, gm.createCount);
		Assert.Equal(new[] { 2, 0, 0, 0 }, gm.charaStageArray.Take(4));
	}

	[Fact]
	public void EvolutionNeedsExactlyFullLPAndIsRefusedForTheGuidesFinalForm()
	{
		// The clear flag is set, and character 0 and the guide are both at stage 2. Character 0's
		// form-2 LP is exactly 1 and the guide's is 0.5. Item 5 reaches the gift confirmation for
		// character 0, but for the guide stage 2 is refused as final.
		Home(510, "PlayerPrefsClear", 1, "PlayerPrefsCharaStage", Row(0, 2, 2), "PlayerPrefsAnLockStory", Row(-1, -1, 4),
			"PlayerPrefsCharaLP2", LP(0.5f, 1f));
		OpenDetail(0);
		Do("tap ItemButton", "wait 1", "tap ItemButton5");
		Assert.Equal("dGiftItem", Dialog);
		Do("tap GiftCancel", "wait 1", "tap BackButton", "wait 2");
		OpenDetail(10);
		Do("tap ItemButton", "wait 1", "tap ItemButton5");
		Assert.Equal("已经是最终形态了\n不能使用！        ", Text("dSelectItem/Failed/FailedLabel"));
		Assert.Equal(2, gm.charaStageArray[10]);
	}
}
