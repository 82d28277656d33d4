// The scenes the engine's scene files held: scene 0, the game; scene 1, the game and the motion-test
// panels. They create the objects with the scripts' classes and set what the scene set.
// Art and sounds are blank placeholders; texts and numbers are placeholders that let every screen run.
using System.Linq;
using UnityEngine;
using static Build;

public static class GameScene
{
	static GameManager gm;
	static DialogManager dm;

	public static void Register()
	{
		Player.scenes[0] = () => Create(false);
		Player.scenes[1] = () => Create(true);
	}

	static void Create(bool motionTest)
	{
		var root = Go("GameManager", (Transform)null);
		root.tag = "GameController";
		gm = root.AddComponent<GameManager>();
		var adfuri = root.AddComponent<AdfurikunUtility>();
		var movie = root.AddComponent<AdfurikunMovieRewardUtility>();
		var purchase = root.AddComponent<PurcharseManager>();
		var prefabs = Go("Prefabs", root, false);
		var cam = Go("MainCamera", root);
		cam.AddComponent<Camera>();
		Add<CameraFilter>(cam, "mat", new Material { name = "filter" });
		cam.AddComponent<TestModeSetting>();
		var c = cam.transform;
		dm = Go("Dialogs", c).AddComponent<DialogManager>();

		var common = Go("Common", c, false);
		var top = Go("Anchor(Top)", common);
		top.transform.localPosition = new Vector3(0, 300, 0);
		var bpLabel = Label("BP", top.transform, "0");
		var gauge = Sprite("StrokeGauge", top.transform, "nade_gauge_1");
		var settingBtn = Button("SettingButton", top.transform, gm, "ShowSetting").gameObject;
		var bottom = Go("Anchor(Bottom)", common);
		bottom.transform.localPosition = new Vector3(0, -300, 0);
		var menu = Go("Menu", bottom);
		foreach (var m in new[] { "Home", "Story", "Create", "Select", "Shop" })
		{
			Button(m + "Button", menu.transform, gm, "Show" + m).tag = "MenuButton";
		}

		var home = Screen<HomeManager>("Home", c);
		var homeUI = Go("HomeUI", home.gameObject, false);
		var arrowL = Button("LeftButton", homeUI.transform, home, "MoveRoomL");
		arrowL.transform.localPosition = new Vector3(-600, 0, 0);
		var arrowR = Button("RightButton", homeUI.transform, home, "MoveRoomR");
		arrowR.transform.localPosition = new Vector3(600, 0, 0);
		var content = home.myContent;
		var rooms = Go("Rooms", content);
		var heartPrefab = HeartPrefab(prefabs);
		var roomObjs = Many(3, i => Go("Room" + i, rooms, i == 1));
		var harts = new[] { 1, 0, 2 }.Select(i => Add<HartManager>(roomObjs[i], "X_L", -500, "X_R", 500, "Y_B", -250, "Y_T", 100,
			"hartPool", Add<Pool>(Go("Hearts", roomObjs[i]), "prefab", heartPrefab))).ToArray();
		var homeCharas = Many(10, i => HomeChara("Chara" + i, content.transform, i));
		var eve = HomeChara("Eve", content.transform, 10);
		var movieBP = Go("MovieHart", content, false);
		var movieSP = Sprite("SP", movieBP.transform, "item_movie");
		Add<movieHart>(movieBP, "myTrans", movieBP.transform, "mySPTrans", movieSP.transform, "mySP", movieSP,
			"myCollider", movieBP.AddComponent<SphereCollider>(), "tweenScale", new Vector3(1.2f, 1.2f, 1));
		Wire(movieBP, movieBP.GetComponent<movieHart>(), "OnTap");
		var sp = Go("SPCharacter", content);
		var textFrame = Go("TextFrame", sp, false);
		Add<HomeSPCharacter>(sp, "myAnime", Anime(sp, false, ("showSPCharacter", 1f, new (float, string)[0]), ("hideSPCharacter", 1f, new (float, string)[0])),
			"myLabel", Label("Text", textFrame.transform, "今天也要加油哦！"), "nextBtn", Go("SPNext", sp, false), "textFrame", textFrame);
		Wire(sp, sp.GetComponent<HomeSPCharacter>(), "OnTap");
		var player = Go("Player", content);
		var playerBody = Go("Body", player);
		Add<PlayerCharacter>(player, "myTrans", player.transform, "myChildTrans", playerBody.transform,
			"mySPR", Add<SpriteRenderer>(playerBody, "sprite", Art("player")));
		Set(home, "myUI", homeUI, "roomNum", 1, "roomMAX", 2, "roomMIN", 0, "posi1", 1,
			"moveTrans", rooms.transform, "moveObjs", roomObjs, "moveTime", 0.5f, "positionX", new[] { 1280f, 0f, -1280f },
			"charaStageSP1", Many(10, i => Art("chara" + i + "_1")), "charaStageSP2", Many(10, i => Art("chara" + i + "_2")),
			"charaStageSP3", Many(10, i => Art("chara" + i + "_3")), "eveSP", Art("eve_home"), "eve", eve,
			"homeCharacters", homeCharas, "movieBP", movieBP, "ArrowL", arrowL, "ArrowR", arrowR);

		var story = StoryScreen(c);
		var create = CreateScreen(c);
		var select = Screen<SelectManager>("Select", c);
		var selectBtns = Many(11, i =>
		{
			var go = Go("SelectChara" + i, select.transform);
			var scb = go.AddComponent<SelectCharaButton>();
			return Set(scb, "id", i, "mySP", go.AddComponent<UISprite>(), "myBtn", Wire(go, scb, "OnTap"));
		});
		Set(select, "selectBtns", selectBtns);
		Button("SBackButton", select.transform, gm, "ShowHome");
		var detail = DetailScreen(c);
		var shop = ShopScreen(c, purchase);
		var setting = Screen<SettingManager>("Setting", c);
		var t = setting.transform;
		Set(setting, "settingBtn", settingBtn, "offColor", new Color(0.5f, 0.5f, 0.5f, 1),
			"bgm", Button("BGMButton", t, setting, "ChangeBgm").GetComponent<UISprite>(),
			"se", Button("SEButton", t, setting, "ChangeSE").GetComponent<UISprite>(),
			"voice", Button("VoiceButton", t, setting, "ChangeVoice").GetComponent<UISprite>(),
			"push", Button("PushButton", t, setting, "ChangePush").GetComponent<UISprite>());
		Button("Logo", t, setting, "OnLogo");
		Button("NameButton", t, dm, "ShowNameForm");
		Button("CreditButton", t, dm, "ShowCredit");
		Button("HowToButton", t, dm, "ShowHowTo");
		Button("SettingBack", t, gm, "HideSetting");

		var charaParent = Go("Characters", c).transform;
		for (int s = 0; s < 3; s++)
		{
			var stage = Go("Stage" + s, charaParent);
			for (int i = 0; i < 10; i++)
			{
				var ch = Go("C" + i, stage, false);
				Add<SpriteRenderer>(ch, "sprite", Art("chara" + i + "_" + (s + 1)));
				if (s > 0) ch.AddComponent<Animator>();
			}
		}
		Add<SpriteRenderer>(Go("Eve", charaParent, false), "sprite", Art("eve_0"));
		var balloon = Sprite("HomeBalloon", c, "balloon", false);
		Wire(balloon.gameObject, gm, "HideHomeCharacter");

		var fx = Go("Effects", c).transform;
		ParticleSystem Particle(string name, bool active = true) { return Go(name, fx, active).AddComponent<ParticleSystem>(); }
		var effectPrefab = Go("HartEffect", prefabs);
		Add<HartEffect>(effectPrefab, "myTrans", effectPrefab.transform);
		effectPrefab.AddComponent<UISprite>().spriteName = "item_14";
		var audio = Go("Audio", c).transform;

		var dialogs = DialogScreen(create, detail);
		var loading = LoadingScreen(c);
		var tutorial = TutorialScreen(c, create, detail);

		Set(gm, "URL_ANDROID", "https://play.example/app", "URL_IOS", "https://apps.example/app", "adfuri", adfuri, "movie", movie,
			"endings", new bool[2], "hartTarget", bpLabel.transform, "maxStrokePoint", 10, "selectItemBuyCount", 1,
			"tStoryPercents", new[] { 3f, 6f, 9f },
			"foodLikes", Many(11, i => new Like { likes = new[] { i % 3, (i + 1) % 3, (i + 2) % 3, 1, 0 } }),
			"tapTalks", Many(11, i => Talk(i)),
			"words", Texts(6, "特征{0}").Concat(Texts(7, "性格{0}")).Concat(Texts(10, "外表{0}")).ToArray(),
			"sWords", new string[3], "names", Texts(10, "男友{0}").Concat(new[] { "亚当", "" }).ToArray(),
			"itemName", Texts(6, "道具{0}"), "itemValue", new[] { 10, 20, 30, 40, 50, 100 }, "itemEffect", new[] { 2f, 4f, 6f, 8f, 10f },
			"createValue", 20,
			"riseLPArray1", Many(11, i => 20f), "riseLPArray2", Many(11, i => i == 10 ? 30f : 40f), "riseLPArray3", Many(11, i => 60f),
			"cFreeLabel", bpLabel, "userName", Label("UserName", top.transform), "strokeGauge", gauge,
			"strokeIcon", Sprite("StrokeIcon", top.transform, "item_13"), "strokeRecoveryTime", 6, "balloonTime", 30, "balloonTimeFix", 30,
			"dialogManager", dialogs, "loadManager", loading, "loadFrameSP", loading.transform.FindChild("Frame").GetComponent<UISprite>(),
			"scManagers", new ScreenManager[] { home, story, create, select, detail, shop, setting },
			"common", common, "menu", menu, "tutorialManager", tutorial, "homeManager", home, "storyManager", story,
			"createManager", create, "selectManager", select, "detailManager", detail, "shopManager", shop,
			"hartManager", harts, "purcharManager", purchase, "settingBtn", settingBtn, "newSP", Go("New", top, false),
			"ptSPR_L", Go("PtL", c).AddComponent<SpriteRenderer>(), "ptSPR_R", Go("PtR", c).AddComponent<SpriteRenderer>(),
			"ptSP", new[] { Art("pt_blue"), Art("pt_red"), Art("pt_none") }, "eveSP", new[] { Art("eve_0"), Art("eve_1"), Art("eve_2") },
			"hartEffectPool", Add<Pool>(Go("HartEffects", fx), "prefab", effectPrefab),
			"background", Go("Background", c).transform, "charaParent", charaParent, "balloon", balloon,
			"balloonLabel", Label("Label", balloon.transform), "charaMaterial", new Material { name = "chara" }, "tempID", -1,
			"audioBGM", Go("BGM", audio).AddComponent<AudioSource>(), "audioSE", Go("SE", audio).AddComponent<AudioSource>(),
			"audioVOICE", Go("VOICE", audio).AddComponent<AudioSource>(),
			"clipBGM", new[] { "bgmOP", "bgm1", "bgm2", "bgm3", "bgm4", "bgmED2" }.Select(Clip).ToArray(),
			"showSE", Clip("se_show"), "levelUPSE", Clip("se_levelup"), "goodSE", Clip("se_good"), "badSE", Clip("se_bad"),
			"bottiSE", Clip("se_botti"), "lpupSE", Clip("se_lpup"),
			"voices2", Many(10, i => new Voices { voice = Many(5, n => Clip("voice_c" + i + "_2_" + n)) }),
			"voices3", Many(10, i => new Voices { voice = Many(5, n => Clip("voice_c" + i + "_3_" + n)) }),
			"mainCamera", cam.GetComponent<Camera>(), "tapPartcleTrans", Go("TapPoint", fx).transform, "BPPartcleTrans", Go("BPPoint", fx).transform,
			"tapPartcle", Particle("TapParticle"), "BPPartcle", Particle("BPParticle"), "BadItemPartcle", Particle("BadItem"),
			"GoodItemPartcle", Particle("GoodItem"), "LPUPPartcle1", Particle("LPUP1"), "LPUPPartcle2", Particle("LPUP2"),
			"FeatherPartcle", Particle("Feather"), "CreatePartcle", Particle("CreateParticle"), "showEvePartcle", Particle("ShowEve", false),
			"defName", Texts(10, "男友{0}").Concat(new[] { "亚当" }).ToArray());
		Set(detail, "rankPartcle", Particle("RankParticle"), "lpupPartcle", Particle("LPUPParticle"), "mainCamera", cam.GetComponent<Camera>());
		Set(dialogs.transform.FindChild("Content/dCreateFailedEffect").GetComponent<dCreateFailedEffect>(), "bad", Particle("BadParticle"));
		if (motionTest) MotionTest(c);
	}

	static T Screen<T>(string name, Transform parent) where T : ScreenManager
	{
		var go = Go(name, parent, false);
		var sm = go.AddComponent<T>();
		var ui = go.AddComponent<UISprite>();
		ui.alpha = 0;
		return Set(sm, "myUISP", ui, "myUI", go, "myContent", Go(name + "Content", go));
	}

	static GameObject HeartPrefab(GameObject prefabs)
	{
		var heart = Go("Button", prefabs);
		var sp = Sprite("SP", heart.transform, "item_13");
		Add<Hart>(heart, "myTrans", heart.transform, "mySPTrans", sp.transform, "mySP", sp,
			"myCollider", heart.AddComponent<SphereCollider>(), "tweenScale", new Vector3(1.2f, 1.2f, 1));
		Wire(heart, heart.GetComponent<Hart>(), "OnTap");
		return heart;
	}

	static HomeCharacter HomeChara(string name, Transform parent, int createNum)
	{
		var go = Go(name, parent, false);
		var body = Go("Body", go);
		var hc = Add<HomeCharacter>(go, "createNum", createNum, "myTrans", go.transform, "myChildTrans", body.transform,
			"mySPR", Add<SpriteRenderer>(body, "sprite", Art(createNum == 10 ? "eve_home" : "chara" + createNum + "_1")),
			"myBox", go.AddComponent<BoxCollider>(), "balloon", Go("Balloon", go, false));
		Wire(go, hc, "OnTap");
		return hc;
	}

	static TapTalk Talk(int id)
	{
		return new TapTalk
		{
			talkStage1 = Many(3, n => "（男友" + id + "）{0}……第" + n + "句。"),
			talkStage2 = Many(3, n => "（男友" + id + "·二）第" + n + "句，{0}。"),
			talkStage3 = Many(3, n => "（男友" + id + "·三）第" + n + "句，{0}。"),
			face2 = new[] { 1, 2, 3 }, body2 = new[] { 0, 1, 2 }, voice2 = new[] { 0, 1, 2 },
			face3 = new[] { 2, 3, 4 }, body3 = new[] { 1, 2, 0 }, voice3 = new[] { 2, 3, 4 },
		};
	}

	static StoryManager StoryScreen(Transform parent)
	{
		var story = Screen<StoryManager>("Story", parent);
		var ui = Go("StoryUI", story.gameObject);
		var select = Go("Select", ui);
		var grid = Go("Grid", select);
		grid.AddComponent<ChildNameChange>();
		var buttons = Go("Btns", select).transform;
		var pages = Many(11, k =>
		{
			var page = Go(k.ToString(), grid);
			var rows = k == 10 ? new[] { ("One", 3) } : new[] { ("One", 2), ("Two", 3), ("Three", 5) };
			var icons = rows.SelectMany(r =>
			{
				var row = Go(r.Item1, page).transform;
				return Many(r.Item2, i => Button(i.ToString(), row, story, "OnSelect" + r.Item1, i.ToString()).GetComponent<UISprite>());
			}).ToArray();
			Button(k.ToString(), buttons, story, "OnSelectMove");
			return Add<StoryButtons>(page, "id", k, "charaID", -1, "icons", icons,
				"news", icons.Select(icon => Go("New", icon.transform, false)).ToArray());
		});
		Button("OP", select.transform, story, "OnShowOP");
		var ends = Many(2, i => Button("ED" + (i + 1), select.transform, story, "OnShowED" + (i + 1)));
		var talk = Go("Talk", ui, false);
		var next = Go("NextButton", talk);
		Wire(next, story, "OnTalk");
		Set(story, "myUI", ui, "select", select, "storyBtns", pages, "arrowL", Button("StoryLeft", select.transform, story, "OnLeft"),
			"arrowR", Button("StoryRight", select.transform, story, "OnRight"), "scroll", grid.AddComponent<UIScrollView>(),
			"grid", grid.AddComponent<UICenterOnChild>(), "btns", buttons, "nameLabel", Label("NameLabel", select.transform),
			"percentLabel", Label("PercentLabel", select.transform), "talk", talk,
			"backBtn", Button("TalkBackButton", talk.transform, story, "BackSelect", null, false).gameObject,
			"talkTap", next.AddComponent<BoxCollider>(), "bwWall", Sprite("BWWall", talk.transform, "white", false),
			"arrow", Sprite("TalkArrow", talk.transform, "arrow"), "talkLabel", Label("TalkLabel", talk.transform),
			"talkName", Label("TalkName", talk.transform), "kanojoC", new Color(0.9f, 0.4f, 0.6f, 1), "eveC", new Color(0.3f, 0.5f, 0.9f, 1),
			"endSP", ends.Select(e => e.GetComponent<UISprite>()).ToArray(),
			"endBox", ends.Select(e => { var box = e.gameObject.AddComponent<BoxCollider>(); box.enabled = false; return box; }).ToArray());
		return story;
	}

	static CreateManager CreateScreen(Transform parent)
	{
		var create = Screen<CreateManager>("Create", parent);
		var t = create.transform;
		var rows = new[] { ("FirstButton", "SelectFirstBox"), ("SecondButton", "SelectSecondBox"), ("ThirdButton", "SelectThirdBox") };
		var setBtns = rows.Select(r => Button(r.Item1, t, create, r.Item2)).ToArray();
		var labels = setBtns.Select(b => Label("Word", b.transform)).ToArray();
		var panels = Many(3, i => Go("Words" + (i + 1), t, false));
		Word MakeWord(int row, int id, int num)
		{
			var go = Go("WordButton" + id, panels[row]);
			var word = Add<Word>(go, "size", 1, "id", id, "num", num, "delay", 0.05f * num, "myTrans", go.transform,
				"myLabel", go.AddComponent<UILabel>());
			Set(word, "myBtn", Wire(go, word, "OnTap"));
			return word;
		}
		var first = Many(10, i => MakeWord(0, 13 + i, i));
		var second = Many(6, i => MakeWord(1, i, i));
		var third = Many(7, i => MakeWord(2, 6 + i, i));
		Set(create, "selectID", new int[3], "words", panels, "wordLabels", labels, "valueLabel", Label("ValueLabel", t),
			"setBtn", setBtns, "okBtn", Button("OKButton", t, create, "OnOk"), "createTitle", Sprite("CreateTitle", t, "main_txt_1"),
			"yodare", Go("Yodare", t, false), "freeWords1", new[] { 0, 1, 2, 3, 4, 5, 0, 1, 2, 3 },
			"freeWords2", new[] { 6, 7, 8, 9, 10, 11, 12, 7, 8, 9 }, "defaultWord", new[] { "关键词①", "关键词②", "关键词③" },
			"defaultCompWord", new[] { "道具关键词①", "道具关键词②", "道具关键词③" }, "botti", Go("Botti", t).transform,
			"first", first, "second", second, "third", third, "compVecs", Many(5, i => new Vector3(-400 + 200 * i, 0, 0)),
			"compWords", Texts(15, "道具词{0}"));
		Button("CBackButton", t, gm, "ShowHome");
		return create;
	}

	static DetailManager DetailScreen(Transform parent)
	{
		var detail = Screen<DetailManager>("Detail", parent);
		var t = detail.transform;
		var normal = Go("NormalUI", t);
		var buttons = Go("DetailButtons", normal).transform;
		var love = Go("LoveUP", normal).transform;
		var eveFrame = Go("EveFrame", normal, false).transform;
		var rankMark = Button("RankMark", eveFrame, dm, "ShowEveRank");
		rankMark.isEnabled = false;
		var scale = Go("ScaleUI", t, false);
		var animeBtns = Go("AnimeBtns", scale);
		var motions = Many(4, i => Button(i.ToString(), animeBtns.transform, gm, "OnMotion"));
		Add<AnimeBtns>(animeBtns, "dereBtn", motions[0], "doyaBtn", motions[1], "sleepBtn", motions[2], "songBtn", motions[3]);
		var balloon = Sprite("CharaBalloon", t, "balloon", false);
		Set(detail, "myUI", normal, "tapBox", detail.gameObject.AddComponent<BoxCollider>(),
			"anLockPercent1", new[] { 0.3f }, "anLockPercent2", new[] { 0.3f, 0.6f }, "anLockPercent3", new[] { 0.2f, 0.4f, 0.6f, 0.8f },
			"tempRank", -1, "percentNums", Many(5, i => Sprite("Num" + i, love, "num_0")),
			"ePercentNums", Many(3, i => Sprite("ENum" + i, eveFrame, "num_0")), "balloonLabel", Label("BalloonLabel", balloon.transform),
			"profileLabel", Label("ProfileLabel", Go("Profile", normal, false).transform), "rankFrame", Go("RankFrame", normal, false),
			"complete", Go("Complete", love, false), "closeBtn", Button("CloseButton", t, detail, "OnEndGiftItem", null, false).gameObject,
			"changeBtn", Button("ChangeButton", buttons, detail, "OnChange"), "itemBtn", Button("ItemButton", buttons, detail, "OnItem"),
			"rankMark", rankMark, "LVGauge", Set(Sprite("LVGauge", love, "gauge"), "fillAmount", 0), "eLVGauge", Sprite("ELVGauge", eveFrame, "gauge"),
			"mark", Sprite("Mark", t, "mark"), "charaBalloon", balloon, "Lines", Many(3, i => Go("Line" + i, love, false)),
			"normalUI", normal, "scaleUI", scale, "animeBtns", animeBtns, "DetailButtons", buttons.gameObject, "LoveUP", love.gameObject,
			"Profile", normal.transform.FindChild("Profile").gameObject, "EveFrame", eveFrame.gameObject,
			"foods", Many(11, i => new Food
			{
				text = Many(9, n => "（男友" + i + "）谢谢你的礼物{0}！(" + n + ")"),
				face = Many(9, n => n % 6), body = Many(9, n => n % 4), voice = Many(9, n => n % 5),
			}),
			"talks", Many(11, i => Talk(i)), "finger", Go("Finger", t, false).transform, "upTime", 1,
			"profiles1", Texts(11, "男友{0}的简介（一）"), "profiles2", Texts(11, "男友{0}的简介（二）"), "profiles3", Texts(11, "男友{0}的简介（三）"));
		Button("ProfileButton", buttons, detail, "OnProfile");
		Button("LPButton", buttons, detail, "OnLPUP");
		Button("ZoomButton", buttons, detail, "OnScaleUPChange");
		Button("ZoomOut", scale.transform, detail, "OnScaleDownChange");
		Button("BackButton", normal.transform, gm, "HideDetail");
		return detail;
	}

	static ShopManager ShopScreen(Transform parent, PurcharseManager purchase)
	{
		var shop = Screen<ShopManager>("Shop", parent);
		var t = shop.transform;
		var grid = Go("ShopGrid", t);
		var items = Many(6, i => Button("Item", Go(i.ToString(), grid).transform, shop, "OnTap", i.ToString()));
		var iap = Go("IAP", t).transform;
		var iapBtns = Many(11, i => Button(i.ToString(), iap, shop, "OnTap2", i.ToString()));
		Button("Restore", iap, purchase, "Restore");
		Set(shop, "valueLabels", items.Select(b => Label("Value", b.transform)).ToArray(),
			"countLabels", items.Select(b => Label("Count", b.transform)).ToArray(),
			"arrowL", Button("ShopLeft", t, shop, "OnLeft"), "arrowR", Button("ShopRight", t, shop, "OnRight"),
			"unityAdsBtn", Button("AdsButton", t, dm, "ShowUnityAds"), "grid", grid.AddComponent<UICenterOnChild>(),
			"nonConsumeBtns", iapBtns.Take(5).ToArray());
		return shop;
	}

	static DialogManager DialogScreen(CreateManager create, DetailManager detail)
	{
		var dlg = dm.gameObject;
		var startUP = Go("StartUP", dlg, false);
		var startBtn = Button("StartButton", startUP.transform, Add<StartUP>(startUP), "OnStart");
		Set(startUP.GetComponent<StartUP>(), "mySP", startBtn.GetComponent<UISprite>());
		var nameForm = Go("NameForm", dlg, false);
		var input = Add<MyInput>(nameForm, "myInput", Go("NameInput", nameForm).AddComponent<UIInput>(),
			"myNameLb", Label("NameTitle", nameForm.transform), "nameLb", Label("Name", nameForm.transform), "mySP", nameForm.AddComponent<UISprite>());
		Button("Submit", nameForm.transform, input, "OnSubmit");
		var black = Sprite("Black", dlg.transform, "black", false).gameObject;
		var frame = Sprite("DFrame", dlg.transform, "frame", false);
		var content = Go("Content", dlg).transform;
		var d = System.Enum.GetNames(typeof(DialogManager.dialogEnum)).Take(27).Select(n => Go(n, content, false).transform).ToArray();
		var close = Button("DialogClose", frame.transform, dm, "OnCloseDialog", null, false).transform;
		Set(dm, "startUP", startUP, "nameForm", nameForm, "dFrame", frame, "dContent", content, "myTrans", dlg.transform, "closeBtn", close,
			"dWidth", Many(27, i => 600), "dHeight", Many(27, i => 400), "initLabel", Label("InitLabel", d[13]), "black", black,
			"initText", new[] { "", "创造男友的地方：选择三个关键词吧！", "商店：用BP购买道具吧！" });
		Label("Text", d[0], "制作：开发团队");
		var logo = Go("Logo", d[0]);
		Add<ChangeNgui2dSP>(logo, "material2d", new Material { name = "ui2d" });
		Add<SpriteRenderer>(Go("LogoArt", logo), "sprite", Art("logo"));
		var selectItem = d[1].gameObject.AddComponent<dSelectItem>();
		var sel = Go("Select", d[1]).transform;
		var failed = Go("Failed", d[1], false).transform;
		var itemBtns = Many(6, i => Button("ItemButton" + i, sel, selectItem, "selectItem", i.ToString()));
		Set(selectItem, "itemBtns", itemBtns, "itemLabels", itemBtns.Select(b => Label("Count", b.transform)).ToArray(),
			"failedLabel", Label("FailedLabel", failed), "select", sel.gameObject, "failed", failed.gameObject);
		Button("FailedBack", failed, selectItem, "OnBack");
		Add<dGiftItem>(d[2].gameObject, "itemIcon", Sprite("ItemIcon", d[2]), "itemLabel", Label("ItemLabel", d[2]));
		Button("GiftButton", d[2], gm, "useSelectConsumeItem");
		Button("GiftCancel", d[2], dm, "OnCloseDialog");
		var buy = d[3].gameObject.AddComponent<dBuyConfirm>();
		Set(buy, "itemIcon", Sprite("ItemIcon", d[3]), "itemLabel", Label("ItemLabel", d[3]), "countLabel", Label("CountLabel", d[3]),
			"LBtn", Button("BuyLeft", d[3], buy, "OnLeft"), "RBtn", Button("BuyRight", d[3], buy, "OnRight"));
		Button("BuyButton", d[3], gm, "OnBuySelectItem");
		Button("BuyCancel", d[3], dm, "OnCloseDialog");
		Add<dBuySuccess>(d[4].gameObject, "itemIcon", Sprite("ItemIcon", d[4]), "itemLabel", Label("ItemLabel", d[4]), "countLabel", Label("CountLabel", d[4]));
		Button("SuccessOK", d[4], dm, "ShowReview");
		Label("Text", d[5], "BP不足！");
		Add<dCreateConfirm>(d[6].gameObject, "selectWordLabel", Label("SelectWordLabel", d[6]));
		Button("YesButton", d[6], create, "OnCreateConfirm");
		Button("NoButton", d[6], dm, "OnCloseDialog");
		Add<dCreateFailed>(d[7].gameObject, "label", Label("Label", d[7]));
		Button("FailedOK", d[7], dm, "ShowCreateHint");
		Label("Text", d[9], "好感度MAX！");
		d[10].gameObject.AddComponent<dCreateFailedEffect>();
		Button("EffectNext", d[10], dm, "ShowCreateFailed");
		var hintClose = Button("HintClose", d[11], dm, "OnCloseDialog");
		Wire(hintClose.gameObject, detail, "StartELPUPdate");
		Add<dCreateHint>(d[11].gameObject, "hintLabel", Label("HintLabel", d[11]), "hintText", Texts(10, "提示：男友{0}的关键词……"), "closeBtn", hintClose);
		var howTo = d[14].gameObject.AddComponent<dHowTo>();
		var howL = Button("HowToLeft", d[14], howTo, "OnLeft");
		howL.isEnabled = false;
		Set(howTo, "LBtn", howL, "RBtn", Button("HowToRight", d[14], howTo, "OnRight"), "HowToSP", Sprite("HowToSP", d[14], "howtoplay_0"),
			"HowToText", Label("HowToText", d[14], "抚摸男友吧！"), "text", new[] { "抚摸男友吧！", "送礼物吧！", "让他进化吧！" });
		Go("HowToHand", d[14]).AddComponent<TutoHand>();
		Button("Choice1", d[15], dm, "SelectChoises1");
		Button("Choice2", d[15], dm, "SelectChoises2");
		var clear = Add<dClear>(d[17].gameObject, "label", Label("Label", d[17], "通关！"), "label2", Go("Label2", d[17], false), "eve", Go("ClearEve", d[17]));
		Set(clear, "btn", Button("ClearButton", d[17], clear, "OnClose").gameObject);
		var ads = Add<dUnityAds>(d[20].gameObject, "label", Label("Count", d[20]), "titleLabel", Label("Title", d[20]));
		Button("AdsShow", d[20], ads, "OnShow");
		Button("AdsClose", d[20], ads, "OnClose");
		Button("Twitter", d[22], gm, "OndTweet");
		Button("LINE", d[22], gm, "OndFaceBook");
		Button("Rate", d[23], dm, "OnReview");
		Button("Later", d[23], dm, "OnAfterReview");
		Button("Never", d[23], dm, "OnNoReview");
		Add<dCreateItem>(d[24].gameObject, "itemSP", Sprite("ItemSP", d[24]), "itemLB", Label("ItemLabel", d[24]));
		Add<dEveRank>(d[25].gameObject, "label", Label("Label", d[25]), "eveRank", Sprite("Rank", d[25]));
		var yes = Button("ChangeYes", d[26], gm, "OnChangeDetailCharacter");
		Wire(yes.gameObject, dm, "OnCloseDialog");
		Button("ChangeNo", d[26], dm, "OnCloseDialog");
		return dm;
	}

	static LoadingManager LoadingScreen(Transform parent)
	{
		var go = Go("Loading", parent);
		var lm = go.AddComponent<LoadingManager>();
		var t = go.transform;
		var effect = Go("LoadingEffect", t, false);
		var createFx = Go("Create", effect, false);
		createFx.AddComponent<CreateEffect>();
		Anime(createFx, true, ("create", 2.5f, new[] { (0.2f, "ShowCreateEffect"), (0.5f, "HideWhite"), (2f, "EndOK") }));
		var evoFx = Go("Evo", effect, false);
		evoFx.AddComponent<CreateEffect>();
		Anime(evoFx, true, ("evo", 1.5f, new[] { (0.3f, "ShowEvoEffect1"), (1f, "ShowEvoEffect2") }));
		var end = Button("EndButton", t, lm, "HideCreateEffect", null, false);
		Set(lm, "frame", Sprite("Frame", t, "frame", false).gameObject, "loadingLabel", Go("LoadingLabel", t), "createLabel", Go("CreateLabel", t, false),
			"loadingEffect", effect, "create", createFx, "evo", evoFx, "white", Sprite("White", t, "white", false),
			"resultSP", Sprite("Result", t), "endButton", end.gameObject, "eve", Go("LoadEve", t, false).transform);
		return lm;
	}

	static TutorialManager TutorialScreen(Transform parent, CreateManager create, DetailManager detail)
	{
		var go = Go("Tutorial", parent, false);
		var tm = go.AddComponent<TutorialManager>();
		var tuto = Go("Tuto", go, false);
		var next = Go("nextTButton", tuto);
		Wire(next, tm, "OnTNext");
		var oped = Go("OPED", go, false);
		var opNext = Go("OPNext", oped);
		Wire(opNext, tm, "OnNext");
		Transform Find(Component root, string path) { return root.transform.FindChild(path); }
		Set(tm, "tIcon", Sprite("TIcon", tuto.transform), "tLabel", Label("TLabel", tuto.transform), "names", new[] { "icon_eve", "icon_player" },
			"nextTBtn", next.AddComponent<BoxCollider>(), "arrow", Go("TArrow", go, false).transform, "hand", Go("THand", go, false).transform,
			"tCreateButton", new[] { Find(create, "FirstButton"), Find(create, "Words1/WordButton13"), Find(create, "SecondButton"),
				Find(create, "Words2/WordButton0"), Find(create, "ThirdButton"), Find(create, "Words3/WordButton6"), Find(create, "OKButton"),
				Find(dm, "Content/dCreateConfirm/YesButton") },
			"tDetailButton", new[] { Find(detail, "NormalUI/DetailButtons/ItemButton"), Find(dm, "Content/dSelectItem/Select/ItemButton4"),
				Find(dm, "Content/dGiftItem/GiftButton"), Find(dm, "Content/dSelectItem/Select/ItemButton5"), Find(detail, "NormalUI/BackButton") },
			"tFrame", Go("TFrame", tuto).transform, "oped", oped, "tuto", tuto, "image", Sprite("OPImage", oped.transform, "clear"),
			"black", Sprite("OPBlack", oped.transform, "black", false), "label", Label("OPLabel", oped.transform), "nextBtn", opNext.AddComponent<BoxCollider>(),
			"opSPName", new[] { "op_0", "op_0", "op_1", "fadeOut" },
			"opText", new[] { "很久很久以前……", "有一个单身的女孩。", "她遇见了亚当。", "故事从这里开始。" },
			"edSPName1", new[] { "ed1_0", "ed1_0", "ed1_1" }, "edText1", new[] { "她选择了亚当。", "两人幸福地生活着。", "（结局一）" },
			"edSPName2", new[] { "ed2_0", "ed2_0", "ed2_1" }, "edText2", new[] { "她选择了自己的路。", "亚当默默地送别。", "（结局二）" });
		return tm;
	}

	static void MotionTest(Transform parent)
	{
		var go = Go("MotionTest", parent);
		var mt = go.AddComponent<MotionTestManager>();
		var select = Go("MotionSelect", go);
		for (int i = 0; i < 12; i++) Button(i.ToString(), select.transform, mt, "OnButton");
		var motion = Go("MotionPanel", go, false);
		var motions = Go("Motions", motion).transform;
		for (int i = 0; i < 7; i++) Button(i.ToString(), motions, mt, "OnMotion");
		Button("MotionBack", motion.transform, mt, "OnBack");
		var view = Go("Previewer", motion);
		var sample = view.AddComponent<Sample>();
		var faceRow = Go("Face", view).transform;
		var bodyRow = Go("Body", view).transform;
		var faces = Many(8, i => Button(i.ToString(), faceRow, sample, "OnBody"));
		var bodies = Many(4, i => Button(i.ToString(), bodyRow, sample, "OnFace"));
		Set(sample, "faceBtns", faces, "bodyBtns", bodies, "faceBLB", faces.Select(b => Label("Label", b.transform)).ToArray(),
			"bodyBLB", bodies.Select(b => Label("Label", b.transform)).ToArray(), "bodyLB", Label("BodyLabel", view.transform),
			"faceLB", Label("FaceLabel", view.transform), "speedLB", Label("SpeedLabel", view.transform));
		Button("Play", view.transform, sample, "Play");
		Button("SpeedUp", view.transform, sample, "SpeedUP");
		Button("SpeedDown", view.transform, sample, "SpeedDown");
		Set(mt, "select", select, "motion", motion);
	}
}
