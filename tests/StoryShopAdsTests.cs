/*
 * Covers the story screen and reading stories, the guide's stories and both endings, and shop item
 * and in-app purchases. It also covers banner and movie ads and the counts of read and unread
 * stories. Read turns story indices into the eleven-entry read flags the save stores, and Lines
 * builds the next-line taps of a story. StorySave, EndingSave and ShopSave build the starting
 * saves. One test calls the purchase callback directly through reflection instead of going through
 * a store.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class StoryShopAdsTests : Game
{
	static bool[] Read(params int[] stories)
	{
		// Read(0, 1) gives [true, true, then false nine times]; indices of 11 or more have no
		// entry.
		return Enumerable.Range(0, 11).Select(stories.Contains).ToArray();
	}

	static string[] Lines(int taps)
	{
		// For each of `taps` lines: one tap of Next, then a three-second wait.
		return Times(taps, "tap NextButton", "wait 3");
	}

	// Character 0 in its second form with stories 0..4 open, all read but 4; the guide's 0 and 1 read.
	void StorySave()
	{
		AfterTutorial(510, "PlayerPrefsAnLockStory", Slots(4, -1, 1), "PlayerPrefsStoryRS0", Read(0, 1, 2, 3),
			"PlayerPrefsStoryRS10", Read(0, 1));
	}

	[Fact]
	public void StoryPagesPercentAndReadingANewStoryWithItsFade()
	{
		StorySave();
		Start();
		// The top new mark shows while an open story is unread.
		Assert.True(TopNew);
		Do("tap StoryButton", "wait 1");
		Assert.Equal("达成率006%", Text("PercentLabel"));
		Assert.Equal("男友0的故事   ", Text("NameLabel"));
		// Page 0 is character 0. The next page, for an uncreated character, shows a masked name
		// and a disabled button. Btns/10 jumps to the guide's last page, where right refuses, and
		// left from there reaches page 9.
		Assert.False(Tap("StoryLeft"));
		Do("tap StoryRight");
		Assert.Equal("？？？的故事   ", Text("NameLabel"));
		Assert.False(Host.Find("Btns/1").GetComponent<UIButton>().isEnabled);
		Do("tap Btns/10");
		Assert.Equal("千春 的故事   ", Text("NameLabel"));
		Assert.False(Tap("StoryRight"));
		Do("tap StoryLeft");
		Assert.Equal(9, Get<int>(gm.storyManager, "tempPage"));
		Do("tap Btns/10", "tap HomeButton", "wait 1", "tap StoryButton", "wait 1", "tap StoryRight", "tap Btns/0");
		Assert.False(Tap("StoryLeft"));
		// Only character 0's unread story 4, third in the second form's row, has a New mark.
		Assert.True(Shown("Grid/0/Two/2/New"));
		Assert.False(Shown("Grid/0/Two/1/New"));

		Do("tap Grid/0/Two/2", "wait 4");
		Assert.Equal("（角色0·故事4·形态2）我好像变得不一样了。", Text("TalkLabel"));
		Assert.Equal("男友0", Text("TalkName"));
		Do(Lines(1));
		Assert.Equal("千春 ", Text("TalkName"));
		Do(Lines(1));
		Assert.Equal("……你好，千春 。", Text("TalkLabel"));
		// Leaving a newly read story fades through a white wall that is gone after 3 s.
		Do("tap NextButton", "wait 1");
		Assert.True(Shown("BWWall"));
		Assert.Equal(Color.white, Tint(Host.Find("BWWall")));
		Do("wait 3");
		Assert.False(Shown("BWWall"));
		// The story is saved as read and the read count goes from 6 (4 + the guide's 2) to 7. None
		// is left unread, the percent label follows and the top mark clears.
		Assert.True(gm.RSArrays[0][4]);
		Assert.Equal(7, gm.alreadyReadCount);
		Assert.Equal(0, gm.notYetReadCount);
		Assert.Equal("达成率007%", Text("PercentLabel"));
		Assert.False(Shown("Grid/0/Two/2/New"));
		Assert.False(TopNew);
		Assert.True(Shown("Grid/0/Two/2"));
	}

	bool TopNew { get { return Get<GameObject>(gm, "newSP").activeSelf; } }

	static Color Tint(GameObject go)
	{
		var c = go.GetComponent<UISprite>().color;
		return new Color(c.r, c.g, c.b, 1);
	}

	[Fact]
	public void TheThirdReadStoryContinuesIntoTheGuidesFirstStory()
	{
		AfterTutorial();
		Start();
		Do("tap StoryButton", "wait 1", "tap Grid/0/One/1", "wait 4");
		Do(Lines(2));
		Do("tap NextButton", "wait 1");
		// On the default save this story leads on to the guide's: the fade wall is black this
		// time. After it the guide's story 0 is unlocked and shown.
		Assert.Equal(Color.black, Tint(Host.Find("BWWall")));
		Do("wait 7");
		Assert.Equal(0, gm.anLockStoryArray[10]);
		Assert.Equal("（向导·故事0）他们都很喜欢你呢。", Text("TalkLabel"));
		Assert.Equal("亚当", Text("TalkName"));
		Do(Lines(3));
		Do("wait 3");
		// Reading the guide's story marks it read, makes the count 4 and returns home; both facts
		// survive a relaunch.
		Assert.True(gm.RSArrays[10][0]);
		Assert.Equal(4, gm.alreadyReadCount);
		Assert.Equal(GameManager.MyScreen.home, gm.myScreen);
		Launch();
		Assert.Equal(0, gm.anLockStoryArray[10]);
		Assert.True(gm.RSArrays[10][0]);
	}

	// All 10 characters created, each with its 10 stories read, and the guide's first three read.
	void EndingSave(params object[] more)
	{
		// The read count here is 10 × 10 + 3 = 103, as the ending test checks. The `more` pairs
		// are added last.
		var prefs = new object[] { "PlayerPrefsCreateCount", 10, "PlayerPrefsCreateNum", Enumerable.Range(0, 11).ToArray(),
			"PlayerPrefsCreateID", Enumerable.Range(0, 11).ToArray(), "PlayerPrefsCharaStage", Slots(3, 3, 1),
			"PlayerPrefsAnLockStory", Slots(9, 9, 2), "PlayerPrefsStoryRS10", Read(0, 1, 2) };
		prefs = prefs.Concat(Enumerable.Range(0, 10).SelectMany(i => new object[] { "PlayerPrefsStoryRS" + i, Read(Enumerable.Range(0, 10).ToArray()) }))
			.Concat(more).ToArray();
		AfterTutorial(510, prefs);
	}

	[Theory]
	[InlineData("Choice1", 0, "她选择了亚当。")]
	[InlineData("Choice2", 1, "她选择了自己的路。")]
	public void TheGuideAtHomeLeadsToTheChoiceAndEitherEnding(string choice, int ending, string firstPage)
	{
		EndingSave();
		Start();
		Assert.Equal(103, gm.alreadyReadCount);
		// Once everything is read, the guide's balloon shows on home. Tapping her plays her story
		// 3, and its end brings up the choice.
		Assert.True(Shown("Eve/Balloon"));
		Do("tap Eve", "wait 4");
		Assert.Equal("（向导·故事3）他们都很喜欢你呢。", Text("TalkLabel"));
		Do(Lines(2));
		Do("tap NextButton", "wait 3");
		Assert.Equal("dChoices", Dialog);
		Do("tap " + choice, "wait 4");
		Assert.Equal("none", Dialog);
		Assert.Equal(firstPage, Text("OPLabel"));
		Do("wait 2", "tap OPNext", "wait 19");
		// Choice1 leads to ending 0 and Choice2 to ending 1. Only the chosen ending's flag is
		// saved, the game counts as cleared and the read count rises to 104.
		Assert.Equal("dClear", Dialog);
		Assert.True(gm.clearFlag);
		Assert.Equal(1, PlayerPrefs.GetInt("PlayerPrefsEnding" + ending));
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerPrefsEnding" + (1 - ending)));
		Assert.Equal(104, gm.alreadyReadCount);
		Do("tap ClearButton", "tap DialogClose", "tap StoryButton", "wait 1");
		Assert.Equal("达成率099%", Text("PercentLabel"));
		// The chosen ending's replay button shows thumbnail_ed1 or thumbnail_ed2, and the other
		// button refuses a tap.
		Assert.Equal("thumbnail_ed" + (ending + 1), Host.Find("ED" + (ending + 1)).GetComponent<UISprite>().spriteName);
		Assert.False(Tap("ED" + (2 - ending)));
	}

	[Fact]
	public void TheOpeningAndUnlockedEndingsReplayFromTheStoryScreen()
	{
		// With ending 1 already saved, the guide's balloon stays hidden, ED1 refuses and ED2
		// replays. The opening and ending replays return to the story screen with no clear dialog
		// and no clearFlag.
		EndingSave("PlayerPrefsEnding1", 1);
		Start();
		Assert.False(Shown("Eve/Balloon"));
		Do("tap StoryButton", "wait 1");
		Assert.Equal("达成率099%", Text("PercentLabel"));
		Assert.False(Tap("ED1"));
		Do("tap OP", "wait 4");
		Assert.False(Shown("StoryUI"));
		Assert.Equal("很久很久以前……", Text("OPLabel"));
		Do("wait 1", "tap OPNext", "wait 19");
		Assert.True(Shown("StoryUI"));
		Assert.False(Shown("OPED"));
		Do("tap ED2", "wait 4");
		Assert.Equal("她选择了自己的路。", Text("OPLabel"));
		Do("wait 1", "tap OPNext", "wait 19");
		Assert.True(Shown("StoryUI"));
		Assert.Equal("none", Dialog);
		Assert.False(gm.clearFlag);
	}

	void ShopSave(int bp, params object[] more)
	{
		// The shop's first-visit flag is saved as seen, so no intro dialog opens on the shop.
		AfterTutorial(bp, new object[] { "PlayerPrefsInitShop", 0 }.Concat(more).ToArray());
		Start();
		Do("tap ShopButton", "wait 1");
	}

	[Fact]
	public void TheShopListsPricesAndCountsAndBuysSeveralOfAnItem()
	{
		ShopSave(510);
		Assert.False(Tap("ShopLeft"));
		// Prices of the six shop items; each item starts with 1 owned.
		var prices = new[] { 10, 20, 30, 40, 50, 100 };
		for (int i = 0; i < 6; i++)
		{
			Assert.Equal("价格 " + prices[i] + "BP", Text("ShopGrid/" + i + "/Item/Value"));
			Assert.Equal("所持 1个", Text("ShopGrid/" + i + "/Item/Count"));
		}
		Do("tap ShopGrid/2/Item");
		Assert.Equal("dBuyConfirm", Dialog);
		Assert.Equal("道具2", Text("dBuyConfirm/ItemLabel"));
		// Three right taps raise the count from 1 to 4: 4 × 30 = 120 BP, leaving 390. Then 1 + 4 =
		// 5 are owned, and the count is saved at once.
		Do("tap BuyRight", "tap BuyRight", "tap BuyRight");
		Assert.Equal("4个 120BP", Text("dBuyConfirm/CountLabel"));
		Do("tap BuyButton");
		Assert.Equal("dBuySuccess", Dialog);
		Assert.Equal("所持数 5个", Text("dBuySuccess/CountLabel"));
		Assert.Equal(390, gm.currency_free);
		Assert.Equal("390", Text("BP"));
		Assert.Equal(5, gm.consumeItems[2]);
		Assert.Equal("所持 5个", Text("ShopGrid/2/Item/Count"));
		Assert.Equal(5, PlayerPrefsX.GetIntArray("PlayerPrefsConsumeItems")[2]);
	}

	[Fact]
	public void TheEvolutionItemSellsOneAtATimeAtARisingPrice()
	{
		ShopSave(510);
		Do("tap ShopGrid/5/Item");
		// The evolution item sells one at a time, and its price rises by 30 per purchase: 100,
		// then 130 (510 − 100 − 130 = 280), then 160. Then 1 + 2 = 3 are owned.
		Assert.False(Tap("BuyRight"));
		Do("tap BuyButton", "tap DialogClose");
		Assert.Equal(410, gm.currency_free);
		Assert.Equal("价格 130BP", Text("ShopGrid/5/Item/Value"));
		Do("tap ShopGrid/5/Item");
		Assert.Equal("1个 130BP", Text("dBuyConfirm/CountLabel"));
		Do("tap BuyButton");
		Assert.Equal(280, gm.currency_free);
		Assert.Equal(3, gm.consumeItems[5]);
		Assert.Equal("价格 160BP", Text("ShopGrid/5/Item/Value"));
	}

	[Fact]
	public void NotEnoughBPFailsTheBuyAndKeepsEverything()
	{
		ShopSave(90);
		// 90 BP is below the 100 BP price, so nothing changes, the price included.
		Do("tap ShopGrid/5/Item", "tap BuyButton");
		Assert.Equal("dBuyFailed", Dialog);
		Assert.Equal(90, gm.currency_free);
		Assert.Equal(1, gm.consumeItems[5]);
		Assert.Equal("价格 100BP", Text("ShopGrid/5/Item/Value"));
	}

	[Fact]
	public void InAppButtonsReachTheStoreWhichGivesNothing()
	{
		ShopSave(510);
		// Ids in the order of the IAP buttons. Each purchase logs as not paid and leaves no
		// loading frame shown, and restore finds nothing.
		var ids = new[] { "nonconsume01", "nonconsume02", "nonconsume03", "nonconsume04", "nonconsume05",
			"kanojobp500", "kanojobp1040", "kanojobp2150", "kanojobp4000", "kanojobp6200", "kanojobp12000" };
		for (int i = 0; i < ids.Length; i++)
		{
			Debug.lines.Clear();
			Do("tap IAP/" + i);
			Assert.Contains("Store: purchase of " + ids[i] + " not paid", Debug.lines);
			Assert.False(Shown("Loading/Frame"));
		}
		Do("tap Restore");
		Assert.Contains("Store: restore found no purchases", Debug.lines);
		Assert.Equal(510, gm.currency_free);
		Assert.False(gm.gaugeUP || gm.strokeUP || gm.bottiPlus || gm.adDeleteFlag);
		Assert.All(gm.shopManager.nonConsumeBtns, b => Assert.True(b.isEnabled));
	}

	[Fact]
	public void APaidPurchaseGivesItsBPOrUnlock()
	{
		var products = new (string id, int bp, bool[] flags, int[] off)[] {
			("kanojobp500", 500, null, null), ("kanojobp1040", 1040, null, null), ("kanojobp2150", 2150, null, null),
			("kanojobp4000", 4000, null, null), ("kanojobp6200", 6200, null, null), ("kanojobp12000", 12000, null, null),
			("nonconsume01", 0, new[] { true, false, false, false }, new[] { 0 }),
			("nonconsume02", 0, new[] { false, true, false, false }, new[] { 1 }),
			("nonconsume03", 0, new[] { false, false, true, false }, new[] { 2 }),
			("nonconsume04", 500, new[] { false, false, false, true }, new[] { 3 }),
			("nonconsume05", 0, new[] { true, true, true, false }, new[] { 0, 1, 2, 4 }) };
		// The private static purchase callback is read by reflection and called with a successful
		// result for each product id.
		var field = typeof(UM_InAppPurchaseManager).GetField("OnPurchaseFlowFinishedAction", BindingFlags.Static | BindingFlags.NonPublic);
		foreach (var p in products)
		{
			// Each product starts from a wiped save and a fresh run, so grants do not add up
			// across products.
			Player.Reset();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
			AfterTutorial();
			Start();
			var result = new UM_PurchaseResult { isSuccess = true };
			result.product.id = p.id;
			((Action<UM_PurchaseResult>)field.GetValue(null))(result);
			Assert.Equal(510 + p.bp, gm.currency_free);
			// Products without flags must leave all four false, and `off` lists the unlock buttons
			// to disable. For example, nonconsume05 sets the first three flags and disables
			// buttons 0, 1, 2 and 4, while nonconsume04 gives 500 BP and the ad-delete flag.
			Assert.Equal(p.flags ?? new bool[4], new[] { gm.gaugeUP, gm.strokeUP, gm.bottiPlus, gm.adDeleteFlag });
			for (int i = 0; i < 5; i++)
			{
				Assert.Equal(!(p.off ?? new int[0]).Contains(i), gm.shopManager.nonConsumeBtns[i].isEnabled);
			}
		}
	}

	static bool Banner(GameManager gm) { return Get<bool>(gm.GetComponent<AdfurikunUtility>(), "bannerShown"); }

	[Fact]
	public void TheBannerShowsOnHomeAndSelectOnlyAndNeverAfterAdDelete()
	{
		AfterTutorial();
		Start();
		Assert.True(Banner(gm));
		// The banner shows on select and home and is hidden on story, shop and create. Shop and
		// create first show a dialog, which is closed here.
		var screens = new[] { ("StoryButton", false), ("SelectButton", true), ("ShopButton", false), ("HomeButton", true), ("CreateButton", false) };
		foreach (var (button, shown) in screens)
		{
			Do("tap " + button, "wait 1");
			if (button == "ShopButton" || button == "CreateButton") Do("tap DialogClose");
			Assert.Equal(shown, Banner(gm));
		}
		// With ad delete saved, no screen shows the banner.
		AfterTutorial(510, "PlayerPrefsADelete", 1);
		Start();
		Assert.False(Banner(gm));
		Do("tap SelectButton", "wait 1");
		Assert.False(Banner(gm));
	}

	[Fact]
	public void TheHomeMovieHeartOpensTheCountdownAndTheMovieGives30BP()
	{
		AfterTutorial();
		Start();
		Assert.True(Shown("MovieHart"));
		Do("tap MovieHart");
		Assert.False(Shown("MovieHart"));
		Assert.Equal("dUnityAds", Dialog);
		// The countdown starts at 5 and falls by one each second. Showing the movie adds 30 (512 →
		// 542), closes the dialog and sets movieBPTime to 220.
		Assert.Equal("观看动画\n可免费得到30BP！   ", Text("dUnityAds/Title"));
		Assert.Equal("5", Text("dUnityAds/Count"));
		Do("wait 1");
		Assert.Equal("4", Text("dUnityAds/Count"));
		Assert.Equal(512, gm.currency_free); // the heart's own BP
		Do("tap AdsShow");
		Assert.Equal(542, gm.currency_free);
		Assert.Equal("none", Dialog);
		Assert.Equal(220f, gm.movieBPTime);
	}

	[Fact]
	public void TheShopMovieGives60BPAfterTheCountdownThenCoolsDown()
	{
		ShopSave(510);
		Do("tap AdsButton");
		Assert.Equal("观看动画\n可免费得到60BP！   ", Text("dUnityAds/Title"));
		// Left to run out, the countdown plays the movie: 510 + 60 = 570. A cooldown of 1200, also
		// saved, disables the button.
		Do("wait 5.5");
		Assert.Equal(570, gm.currency_free);
		Assert.Equal("none", Dialog);
		Assert.Equal(1200, Get<int>(gm, "adsTime"));
		Assert.Equal(1200, PlayerPrefs.GetInt("PlayerPrefsAdsTime"));
		Assert.False(Tap("AdsButton"));
	}

	[Fact]
	public void BuyCountsStayWithinOneToTenAndOnlyScaleOrdinaryItems()
	{
		// Three earlier purchases of item 5 set its price to 100 + 3 × 30 = 190.
		ShopSave(5000, "PlayerPrefsConsumeBuyCount", new[] { 0, 0, 0, 0, 0, 3 });
		Assert.Equal("价格 190BP", Text("ShopGrid/5/Item/Value"));
		Do("tap ShopGrid/4/Item");
		Assert.False(Tap("BuyLeft"));
		// The count runs from 1 to 10, and the arrows refuse past either end. For item 4 at 50 BP,
		// a count of 10 costs 500 and a count of 1 costs 50.
		Do(Times(9, "tap BuyRight"));
		Assert.Equal("10个 500BP", Text("dBuyConfirm/CountLabel"));
		Assert.Equal(10, gm.selectItemBuyCount);
		Assert.False(Tap("BuyRight"));
		Do(Times(9, "tap BuyLeft"));
		Assert.Equal("1个 50BP", Text("dBuyConfirm/CountLabel"));
		Assert.False(Tap("BuyLeft"));
		// Cancelling and opening item 5 resets the count to 1, and item 5 stays one at a time at
		// 190: 5000 − 190 = 4810, and its buy count goes from 3 to 4.
		Do("tap BuyRight", "tap BuyCancel", "tap ShopGrid/5/Item");
		Assert.Equal(1, gm.selectItemBuyCount);
		Assert.Equal("1个 190BP", Text("dBuyConfirm/CountLabel"));
		Do("tap BuyButton");
		Assert.Equal(4810, gm.currency_free);
		Assert.Equal(4, gm.consumeBuyCount[5]);
	}

	[Fact]
	public void ReadCountsFollowEachOpenStoryAndTheEndings()
	{
		// Characters 0 and 3 are created (CreateID slots 0 and 1), at stages 2 and 3. Character 3
		// has stories 0 to 5 open with 0, 2, 3 and 5 read, the guide has 0 to 2 read, and both
		// endings are saved.
		AfterTutorial(510, "PlayerPrefsCreateCount", 2, "PlayerPrefsCreateNum", new[] { 0, -1, -1, 1, -1, -1, -1, -1, -1, -1, 10 },
			"PlayerPrefsCreateID", new[] { 0, 3, -1, -1, -1, -1, -1, -1, -1, -1, 10 }, "PlayerPrefsCharaStage", new[] { 2, 0, 0, 3, 0, 0, 0, 0, 0, 0, 1 },
			"PlayerPrefsStoryRS3", Read(0, 2, 3, 5),
			"PlayerPrefsAnLockStory", new[] { 2, -1, -1, 5, -1, -1, -1, -1, -1, -1, 2 }, "PlayerPrefsStoryRS10", Read(0, 1, 2),
			"PlayerPrefsEnding0", 1, "PlayerPrefsEnding1", 1);
		Start();
		Assert.Equal(11, gm.alreadyReadCount);
		Assert.Equal(3, gm.notYetReadCount);
		Assert.True(TopNew);
		// Btns/1 opens the second page, which is character 3's.
		Do("tap StoryButton", "wait 1", "tap Btns/1");
		Assert.Equal("达成率010%", Text("PercentLabel"));
		Assert.Equal("男友3的故事   ", Text("NameLabel"));
		var news = new[] { "One/1", "Two/2" };
		foreach (var s in new[] { "One/0", "One/1", "Two/0", "Two/1", "Two/2", "Three/0" })
		{
			// The New marks on One/1 and Two/2 match character 3's open but unread stories, 1 and
			// 4. Three/1 has no thumbnail because story 6 is not open.
			Assert.Equal(news.Contains(s), Shown("Grid/1/" + s + "/New"));
		}
		Assert.Equal("thumbnail_c3_1", Host.Find("Grid/1/One/1").GetComponent<UISprite>().spriteName);
		Assert.Equal("thumbnail_c3_2", Host.Find("Grid/1/Two/2").GetComponent<UISprite>().spriteName);
		Assert.Equal("thumbnail_c3_3", Host.Find("Grid/1/Three/0").GetComponent<UISprite>().spriteName);
		Assert.Equal("", Host.Find("Grid/1/Three/1").GetComponent<UISprite>().spriteName);
		// Rereading a read story shows a back button and changes no count. A new story hides it,
		// and finishing it takes the read count from 11 to 12, the unread count from 3 to 2 and
		// the percent to 011%, with the top mark still on.
		Do("tap Grid/1/One/0", "wait 4");
		Assert.True(Shown("TalkBackButton"));
		Do("tap TalkBackButton", "wait 3");
		Assert.Equal(11, gm.alreadyReadCount);
		Assert.Equal("达成率010%", Text("PercentLabel"));
		Do("tap Grid/1/One/1", "wait 4");
		Assert.False(Shown("TalkBackButton"));
		Do(Lines(2));
		Do("tap NextButton", "wait 3");
		Assert.Equal(12, gm.alreadyReadCount);
		Assert.Equal(2, gm.notYetReadCount);
		Assert.Equal("达成率011%", Text("PercentLabel"));
		Assert.False(Shown("Grid/1/One/1/New"));
		Assert.True(TopNew);
	}
}
