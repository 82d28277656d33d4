/*
 * Tests drive the first-launch tutorial and a later relaunch by feeding step strings (tap, type,
 * wait, drag) to Do, then check the resulting flags, text and stored values. Opening, Next and
 * Talk hold step sequences that the tests reuse. Each test runs its steps in order, and the waits
 * give scenes time to load before the next tap.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : Game
{
	static readonly string[] Opening = { "wait 5", "tap OPNext", "wait 19" };

	/// <summary>
	/// Passes a nextTButton tap and its wait to Times with the repeat count; the wait defaults to
	/// 3.
	/// </summary>
	static string[] Next(int times, float wait = 3)
	{
		return Times(times, "tap nextTButton", "wait " + wait);
	}

	static string[] Talk(int taps)
	{
		return Times(taps, "tap NextButton", "wait 3");
	}

	[Fact]
	public void FirstLaunchPagesTheOpeningTakesTheNameAndStartsTheTutorial()
	{
		Launch();
		Assert.True(gm.TutorialFlag);
		Do(Opening);
		Assert.True(Shown("NameForm"));
		Do("type NameInput 小明", "tap Submit", "wait 1", "tap StartButton", "wait 4");
		Assert.Equal("小明", gm.charaName);
		Assert.Equal("你好！听得到我的声音吗？", Text("TLabel"));
	}

	[Fact]
	public void AnEmptyNameGivesTheDefaultOne()
	{
		Launch();
		Do(Opening);
		Do("type NameInput", "tap Submit");
		// The expected default name ends in a space, so trimming the name would fail this test.
		Assert.Equal("千春 ", gm.charaName);
	}

	[Fact]
	public void TheWholeTutorialEndsWith500BPAndOneOfEachItemAndOnlyTheShownButtonWorks()
	{
		Launch();
		Do(Opening);
		Do("tap Submit", "wait 1", "tap StartButton", "wait 4");
		Do(Next(5));
		// Tap returns false here, which is how the test checks that the shop button does not
		// respond at this point in the tutorial.
		Assert.False(Tap("ShopButton"));
		Do("tap CreateButton", "wait 2", "tap FirstButton", "tap WordButton13", "tap SecondButton", "tap WordButton0",
			"tap ThirdButton", "tap WordButton6", "tap OKButton", "wait 1", "tap YesButton", "wait 8", "tap EndButton", "wait 3");
		Do(Talk(3));
		Do("wait 6");
		Do(Next(2));
		Do("drag Detail 12", "wait 1", "tap ItemButton", "wait 1", "tap ItemButton4", "wait 1", "tap GiftButton", "wait 3",
			"tap CloseButton", "wait 3");
		// A value of 1f means the gift left the first character's LP percent full.
		Assert.Equal(1f, gm.GetCharacterLPPercent(0, 0));
		Do(Next(2));
		Do("tap ItemButtonN", "wait 1", "tap ItemButton5", "wait 1", "tap GiftButtonN", "wait 8", "tap EndButton", "wait 3");
		Do(Talk(3));
		Do("wait 6", "tap BackButton", "wait 2", "tap SBackButton", "wait 3");
		Do(Next(2));
		Do(Times(5, "tap Button", "wait 1"));
		Do("wait 2");
		Do(Next(2));
		Assert.False(gm.TutorialFlag);
		Assert.Equal(500 + 5 * 2, gm.currency_free);
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, gm.consumeItems);
		Assert.Equal(2, gm.charaStageArray[0]);
		Assert.Equal("dTutoEnd", Dialog);
	}

	[Fact]
	public void SecondLaunchBringsTheProgressBackAndTheStartButtonLeadsHome()
	{
		// The 700 given here is what the BP label must show once the player is home.
		AfterTutorial(700);
		Launch();
		Assert.False(gm.TutorialFlag);
		Assert.True(Shown("StartButton"));
		Do("tap StartButton", "wait 2");
		Assert.Equal(GameManager.MyScreen.home, gm.myScreen);
		Assert.Equal("700", Text("BP"));
		Assert.True(Shown("Chara0"));
		Assert.Equal(2, gm.charaStageArray[0]);
	}
}
