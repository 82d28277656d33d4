/*
 * Holds the game's saved progress and sends most UI, audio, ad and character-display actions
 * through one singleton component. Awake loads every saved value from PlayerPrefs and reapplies
 * purchased upgrades. Start then rebuilds the home, story and ending screens from that state.
 * Later calls change the same arrays and write them back one key at a time. Character display runs
 * as coroutines that share tempID, tempStage, selectChara and the loading frame, so each show or
 * hide path expects the previous one to have finished. A repeating addStroke timer drives the
 * stroke gauge, heart spawns, home balloons and ad cooldowns, and pause or quit stores a timestamp
 * so time away is credited on resume.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System;
using System.Globalization;
using DG.Tweening;

public class GameManager : SingletonMonoBehaviourFast<GameManager>
{
	/// <summary>
	/// Player name, loaded in GetPlayerPrefs. It is also copied into names[11], so anything that
	/// looks up name index 11 shows the player.
	/// </summary>
	[SerializeField] public string charaName;
	[SerializeField] string URL_ANDROID; //google play store
	[SerializeField] string URL_IOS; //app store

	[SerializeField] AdfurikunUtility adfuri;
	[SerializeField] AdfurikunMovieRewardUtility movie;

	/// <summary>
	/// True when the saved tutorial key is still 0. While it is set, banners and interstitials are
	/// suppressed, time stamps are not written, and character creation costs nothing.
	/// </summary>
	[SerializeField] public bool TutorialFlag;
	[SerializeField] public bool clearFlag;
	/// <summary>
	/// Set when a timestamp has been written and cleared when GetTimeStamp consumes it. Because of
	/// this, a pause followed by a quit writes only the first stamp.
	/// </summary>
	[SerializeField] public bool timeStampFlag;
	[SerializeField] public bool eveRankFlag;
	/// <summary>
	/// Two unlock flags, one per ending, each persisted under its own key; GameClear indexes it
	/// with selectEnd, so selectEnd must be 0 or 1.
	/// </summary>
	[SerializeField] bool[] endings;
	
	public bool bgmFlag;
	public bool seFlag;
	public bool voiceFlag;
	public bool pushFlag;
	/// <summary>
	/// When ticked, Awake deletes every saved key before loading, so the run behaves like a fresh
	/// install.
	/// </summary>
	public bool resetFlag;
	public bool initShop;
	public bool initCreate;
	/// <summary>
	/// World-space bounds filled in Start: X_L and X_R come from the home left and right buttons,
	/// Y_T and Y_B from the top and bottom anchors.
	/// </summary>
	public float X_L;
	public float X_R;
	public float Y_T;
	public float Y_B;
	public Transform hartTarget;
	/*****************playerprefsparameter************/
	
	public int currency_free;
	
    /// <summary>
    /// Seconds left before the shop reward video is offered again. Each addStroke tick and time
    /// spent away count it down, and a finished shop reward sets it to 1200.
    /// </summary>
    [SerializeField] int adsTime;
	/// <summary>
	/// Gauge capacity in stroke seconds. The gauge upgrade doubles it in OnBuyConfirmNonConsume1,
	/// so the inspector value is the capacity without the upgrade.
	/// </summary>
	[SerializeField] float maxStrokePoint;
	/// <summary>
	/// Multiplier from stroke seconds to affection time, forced to 1 or 2 by
	/// OnBuyConfirmNonConsume2 whatever the inspector holds.
	/// </summary>
	[SerializeField] float sUP;
	/// <summary>
	/// Cooldown in seconds before the home reward-video button may reappear. HideUnityAdsDialog
	/// sets it to 220 on home, and each tick subtracts strokeRecoveryTime.
	/// </summary>
	public float movieBPTime;
	/// <summary>
	/// Remaining gauge, kept between 0 and maxStrokePoint. addStroke adds 1 per tick and useStroke
	/// spends it; the value is written to PlayerPrefs only in SetTimeStamp.
	/// </summary>
	public float strokePoint;
	public float notYetReadCount;
	public float alreadyReadCount;
	public int selectCharaID;
	public int selectItem;
	public int selectItemBuyCount;
	public bool gaugeUP;
	public bool strokeUP;
	public bool bottiPlus;
	public bool adDeleteFlag;
	
	/// <summary>
	/// Owned count for each of six item types. Slot 5 is the evolution item that
	/// useSelectConsumeItem routes to NextStageCharacter.
	/// </summary>
	public int[] consumeItems;
	/// <summary>
	/// Total bought per item type. Slot 5 also raises that item's price in getItemValue.
	/// </summary>
	public int[] consumeBuyCount;
	public int[] selectWordID;
	/// <summary>
	/// Highest story index unlocked per character ID. -1 means none, and CreateCharacter raises it
	/// to 0.
	/// </summary>
	[SerializeField] public int[] anLockStoryArray;
	/// <summary>
	/// Per character ID: 0 means not created, and 1 to 3 is the current stage. getSelectCharaStage
	/// subtracts one to get the 0-based index used by LPArrays and the charaParent children.
	/// </summary>
	[SerializeField] public int[] charaStageArray;
	
	/// <summary>
	/// Number of characters created so far. CreateCharacter also uses it as the next free slot.
	/// </summary>
	[SerializeField] public int createCount;
	/// <summary>
	/// Maps character ID to creation slot, -1 when not created; createIdArray is the inverse.
	/// Example: if ID 7 is the third character created, createNumArray[7] = 2 and createIdArray[2]
	/// = 7. GetPlayerPrefs reserves slot 10 for ID 10.
	/// </summary>
	[SerializeField] public int[] createNumArray;
	[SerializeField] public int[] createIdArray;
	/// <summary>
	/// Per character ID, one read flag per story number. Each row is saved under the base key with
	/// the ID appended.
	/// </summary>
	[SerializeField] public bool[][] RSArrays = new bool[11][];

	/// <summary>
	/// Affection progress in [0,1], indexed [stage][character ID]. Awake fills it with the arrays
	/// loaded into LPArray1..3, so writes through it change those same array objects.
	/// </summary>
	[SerializeField] float[][] LPArrays = new float[3][];
	/// <summary>
	/// Affection gained per second, indexed by stage and then by creation slot (createNumArray),
	/// not by character ID. ID 10 uses index 10, which matches its reserved slot.
	/// </summary>
	[SerializeField] float[][] riseLPArrays = new float[3][];
	/// <summary>
	/// Rank from 0 upward, with 3 as the value GameClear forces. Each rank adds to hartPoint
	/// through OnBuyConfirmNonConsume3.
	/// </summary>
	[SerializeField] int eveRank;
	/// <summary>
	/// Ending chosen in OnSelectEnding and recorded by GameClear.
	/// </summary>
	[SerializeField] int selectEnd;
	/// <summary>
	/// Progress toward the next rank in [0,1], raised by 0.05 per addEP call. addEveRank resets it
	/// unless the new rank is 3.
	/// </summary>
	[SerializeField] float EP;
	/*****************TAPTALK************/
	
	[SerializeField] float[] tStoryPercents;
	/// <summary>
	/// The inspector values are replaced by GetPlayerPrefs, which loads all three LP arrays with 11
	/// entries each.
	/// </summary>
	[SerializeField] float[] LPArray1;
	[SerializeField] float[] LPArray2;
	[SerializeField] float[] LPArray3;
     
	
	/// <summary>
	/// Per character ID, likes[item] holds 0, 1 or 2. useSelectConsumeItem turns these into gift
	/// multipliers of 1.5, 1 and 0.5.
	/// </summary>
	[SerializeField] Like[] foodLikes;
	[SerializeField] public TapTalk[] tapTalks;
	[SerializeField] public string[] words;
	[SerializeField] public string[] sWords;
	/// <summary>
	/// Display names by character ID. Index 11 holds the player name.
	/// </summary>
	[SerializeField] public string[] names;

	[SerializeField] public string[] itemName;
	[SerializeField] int[] itemValue;
	/// <summary>
	/// Base affection each gift item adds, before the like multiplier.
	/// </summary>
	[SerializeField] float[] itemEffect;
	/// <summary>
	/// Currency charged for each creation attempt, whether it succeeds or fails; creation is free
	/// during the tutorial.
	/// </summary>
	[SerializeField] public int createValue;
    /// <summary>
    /// Currency granted per collected heart, derived from eveRank and bottiPlus in
    /// OnBuyConfirmNonConsume3.
    /// </summary>
    [SerializeField] int hartPoint;	
	/// <summary>
	/// Entered as seconds needed to fill affection; Awake turns each entry into a per-second rate.
	/// </summary>
	[SerializeField] float[] riseLPArray1;
	[SerializeField] float[] riseLPArray2;
	[SerializeField] float[] riseLPArray3;

	[SerializeField] UILabel cFreeLabel;
	
	[SerializeField] UILabel userName;
	[SerializeField] UISprite strokeGauge;
	[SerializeField] UISprite strokeIcon;
	/// <summary>
	/// Interval of the addStroke timer, and also the amount each tick subtracts from the balloon,
	/// video and ad timers.
	/// </summary>
	[SerializeField] float strokeRecoveryTime;
	/// <summary>
	/// Counts down by strokeRecoveryTime per tick. When it reaches 0 it resets to balloonTimeFix
	/// and may put a balloon on a home character.
	/// </summary>
	[SerializeField] float balloonTime;
	[SerializeField] float balloonTimeFix;
	/// <summary>
	/// Balloons currently waiting on home, capped at 2 by addStroke. It drops by one when a balloon
	/// character is visited and dismissed.
	/// </summary>
	[SerializeField] int balloonCount;
	
	/// <summary>
	/// The enum values index scManagers in ShowScreen, so the order of this enum and of that array
	/// must match.
	/// </summary>
	[SerializeField] public enum MyScreen{home, story, create, select, detail, shop, setting, none}
	[SerializeField] public MyScreen myScreen;
	/// <summary>
	/// Screen to return to when settings close, captured by ShowSetting.
	/// </summary>
	[SerializeField] MyScreen tempScreen;
	/// <summary>
	/// While set, every Show and Hide screen method returns at once. ShowHomeCharacter sets it, and
	/// the end of the balloon text tween clears it.
	/// </summary>
	[SerializeField] public bool scMoveLock = false;

	public DialogManager dialogManager;
	[SerializeField] public LoadingManager loadManager;
	[SerializeField] UISprite loadFrameSP;
	/// <summary>
	/// Indexed by (int)MyScreen, so entries must follow the enum order from home through setting.
	/// </summary>
	public ScreenManager[] scManagers;
	public GameObject common;
	public GameObject menu;
	public TutorialManager tutorialManager;
	public HomeManager homeManager;
	public StoryManager storyManager;
	public CreateManager createManager;
	public SelectManager selectManager;
	public DetailManager detailManager;
	public ShopManager shopManager;
	public HartManager[] hartManager;
	public PurcharseManager purcharManager;
	
	/*************SettingSCREEN************/
	[SerializeField] GameObject settingBtn;

	/*************PtColorSCREEN************/
	[SerializeField] public enum MyPt{blue, red, none}
	[SerializeField] GameObject newSP;
	[SerializeField] UIButton tempBtn;
	/// <summary>
	/// Current side-panel color. ShowScreen swaps sprites only when it changes.
	/// </summary>
	[SerializeField] MyPt myPt;
	[SerializeField] SpriteRenderer ptSPR_L;
	[SerializeField] SpriteRenderer ptSPR_R;
	/// <summary>
	/// Indexed by (int)MyPt, so it needs entries for blue, red and none.
	/// </summary>
	[SerializeField] Sprite[] ptSP;
	/*************TouchEffect************/
	[SerializeField] Sprite[] eveSP;
	/// <summary>
	/// Pool that OnBPParticle draws heart effects from.
	/// </summary>
	[SerializeField] public Pool hartEffectPool;
	/*************HomeScreen************/
	
	[SerializeField] Transform background;
	/// <summary>
	/// Children 0 to 2 are per-stage groups whose children are indexed by character ID. Child 3 is
	/// the single sprite object used for ID 10.
	/// </summary>
	[SerializeField] Transform charaParent;
	[SerializeField] UISprite balloon;
	[SerializeField] UILabel balloonLabel;
	[SerializeField] string balloonText;
	[SerializeField] bool addBalloonFlag;
	
	/************AnimationPramater**********/
	[SerializeField] int faceAnimeNum;
	/// <summary>
	/// Together with faceAnimeNum and voiceNum, chosen in ShowHomeCharacter and played once the
	/// home balloon has faded in.
	/// </summary>
	[SerializeField] int bodyAnimeNum;
	[SerializeField] int voiceNum;

	/// <summary>
	/// Object currently shown as the focused character. It is replaced in ShowSelectCharacter,
	/// ChangeDetailCharacter, MotionTest and the takeru hide path.
	/// </summary>
	[SerializeField] GameObject selectChara;
	
	/// <summary>
	/// Position saved by OnCharaScaleUP so OnCharaScaleDown can put the character back.
	/// </summary>
	Vector3 defPosi;
	[SerializeField] public Animator selectCharaAnimator;

	/// <summary>
	/// True while the character is faded out or waiting for a clear fade-in. The fade methods check
	/// it so each runs once, and the hide and change coroutines restore an opaque color when it is
	/// set.
	/// </summary>
	[SerializeField] bool fadeFlag;

	[SerializeField] Material charaMaterial;
	/// <summary>
	/// Hash of the idle body state. The coroutines wait until the animator is back in this state
	/// before hiding or swapping the character.
	/// </summary>
	[SerializeField] int waitState;
	
	[SerializeField] int tempTrigger;
	/// <summary>
	/// Character ID currently displayed. ID 10 is a sprite-only character with no Animator, and
	/// several paths skip animation for it.
	/// </summary>
	[SerializeField] public int tempID;
	/// <summary>
	/// 0-based stage index of the displayed character, used for LPArrays, riseLPArrays, charaParent
	/// children and voice selection.
	/// </summary>
	[SerializeField] public int tempStage;
	/// <summary>
	/// Per-second affection rate for the displayed character and stage, copied from riseLPArrays
	/// whenever the shown character changes.
	/// </summary>
	[SerializeField] float tempRiseLP;

	/********AudioPramater**********/
	
	[SerializeField] public enum PlayAudio{bgmOP, bgm1, bgm2, bgm3, bgm4, bgmED2, stop}
	/// <summary>
	/// Last track requested; ChangeBGM does nothing if asked for the same value again.
	/// </summary>
	[SerializeField] public PlayAudio playAudio;
	[SerializeField] AudioSource audioBGM;
	[SerializeField] AudioSource audioSE;
	[SerializeField] AudioSource audioVOICE;
	/// <summary>
	/// Indexed by (int)PlayAudio, so clips must follow the enum order.
	/// </summary>
	[SerializeField] AudioClip[] clipBGM;
	[SerializeField] AudioClip 	showSE;
	[SerializeField] AudioClip 	levelUPSE;
	[SerializeField] AudioClip 	goodSE;
	[SerializeField] AudioClip 	badSE;
	[SerializeField] AudioClip 	bottiSE;
	[SerializeField] AudioClip 	lpupSE;
    
	/****************voicePramater*************/
	
	[SerializeField] public Voices[] voices2;
	/// <summary>
	/// voices2 serves stage index 1 and voices3 stage index 2, each indexed by character ID and
	/// then by voice number, as OnVoice reads them.
	/// </summary>
	[SerializeField] public Voices[] voices3;

	/****************partcleParamater*************/
	
	[SerializeField] Camera mainCamera;
	[SerializeField] Transform tapPartcleTrans;
	[SerializeField] Transform BPPartcleTrans;
	
	[SerializeField] public ParticleSystem tapPartcle;
	[SerializeField] public ParticleSystem BPPartcle;
	[SerializeField] public ParticleSystem BadItemPartcle;
	[SerializeField] public ParticleSystem GoodItemPartcle;
	[SerializeField] public ParticleSystem LPUPPartcle1;
	[SerializeField] public ParticleSystem LPUPPartcle2;
	[SerializeField] public ParticleSystem FeatherPartcle;
	[SerializeField] public ParticleSystem CreatePartcle;
	[SerializeField] public ParticleSystem showEvePartcle;
	
	/// <summary>
	/// Default character names by ID, inserted into the share text for stage 0.
	/// </summary>
	[SerializeField] string[] defName;


	/// <summary>
	/// Load order matters: GetPlayerPrefs must run first, because the rate arrays, the LP table and
	/// the upgrade reapplication below all read what it loads.
	/// </summary>
	protected override void Awake()
	{
		Debug.Log("GameManager : Awake");
		// Clears storage before loading, so every value below comes from its default.
		if (resetFlag) PlayerPrefs.DeleteAll();
		GetPlayerPrefs();

		// Turns each fill time into a rate. For example, 40 becomes 0.025, so with sUP at 1, forty
		// seconds of stroking take affection from 0 to 1. This runs once per Awake, so inspector
		// values must be given in seconds.
		for (int i = 0; i < riseLPArray1.Length; i++) riseLPArray1[i] = 1 / riseLPArray1[i];
		for (int i = 0; i < riseLPArray2.Length; i++) riseLPArray2[i] = 1 / riseLPArray2[i];
		for (int i = 0; i < riseLPArray3.Length; i++) riseLPArray3[i] = 1 / riseLPArray3[i];

		riseLPArrays[0] = riseLPArray1;
		riseLPArrays[1] = riseLPArray2;
		riseLPArrays[2] = riseLPArray3;

		// Assigned after GetPlayerPrefs has replaced LPArray1..3, so the table points at the
		// loaded arrays.
		LPArrays[0] = LPArray1;
		LPArrays[1] = LPArray2;
		LPArrays[2] = LPArray3;

		// Reapplies saved purchases; each call returns early or does nothing for an upgrade not
		// owned. The gauge upgrade doubles maxStrokePoint here, after strokePoint was loaded with
		// the undoubled capacity as its default.
		OnBuyConfirmNonConsume1();
		OnBuyConfirmNonConsume2();
		OnBuyConfirmNonConsume3();
		OnBuyConfirmNonConsume4();
		// Starts DOTween without recycling tweens, with safe mode on and only errors logged.
		DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
	}
	
	void Start()
	{
		Debug.Log("GameManager : Start");
		// Registers this object with the reward-video helper before any video can be requested;
		// MovieRewardCallback handles its events.
		movie.setMovieRewardSrcObject(gameObject);
		
		// Credits time spent away before any UI reads strokePoint or adsTime.
		GetTimeStamp();
		// These paths must match the scene hierarchy; if a child is renamed, FindChild finds
		// nothing and Start fails here.
		Y_T = transform.FindChild("MainCamera/Common/Anchor(Top)").position.y;
		Y_B = transform.FindChild("MainCamera/Common/Anchor(Bottom)").position.y;
		X_L = transform.FindChild("MainCamera/Home/HomeUI/LeftButton").position.x;
		X_R = transform.FindChild("MainCamera/Home/HomeUI/RightButton").position.x;
		
		// For IDs 0 to 9, a slot other than -1 means the character exists. Its fixed word is
		// hidden on the create screen and it is placed on home at its slot and stage; the variable
		// named charaID holds that slot.
		for (int i = 0; i < 10; i++)
		{
			int charaID = createNumArray[i];
			if (charaID != -1)
			{
				createManager.HideFixWord(i);
				homeManager.OnCharacterActive(charaID, i, charaStageArray[i]);
			}
		}
		
		// ID 10 is placed on home only when its stage value is 2, and it is always shown at stage
		// 1 there.
		if (charaStageArray[10] == 2)
		{
			homeManager.OnCharacterActive(10, 10, 1);
		}
		// For each filled slot, every story up to the saved index is unlocked again. For example,
		// anLockStoryArray[id] = 2 gives three calls, with j = 0, 1 and 2.
		for (int i = 0; i < createIdArray.Length; i++)
		{
			int id = createIdArray[i];
			if (0 <= id)
			{
				for (int j = 0; j <= anLockStoryArray[id]; j++)
				{
					storyManager.OnAnLockStory(createNumArray[id], j);
				}
			}
		}
		if (endings[0]) storyManager.OnAnLockEnding(0);
		if (endings[1]) storyManager.OnAnLockEnding(1);
		
		// false only refreshes the counts and badges without moving a story from unread to read.
		OnConfirmReadCount(false);
		// The "#,0" format groups thousands, so 12345 shows as 12,345.
		cFreeLabel.text = currency_free.ToString("#,0");
		audioBGM.mute = !bgmFlag;
		audioSE.mute = !seFlag;
		audioVOICE.mute = !voiceFlag;
		adfuri.addCustomCenter("YOUR_ADFURIKUN_APP_ID", false);
		
		
		// Keeps NGUI's UI sounds in step with the sound-effect setting.
		if (seFlag) NGUITools.soundVolume = 1;
		else NGUITools.soundVolume = 0;
		
		// A first run plays the opening with no banner. Otherwise the startup dialog opens and the
		// player name is shown.
		if (TutorialFlag)
		{
			tutorialManager.showOP();
			HideAdBanner();
		}
		else
		{
			dialogManager.startUP.gameObject.SetActive(true);
			userName.text = string.Format("单身狗玩家名：{0}    ", charaName);
			names[11] = charaName;			
			ShowAdBanner();
		}
	}

	
	void GetPlayerPrefs()
	{
		// The tutorial key is set only in TutorialEnd, so any run before that starts from empty
		// storage.
		TutorialFlag = PlayerPrefs.GetInt("PlayerPrefsTutorial", 0) == 0;
		if (TutorialFlag)
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
		}
		// Loaded values replace inspector values from here on.
		charaName = PlayerPrefs.GetString("PlayerPrefsUserName", "千春 ");
		clearFlag = PlayerPrefs.GetInt("PlayerPrefsClear", 0) == 1;
		endings[0] = PlayerPrefs.GetInt("PlayerPrefsEnding0", 0) == 1;
		endings[1] = PlayerPrefs.GetInt("PlayerPrefsEnding1", 0) == 1;
		currency_free = PlayerPrefs.GetInt("PlayerPrefsCurrency_free", 0);
		adsTime = PlayerPrefs.GetInt("PlayerPrefsAdsTime", 0);
		eveRank = PlayerPrefs.GetInt("PlayerPrefsEveRank", 0);
		EP = PlayerPrefs.GetFloat("PlayerPrefsEvePoint", 0);
		// With no saved value the gauge starts full, at the capacity before any upgrade doubling.
		strokePoint = PlayerPrefs.GetFloat("PlayerPrefsStrokePoint", maxStrokePoint);
		gaugeUP = PlayerPrefs.GetInt("PlayerPrefsGaugeUP", 0) == 1;
		strokeUP = PlayerPrefs.GetInt("PlayerPrefsStrokeUP", 0) == 1;
		bottiPlus = PlayerPrefs.GetInt("PlayerPrefsBottiPlus", 0) == 1;
		adDeleteFlag = PlayerPrefs.GetInt("PlayerPrefsADelete", 0) == 1;
		consumeItems = PlayerPrefsX.GetIntArray("PlayerPrefsConsumeItems", 0, 6);
		consumeBuyCount = PlayerPrefsX.GetIntArray("PlayerPrefsConsumeBuyCount", 0, 6);
		createCount = PlayerPrefs.GetInt("PlayerPrefsCreateCount", 0);
		createNumArray = PlayerPrefsX.GetIntArray("PlayerPrefsCreateNum", -1, 11);
		createIdArray = PlayerPrefsX.GetIntArray("PlayerPrefsCreateID", -1, 11);
		charaStageArray = PlayerPrefsX.GetIntArray("PlayerPrefsCharaStage", 0, 11);
		anLockStoryArray = PlayerPrefsX.GetIntArray("PlayerPrefsAnLockStory", -1, 11);
		LPArray1 = PlayerPrefsX.GetFloatArray("PlayerPrefsCharaLP1", 0f, 11);
		LPArray2 = PlayerPrefsX.GetFloatArray("PlayerPrefsCharaLP2", 0f, 11);
		LPArray3 = PlayerPrefsX.GetFloatArray("PlayerPrefsCharaLP3", 0f, 11);
		
		RSArrays[0] = PlayerPrefsX.GetBoolArray("PlayerPrefsStoryRS0", false, 11);
        RSArrays[1] = PlayerPrefsX.GetBoolArray("PlayerPrefsStoryRS1", false, 11);		
        RSArrays[2] = PlayerPrefsX.GetBoolArray("PlayerPrefsStoryRS2", false, 11);		
        RSArrays[3] = PlayerPrefsX.GetBoolArray("PlayerPrefsStoryRS3", false, 11);		
        RSArrays[4] = PlayerPrefsX.GetBoolArray("PlayerPrefsStoryRS4", false, 11);		
        RSArrays[5] = PlayerPrefsX.GetBoolArray("PlayerPrefsStoryRS5", false, 11);		
        RSArrays[6] = PlayerPrefsX.GetBoolArray("PlayerPrefsStoryRS6", false, 11);		
        RSArrays[7] = PlayerPrefsX.GetBoolArray("PlayerPrefsStoryRS7", false, 11);		
        RSArrays[8] = PlayerPrefsX.GetBoolArray("PlayerPrefsStoryRS8", false, 11);		
        RSArrays[9] = PlayerPrefsX.GetBoolArray("PlayerPrefsStoryRS9", false, 11);		
        RSArrays[10] = PlayerPrefsX.GetBoolArray("PlayerPrefsStoryRS10", false, 11);		

		bgmFlag = PlayerPrefs.GetInt("PlayerPrefsBgm", 1) == 1;
		seFlag = PlayerPrefs.GetInt("PlayerPrefsSE", 1) == 1;
		voiceFlag = PlayerPrefs.GetInt("PlayerPrefsVoice", 1) == 1;
		pushFlag = PlayerPrefs.GetInt("PlayerPrefsPush", 1) == 1;
		
		initCreate = PlayerPrefs.GetInt("PlayerPrefsInitCreate", 1) == 1;
		initShop = PlayerPrefs.GetInt("PlayerPrefsInitShop", 1) == 1;
		

		// The tutorial grants one each of items 4 and 5; slot 5 is the evolution item.
		if (TutorialFlag)
		{
			consumeItems[4] = 1;
			consumeItems[5] = 1;
		}
		
		// Stage 0 for ID 10 means this is the first load. ID 10 is seeded into its reserved slot
		// 10 at stage 1 with full first-stage affection, and saved at once.
		if (charaStageArray[10] == 0)
		{
			createIdArray[10] = 10;
			createNumArray[10] = 10;
			charaStageArray[10] = 1;
			LPArray1[10] = 1;
			PlayerPrefsX.SetFloatArray("PlayerPrefsCharaLP1", LPArray1);
			PlayerPrefsX.SetIntArray("PlayerPrefsCreateID", createIdArray);
			PlayerPrefsX.SetIntArray("PlayerPrefsCreateNum", createNumArray);
			PlayerPrefsX.SetIntArray("PlayerPrefsCharaStage", charaStageArray);
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Runs only once per save, because clearFlag is persisted. It records the chosen ending,
	/// forces rank 3, and recomputes hartPoint; for example, with bottiPlus owned it becomes
	/// (2+3)*2 = 10.
	/// </summary>
	public void GameClear()
	{
		if (clearFlag) return;
		clearFlag = true;
		endings[selectEnd] = true;
		storyManager.OnAnLockEnding(selectEnd);
		PlayerPrefs.SetInt("PlayerPrefsEnding" + selectEnd, 1);
		PlayerPrefs.SetInt("PlayerPrefsClear", 1);
		if (eveRank != 3)
		{
			eveRankFlag = true;
			eveRank = 3;
			OnBuyConfirmNonConsume3();
			PlayerPrefs.SetInt("PlayerPrefsEveRank", eveRank);
		}
		PlayerPrefs.Save();
		dialogManager.ShowClear();
		GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory("进行情况");
		GoogleAnalytics.Client.SetEventAction("游戏通关  ");
		GoogleAnalytics.Client.Send();
	}
	
	/// <summary>
	/// Opens home, shows the main character and starts the gauge timer through confirmStroke.
	/// </summary>
	public void GameStart()
	{
		ShowHome();
		homeManager.eve.gameObject.SetActive(true);
		confirmStroke();
		common.SetActive(true);
		homeManager.myUI.SetActive(true);
		GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory("Game");
		GoogleAnalytics.Client.SetEventAction("Start");
		GoogleAnalytics.Client.Send();
	}
	
	/// <summary>
	/// Called after the opening; the tutorial starts from the home screen.
	/// </summary>
	public void EndOP()
	{
		ShowHome();

		tutorialManager.showTutorial();
	}
	
	/// <summary>
	/// Puts five hearts on the first heart manager only, for the home tutorial step.
	/// </summary>
	public void HomeTutorial()
	{
		hartManager[0].showHart();
		hartManager[0].showHart();
		hartManager[0].showHart();
		hartManager[0].showHart();
		hartManager[0].showHart();
	}
	
	/// <summary>
	/// Fills every heart manager with five hearts and sets each item count to exactly 1, replacing
	/// what was there. It grants 500 currency and a full gauge, then saves the tutorial key so
	/// later launches skip the first-run wipe.
	/// </summary>
	public void TutorialEnd()
	{
		dialogManager.ShowTutoEnd();
		for (int i = 0; i < 3; i++)
		{
			int j = 5;
			while(j-- > 0)
			{
				hartManager[i].showHart();
			}
		}
		consumeItems[0] = 1;
		consumeItems[1] = 1;
		consumeItems[2] = 1;
		consumeItems[3] = 1;
		consumeItems[4] = 1;
		consumeItems[5] = 1;
		PlayerPrefsX.SetIntArray("PlayerPrefsConsumeItems", consumeItems);
		PlayerPrefs.Save();
		
		addCurrencyFree(500);
		strokePoint = maxStrokePoint;
		confirmStroke();
		
		TutorialFlag = false;
		homeManager.myUI.SetActive(true);
		PlayerPrefs.SetInt("PlayerPrefsTutorial", 1);
		PlayerPrefs.Save();
		
		GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory("进行情况");
		GoogleAnalytics.Client.SetEventAction("教程通关      ");
		GoogleAnalytics.Client.Send();
	}
	
	/// <summary>
	/// On each press, moves the tap emitter to the world point under the pointer and emits two
	/// particles.
	/// </summary>
	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			tapPartcleTrans.position = mainCamera.ScreenToWorldPoint(Input.mousePosition);
			tapPartcle.Emit(2);
		}
	}
	
	/// <summary>
	/// Pausing saves a timestamp; resuming credits the time away.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus) SetTimeStamp();
		else GetTimeStamp();
	}
	
	/// <summary>
	/// Does nothing during the tutorial, and only once until GetTimeStamp clears the flag. The time
	/// is written with the invariant culture so GetTimeStamp parses it the same way on any locale.
	/// With push enabled, a local notification is scheduled for 1800 seconds later.
	/// </summary>
	void SetTimeStamp()
	{
		if (TutorialFlag) return;
		if (timeStampFlag) return;
		timeStampFlag = true;
		PlayerPrefs.SetInt("PlayerPrefsAdsTime", adsTime);
		PlayerPrefs.SetFloat("PlayerPrefsStrokePoint", strokePoint);
		PlayerPrefs.SetString("PrefsTimeStamp", DateTime.Now.ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.Save();
		if (pushFlag) SA_Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification("理想的男友 ", "抚摸条恢复了\n快去抚摸男友吧！              ", 1800);
	}
	
	/// <summary>
	/// Pending notifications are cancelled first. Time is credited only when a stamp exists, and
	/// the stamp is cleared before use so the same gap is never credited twice.
	/// </summary>
	void GetTimeStamp()
	{
		SA_Singleton<UM_NotificationController>.Instance.CancelAllLocalNotifications();

		string timeStampStr = PlayerPrefs.GetString("PrefsTimeStamp", string.Empty);
		if (!string.IsNullOrEmpty(timeStampStr))
		{
			timeStampFlag = false;
			PlayerPrefs.SetString("PrefsTimeStamp", string.Empty);
			// Whole seconds since the stamp; the fraction is dropped by the int cast.
			int timeStamp = (int)(DateTime.Now - DateTime.Parse(timeStampStr, CultureInfo.InvariantCulture)).TotalSeconds;
			adsTime -= timeStamp;
			if (adsTime <= 0)
			{
				adsTime = 0;
				isReadyShopUnityAds();
			}
			// A gap of 60 seconds or more fills the gauge and adds five hearts to each of the
			// three managers.
			if (timeStamp >= 60)
			{
				strokePoint = maxStrokePoint;
				strokeGauge.fillAmount = 1;
				for (int i = 0; i < 3; i++)
				{
					hartManager[i].showHart();
					hartManager[i].showHart();
					hartManager[i].showHart();
					hartManager[i].showHart();
					hartManager[i].showHart();
				}
			}
			else
			{
				// Under 60 seconds, one gauge point per 6 seconds, with up to 4 hearts per
				// manager. For example, 45 seconds gives addPoint 7, the gauge rises by 7 up to
				// the cap, and each manager gets 4 hearts.
				int addPoint = timeStamp / 6;
				strokePoint = Mathf.Min(maxStrokePoint, strokePoint + addPoint);
				int addHart = Mathf.Min(addPoint, 4);
				for (int i = 0; i < 3; i++)
				{
					for (int j = 0; j < addHart; j++) hartManager[i].showHart();
				}
			}
		}
	}
	
	/// <summary>
	/// Saves the same timestamp as a pause, so the next launch credits the time away.
	/// </summary>
	void OnApplicationQuit()
	{
		SetTimeStamp();
	}
	
	
	/// <summary>
	/// Re-enables the menu button that was last disabled, plays the first home track, shows the
	/// banner and checks whether the home video button can appear.
	/// </summary>
	public void ShowHome()
	{
		if (scMoveLock) return;
		if(tempBtn != null) tempBtn.isEnabled = true;
		ChangeBGM(PlayAudio.bgm1, true);
		menu.SetActive(true);
		ShowAdBanner();
		ShowScreen(MyScreen.home, MyPt.none);
		isReadyHomeUnityAds();
	}
	
	public void ShowStory()
	{
		if (scMoveLock) return;
		ChangeBGM(PlayAudio.bgm1, true);
		menu.SetActive(true);
		OnMenuBtn();
		HideAdBanner();
		ShowScreen(MyScreen.story, MyPt.red);
		GoogleAnalytics.Client.SendScreenHit("故事画面   ");
	}
	
	/// <summary>
	/// The create-screen intro dialog appears once, on the first visit after the tutorial, and that
	/// is persisted. The menu is hidden and the home video button removed while creating.
	/// </summary>
	public void ShowCreate()
	{
		if (scMoveLock) return;
		if (!TutorialFlag && initCreate)
		{
			initCreate = false;
			dialogManager.ShowInit(1);
			PlayerPrefs.SetInt("PlayerPrefsInitCreate", 0);
			PlayerPrefs.Save();
		}
		ChangeBGM(PlayAudio.bgm2, true);
		menu.SetActive(false);
		HideAdBanner();
		ShowScreen(MyScreen.create, MyPt.blue);
		homeManager.OnHideMovieBP();
		GoogleAnalytics.Client.SendScreenHit("创造男友画面 ");
	}
	
	public void ShowSelect()
	{
		if (scMoveLock) return;
		menu.SetActive(true);
		OnMenuBtn();
		ShowAdBanner();
		ShowScreen(MyScreen.select, MyPt.red);
		homeManager.OnHideMovieBP();
		GoogleAnalytics.Client.SendScreenHit("男友选择画面 ");
	}
	
	/// <summary>
	/// selectCharaID must be set before OnShowDetailCharacter, which reads it to choose the
	/// character and stage. id also indexes names for the analytics label.
	/// </summary>
	public void ShowDetail(int id)
	{
		if (scMoveLock) return;
		ChangeBGM(PlayAudio.bgm4, true);
		menu.SetActive(false);
		selectCharaID = id;
		OnMenuBtn();
		HideAdBanner();
		OnShowDetailCharacter();
		ShowScreen(MyScreen.detail, MyPt.red);
		GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory("画面转移");
		GoogleAnalytics.Client.SetEventAction("男友详情画面 ");
		GoogleAnalytics.Client.SetEventLabel(names[id]);
		GoogleAnalytics.Client.Send();
	}
	
	/// <summary>
	/// Returns to selection and keeps the current panel color.
	/// </summary>
	public void HideDetail()
	{
		if (scMoveLock) return;
		menu.SetActive(true);
		OnHideDetailCharacter();
		ShowScreen(MyScreen.select, myPt);
		ChangeBGM(PlayAudio.bgm1, true);
		
	}
	
	public void ShowShop()
	{
		if (scMoveLock) return;
		if (!TutorialFlag && initShop)
		{
			initShop = false;
			dialogManager.ShowInit(2);
			PlayerPrefs.SetInt("PlayerPrefsInitShop", 0);
			PlayerPrefs.Save();
		}
		ChangeBGM(PlayAudio.bgm1, true);
		HideAdBanner();
		menu.SetActive(true);
		OnMenuBtn();
		ShowScreen(MyScreen.shop, MyPt.red);
	}
	
	/// <summary>
	/// Remembers the screen to return to, hides the menu and settings button, and raises the
	/// displayed character 10 local units. HideSetting lowers it by the same amount, so the two
	/// must stay paired.
	/// </summary>
	public void ShowSetting()
	{
		if (scMoveLock) return;
		tempScreen = myScreen;
		menu.SetActive(false);
		settingBtn.SetActive(false);
		ShowScreen(MyScreen.setting, myPt);
		if (selectChara != null) selectChara.transform.addLocalPositionY(10);
	}
	
	/// <summary>
	/// Create keeps the menu hidden; detail refreshes its UI and also keeps the menu hidden; every
	/// other screen shows the menu again.
	/// </summary>
	public void HideSetting()
	{
		if (scMoveLock) return;
		ShowScreen(tempScreen, myPt);
		settingBtn.SetActive(true);
		if (selectChara != null) selectChara.transform.addLocalPositionY(-10);
		if (tempScreen == MyScreen.create) return;
		if (tempScreen == MyScreen.detail)
		{
			detailManager.ShowUpdate(clearFlag);
			return;
		}
		menu.SetActive(true);
	}
	
	/// <summary>
	/// The previously pressed menu button is re-enabled first. Only a button tagged MenuButton
	/// becomes the new disabled one, so non-menu callers leave every menu button enabled.
	/// </summary>
	void OnMenuBtn()
	{
		if (tempBtn != null)
		{
			tempBtn.isEnabled = true;
		}
		if (UIButton.current != null)
		{
			if (UIButton.current.tag.Equals("MenuButton"))
			{
				tempBtn = UIButton.current;
				tempBtn.isEnabled = false;
			}
		}
	}
	
	/// <summary>
	/// The old screen is hidden only when the target differs, so re-showing the current screen
	/// calls ShowScreen on it without hiding it first. Panel sprites change only when the color
	/// changes; none uses ptSP at index 2.
	/// </summary>
	void ShowScreen(MyScreen screen, MyPt pt)
	{
		if (myScreen != screen)
		{
			scManagers[(int)myScreen].HideScreen();
		}
		myScreen = screen;
		scManagers[(int)screen].ShowScreen();

		if (myPt != pt)
		{
			myPt = pt;
			if (myPt == MyPt.none)
			{
				ptSPR_L.sprite = ptSP[(int)MyPt.none];
				ptSPR_R.sprite = ptSP[(int)MyPt.none];
			}
			else
			{
				ptSPR_L.sprite = ptSP[(int)pt];
				ptSPR_R.sprite = ptSP[(int)pt];
			}
		}
	}

	/// <summary>
	/// num is a creation slot; an empty slot returns the placeholder text instead of a name.
	/// </summary>
	public string getCharacterName(int num)
	{
		int id = createIdArray[num];
		if (id == -1) return "？？？";
		return names[id];
	}

	/// <summary>
	/// Converts the stored stage value to a 0-based index; an uncreated character (0) gives -1.
	/// </summary>
	public int getSelectCharaStage(int num)
	{
		return charaStageArray[num] - 1;
	}

	public int getSelectCharaStage()
	{
		return charaStageArray[selectCharaID] - 1;
	}

	/// <summary>
	/// True when the displayed stage is the character's highest reached stage.
	/// </summary>
	public bool getNowStageCharaConfirm()
	{
		return tempStage == getSelectCharaStage();
	}

	public float getSelectCharaLPPercent()
	{
		return GetCharacterLPPercent(tempID, tempStage);
	}

	public float GetCharacterLPPercent(int charaID, int stage)
	{
		return LPArrays[stage][charaID];
	}
	
	/// <summary>
	/// addTime is scaled by the displayed character's per-second rate before it is added.
	/// </summary>
	public float addSelectCharacterLP(float addTime)
	{
		return addCharacterLP(tempID, tempStage, tempRiseLP*addTime);
	}
	
	/// <summary>
	/// Adds to the stored progress and clamps only at the top. For example, 0.9 plus 0.25 stores
	/// and returns 1.
	/// </summary>
	public float addCharacterLP(int charaID, int stage, float add)
	{
		LPArrays[stage][charaID] += add;
		if (LPArrays[stage][charaID] >= 1)
		{
			LPArrays[stage][charaID] = 1;
			return 1;
		}
		return LPArrays[stage][charaID];
	}
	
	/// <summary>
	/// Persists only the LP array for tempStage, then flushes.
	/// </summary>
	public void saveCharacterLP()
	{
		switch (tempStage)
		{
			case 0:
				PlayerPrefsX.SetFloatArray("PlayerPrefsCharaLP1", LPArrays[0]);
				break;
			case 1:
				PlayerPrefsX.SetFloatArray("PlayerPrefsCharaLP2", LPArrays[1]);
				break;
			case 2:
				PlayerPrefsX.SetFloatArray("PlayerPrefsCharaLP3", LPArrays[2]);
				break;
		}
		PlayerPrefs.Save();
	}

	public float getEP()
	{
		return EP;
	}
	
	/// <summary>
	/// Twenty calls take EP from 0 to the cap of 1.
	/// </summary>
	public void addEP()
	{
		EP = Mathf.Min(1, EP + 0.05f);
		PlayerPrefs.SetFloat("PlayerPrefsEvePoint", EP);
		PlayerPrefs.Save();
	}

	public int getEveRank()
	{
		return eveRank;
	}
	
	/// <summary>
	/// Re-derives hartPoint for the new rank. EP is reset for ranks below 3 and kept when rank 3 is
	/// reached.
	/// </summary>
	public void addEveRank()
	{
		eveRank ++; //升
		OnBuyConfirmNonConsume3();
		PlayerPrefs.SetInt("PlayerPrefsEveRank", eveRank);
		if (eveRank != 3)
		{
			EP = 0;
			PlayerPrefs.SetFloat("PlayerPrefsEvePoint", 0);
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Stores the choice for GameClear, hides the current character using the ending branch, and
	/// plays the chosen ending sequence.
	/// </summary>
	public void OnSelectEnding(int num)
	{
		selectEnd = num;
		OnHidePreEndStoryCharacter();
		GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory("结局分岐    ");
		if (num == 0)
		{
			tutorialManager.showED1(true);
			GoogleAnalytics.Client.SetEventAction("ED1");
		}
		else
		{
			tutorialManager.showED2(true);
			GoogleAnalytics.Client.SetEventAction("ED2");
		}
		GoogleAnalytics.Client.Send();
	}
	
	/// <summary>
	/// For a normal character, the next story is unlocked. Outside the tutorial it pauses tweens
	/// tagged LPUP, opens the story screen at the next stage number (tempStage + 1, which is
	/// 1-based), and runs ShowAnLockStory. For ID 10, ending 1 unlocks if ending 0 is already open,
	/// otherwise ending 0.
	/// </summary>
	public void addStoryAnLock(int charaID)
	{
		if (charaID != 10)
		{
			anLockStoryArray[charaID]++;
			storyManager.OnAnLockStory(createNumArray[charaID], anLockStoryArray[charaID]);
			if (!TutorialFlag)
			{
				DOTween.Pause("LPUP");
				common.SetActive(false);
				ShowStory();
				storyManager.OnSelectInitStory(charaID, tempStage + 1);
		        storyManager.OnTalkInit();
		        StartCoroutine("ShowAnLockStory");
			}
		}
		else
		{
			dialogManager.ShowEveMax();
			if (endings[0])
			{
				storyManager.OnAnLockEnding(1);
				PlayerPrefs.SetInt("PlayerPrefsEnding1", 1);
			}
			else
			{
				storyManager.OnAnLockEnding(0);
				PlayerPrefs.SetInt("PlayerPrefsEnding0", 1);
			}
		}
		PlayerPrefsX.SetIntArray("PlayerPrefsAnLockStory", anLockStoryArray);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// The frame starts faint, waits for an animated character to return to idle, then fades in
	/// over 1 second. The 2-second wait runs alongside that fade. The fade-out starts after a
	/// further 1-second delay, so the frame is fully shown from about 1 s to 3 s. The talk starts
	/// when the fade-out ends.
	/// </summary>
	IEnumerator ShowAnLockStory()
	{
		loadFrameSP.alpha = 0.1f;
        loadManager.LoadingActive();
		if (tempStage > 0 && tempID != 10)
		{
			yield return new WaitForEndOfFrame();
			while (selectCharaAnimator.GetCurrentAnimatorStateInfo(0).nameHash != waitState)
			{
				yield return new WaitForEndOfFrame();
			}
		}
		DOTween.To(() =>  0f, (alpha) => loadFrameSP.alpha = alpha, 1, 1);
		
		yield return new WaitForSeconds(2);
       
		DOTween.To(() => 1f, (alpha) => loadFrameSP.alpha = alpha, 0, 1).SetDelay(1)
			.OnComplete(() =>
			{
				storyManager.TalkStart();
				loadManager.NotActive();
			});
	}

	public void addNotYetReadCount()
	{
		newSP.SetActive(true);
		notYetReadCount++;
	}
	
	public void addAlreadyReadCount()
	{
		alreadyReadCount++;
	}
	
	/// <summary>
	/// true moves one story from unread to read. The new badge stays visible while any story is
	/// unread. Once 103 stories are read and neither ending is open, the main character's balloon
	/// is shown.
	/// </summary>
	public void OnConfirmReadCount(bool valueFlag)
	{
		if (valueFlag)
		{
			notYetReadCount--;
			alreadyReadCount++;
		}
        storyManager.ConfirmPercent();
		newSP.SetActive(notYetReadCount != 0);
		if (alreadyReadCount >= 103 && !(endings[0] || endings[1])) homeManager.eve.OnShowBalloon();
	}

	/// <summary>
	/// id is a character ID and num a story number; the whole row is rewritten under that ID's key.
	/// </summary>
	public void OnSelectStoryReadComp(int id, int num)
	{
		RSArrays[id][num] = true; 
		PlayerPrefsX.SetBoolArray("PlayerPrefsStoryRS" + id, RSArrays[id]);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// No more thresholds once ID 10 has unlocked story 2. Otherwise the next story's threshold is
	/// compared: -1 checks tStoryPercents[0], and 0 checks [1].
	/// </summary>
	public bool OnConfirmTStoryPercents ()
	{
		if(anLockStoryArray[10] >= 2) return false;
		return tStoryPercents[anLockStoryArray[10] + 1] <= alreadyReadCount;
	}
	
	/// <summary>
	/// Runs every strokeRecoveryTime seconds once confirmStroke has started it. Each tick adds one
	/// heart per manager, advances the balloon, video and ad timers, then refills the gauge by one
	/// point.
	/// </summary>
	void addStroke()
	{
		hartManager[0].showHart();
		hartManager[1].showHart();
		hartManager[2].showHart();
		balloonTime -= strokeRecoveryTime;
		if (balloonTime <= 0)
		{
			balloonTime = balloonTimeFix;
			if (createCount > 0 && balloonCount < 2)
			{
				// Random.Range with ints excludes the upper bound, so this picks slot 0 to
				// createCount-1. The slot is mapped to an ID and back to a slot for the home
				// manager, which returns true when a balloon is actually shown.
				int id = createIdArray[UnityEngine.Random.Range(0, createCount)];
				
				if (homeManager.OnShowCharacterBalloon(createNumArray[id]))
				{
					balloonCount++;
				}
			}
		}

		if (movieBPTime >= 0)
		{
			movieBPTime -= strokeRecoveryTime;
			isReadyHomeUnityAds();
		}
		if (adsTime >= 0)
		{
			// The int cast drops fractions; with a 1.5-second interval this subtracts 1 per tick.
			adsTime -= (int)strokeRecoveryTime;
			if (adsTime <= 0)
			{
				isReadyShopUnityAds();
			}
		}
		// A full gauge stops here, after the timers above have already advanced.
		if (strokePoint >= maxStrokePoint) return; 
		strokePoint++;
		if (strokePoint >= maxStrokePoint)
		{
			strokePoint = maxStrokePoint;
			strokeGauge.fillAmount = 1;
		}
		else
		{
			strokeGauge.fillAmount = strokePoint/maxStrokePoint;
		}
	}
	
	/// <summary>
	/// Spends gauge seconds and converts them into affection. If the gauge runs out, only the
	/// seconds actually available count. Example: strokePoint 3 and second 5 give strokePoint -2,
	/// so second becomes 3, strokePoint is set to 0, and 3 * sUP seconds are applied at the current
	/// rate.
	/// </summary>
	public float useStroke(float second)
	{
		strokePoint -= second;
		if (strokePoint > 0)
		{
			strokeGauge.fillAmount = strokePoint/maxStrokePoint;
		}
		else
		{
			strokeGauge.fillAmount = 0;
			second += strokePoint;
			strokePoint = 0;
		}
		return addSelectCharacterLP(second * sUP);
	}
	
	/// <summary>
	/// Refreshes the gauge fill, and starts the repeating timer only if it is not already running,
	/// so repeated calls never stack timers. The first tick comes one interval later.
	/// </summary>
	public void confirmStroke()
	{
		strokeGauge.fillAmount = strokePoint / maxStrokePoint;
		if (IsInvoking("addStroke")) return;
		InvokeRepeating("addStroke", strokeRecoveryTime, strokeRecoveryTime);
	}
	
	public void getHart()
	{
		addCurrencyFree(hartPoint);
	}
	
	public string getSelectItemName()
	{
		return itemName[selectItem];
	}
	
	/// <summary>
	/// The evolution item's price rises by 30 for each one bought, ignoring the buy count; for
	/// example, base 100 after two purchases costs 160. Every other item costs its base price times
	/// selectItemBuyCount.
	/// </summary>
	public int getItemValue(int num)
	{
		if (num == 5)
		{
			return itemValue[5] + consumeBuyCount[5] * 30;
		}
		else
		{
			return itemValue[num] * selectItemBuyCount;
		}
	}
	
	/// <summary>
	/// Buy count and owned count both grow by selectItemBuyCount; the save is flushed in
	/// addConsumeItem.
	/// </summary>
	public void addSelectConsumeItem()
	{
		consumeBuyCount[selectItem] += selectItemBuyCount;
		PlayerPrefsX.SetIntArray("PlayerPrefsConsumeBuyCount", consumeBuyCount);
		addConsumeItem(selectItem);
	}
	
	void addConsumeItem(int num)
	{
		consumeItems[num] += selectItemBuyCount;
		PlayerPrefsX.SetIntArray("PlayerPrefsConsumeItems", consumeItems);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Item 5 evolves the displayed character and leaves affection unchanged. Other items add
	/// itemEffect times a like multiplier: 0 gives 1.5, 1 gives 1 and 2 gives 0.5, while any other
	/// like value gives 0. The detail reaction index is likeNum + tempStage * 3, so likeNum 1 at
	/// stage index 2 gives 7.
	/// </summary>
	public void useSelectConsumeItem()
	{
		useConsumeItem(selectItem);
		if (selectItem == 5)
		{
			NextStageCharacter(tempID);
			dialogManager.OnCloseDialog();
		}
		else
		{
			int likeNum = foodLikes[tempID].likes[selectItem];
			float likeTime = 0f;
			
			switch(likeNum)
			{
				case 0:
					likeTime = 1.5f;
					break;
				case 1:
					likeTime = 1f;
					break;
				case 2:
					likeTime = 0.5f;
					break;
			}
			addSelectCharacterLP(itemEffect[selectItem] * likeTime);
			dialogManager.OnCloseDialog();
			detailManager.OnGiftItem(likeNum, likeNum + tempStage * 3);
			saveCharacterLP();
		}
	}

	void useConsumeItem(int num)
	{
		consumeItems[num]--;
		PlayerPrefsX.SetIntArray("PlayerPrefsConsumeItems", consumeItems);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// The price is computed before counts change, so the evolution item is charged at its
	/// pre-purchase price.
	/// </summary>
	public void OnBuySelectItem()
	{
		if (useCurrencyFree(getItemValue(selectItem)))
		{
			addSelectConsumeItem();
			dialogManager.ShowBuySuccess();
			shopManager.OnUpdateItemCount();
		}
		else
		{
			dialogManager.ShowBuyFailed();
		}
	}

	/// <summary>
	/// Each OnBuyNonConsume method sets its flag once, applies the effect through the matching
	/// Confirm method, and persists the flag.
	/// </summary>
	public void OnBuyNonConsume1()
	{
		if (gaugeUP) return;
		gaugeUP = true;
		OnBuyConfirmNonConsume1();
		PlayerPrefs.SetInt("PlayerPrefsGaugeUP", 1);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Doubles maxStrokePoint on every call, so it must run once per owned upgrade. Awake calls it
	/// once, and the purchase path calls it only when the flag was false at Awake. The stroke icon
	/// switches to the gauge icon unless the stroke-upgrade icon is already showing.
	/// </summary>
	public void OnBuyConfirmNonConsume1()
	{
		if (!gaugeUP) return;
		strokeGauge.spriteName = "nade_gauge_3";
		if (strokeIcon.spriteName != "item_16")
		{
			strokeIcon.color = Color.white;
			strokeIcon.spriteName = "item_15";
		}
		maxStrokePoint *= 2;
		strokeGauge.fillAmount = strokePoint / maxStrokePoint;
		shopManager.nonConsumeBtns[0].isEnabled = false;
		// Shop button 4 is disabled once gaugeUP, strokeUP and bottiPlus are all true; each
		// Confirm method repeats this check.
		if (strokeUP && bottiPlus)
			shopManager.nonConsumeBtns[4].isEnabled = false;
	}
	
	public void OnBuyNonConsume2()
	{
		if (strokeUP) return;
		strokeUP = true;
		OnBuyConfirmNonConsume2();
		PlayerPrefs.SetInt("PlayerPrefsStrokeUP", 1);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Sets sUP either way, so the inspector value never survives Awake.
	/// </summary>
	public void OnBuyConfirmNonConsume2()
	{
		if (!strokeUP)
		{
			sUP = 1;
		}
		else
		{
			sUP = 2;
			strokeIcon.color = Color.white;
			strokeIcon.spriteName = "item_16";
			shopManager.nonConsumeBtns[1].isEnabled = false;
			if (gaugeUP && bottiPlus)
				shopManager.nonConsumeBtns[4].isEnabled = false;
		}
	}

	public void OnBuyNonConsume3()
	{
		if (bottiPlus) return;
		bottiPlus = true;
		OnBuyConfirmNonConsume3();
		PlayerPrefs.SetInt("PlayerPrefsBottiPlus", 1);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Heart value is 2 + rank, doubled by this upgrade; for example, rank 1 gives 3 without it and
	/// 6 with it. Called again after every rank change so the value stays current.
	/// </summary>
	public void OnBuyConfirmNonConsume3()
	{
		if (bottiPlus)
		{
			hartPoint = (2+eveRank) * 2;
			shopManager.nonConsumeBtns[2].isEnabled = false;
			hartManager[0].changeHart();
			hartManager[1].changeHart();
			hartManager[2].changeHart();
			if (gaugeUP && strokeUP)
				shopManager.nonConsumeBtns[4].isEnabled = false;
		}
		else
		{
			hartPoint = (2+eveRank);	
		}
	}

	/// <summary>
	/// Besides removing banners, the purchase grants 500 currency.
	/// </summary>
	public void OnBuyNonConsume4()
	{
		if (adDeleteFlag) return;
		adDeleteFlag = true;
		addCurrencyFree(500);
		OnBuyConfirmNonConsume4();
		PlayerPrefs.SetInt("PlayerPrefsADelete", 1);
		PlayerPrefs.Save();
	}
	
	public void OnBuyConfirmNonConsume4()
	{
		if (!adDeleteFlag) return;
		HideAdBanner();
		shopManager.nonConsumeBtns[3].isEnabled = false;
	}
	
	/// <summary>
	/// Creation is always affordable during the tutorial.
	/// </summary>
	public bool confirmCurrencyFreeCreate()
	{
		if (TutorialFlag) return true;
		return confirmCurrencyFree(createValue);
	}

	/// <summary>
	/// Compares against the absolute value, so a cost of -50 needs at least 50.
	/// </summary>
	public bool confirmCurrencyFree(int cost)
	{
		if (currency_free < Mathf.Abs(cost))
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Deducts only when affordable. For example, 300 with a cost of 120 leaves 180 and returns
	/// true.
	/// </summary>
	bool useCurrencyFree(int use)
	{
		if (currency_free < Mathf.Abs(use))
		{
			return false;
		}
		addCurrencyFree(-use);
		return true;
	}
	
	/// <summary>
	/// Updates the stored key and the label but does not flush; the value reaches disk at the next
	/// PlayerPrefs.Save call.
	/// </summary>
	public void addCurrencyFree(int add)
	{
		currency_free += add;
		PlayerPrefs.SetInt("PlayerPrefsCurrency_free", currency_free);
		cFreeLabel.text = string.Format("{0:#,0}", currency_free);
	}
	
	/// <summary>
	/// Charges the creation cost without checking the balance. It unlocks ID 10 at stage 1 if it
	/// was still locked, then opens its detail screen with the failure effect.
	/// </summary>
	public void FailedCreateCharacter()
	{
		GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory("创造失败");
		GoogleAnalytics.Client.Send();
		
		addCurrencyFree(-createValue);
		if (charaStageArray[10] == 0)
		{
			charaStageArray[10] = 1;
			selectManager.ChangeBtnIcon(10, 1);
			PlayerPrefsX.SetIntArray("PlayerPrefsCharaStage", charaStageArray);
			PlayerPrefs.Save();
		}
		ShowDetail (10);
		dialogManager.ShowCreateFailedEffect();
	}
	
	/// <summary>
	/// Acts only for an uncreated ID, so repeating an ID does nothing. The character takes slot
	/// createCount; for example, a first creation of ID 3 sets createIdArray[0] = 3 and
	/// createNumArray[3] = 0. Its story index rises from -1 to 0. Everything is saved before the
	/// story screen and creation effect start.
	/// </summary>
	public void CreateCharacter(int charaID)
	{
		if (charaStageArray[charaID] == 0)
		{
			if (!TutorialFlag) addCurrencyFree(-createValue);
			charaStageArray[charaID] = 1;
			createIdArray[createCount] = charaID;
			createNumArray[charaID] = createCount;
			homeManager.OnCharacterActive(createCount, charaID, 1);
			selectManager.ChangeBtnIcon(charaID, 1);
			createCount++;
            anLockStoryArray[charaID]++;
			PlayerPrefs.SetInt("PlayerPrefsCreateCount", createCount);
			PlayerPrefsX.SetIntArray("PlayerPrefsCreateID", createIdArray);
			PlayerPrefsX.SetIntArray("PlayerPrefsCreateNum", createNumArray);
			PlayerPrefsX.SetIntArray("PlayerPrefsCharaStage", charaStageArray);
			PlayerPrefsX.SetIntArray("PlayerPrefsAnLockStory", anLockStoryArray);
			PlayerPrefs.Save();
			dialogManager.OnCloseDialog();
			ShowStory();
			storyManager.OnAnLockStory(createNumArray[charaID], anLockStoryArray[charaID]);
			storyManager.OnSelectInitStory(charaID, 1);
			OnShowCreateCharacter(charaID, 0);
			GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
			GoogleAnalytics.Client.SetEventCategory("创造成功");
			GoogleAnalytics.Client.SetEventAction(names[charaID]);
			GoogleAnalytics.Client.Send();
			GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
			GoogleAnalytics.Client.SetEventCategory("男友创造数 ");
			GoogleAnalytics.Client.SetEventAction(createCount.ToString());
			GoogleAnalytics.Client.Send();
		}
	}

	/// <summary>
	/// Raises the stored stage and refreshes the select icon and home placement. Only characters
	/// other than ID 10 unlock a story for the new stage. The evo branch of ChangeDetailCharacter
	/// then swaps the displayed model.
	/// </summary>
	void NextStageCharacter(int charaID)
	{
		charaStageArray[charaID]++;
		int stage = charaStageArray[charaID];
		selectManager.ChangeBtnIcon(charaID, stage);
		homeManager.OnCharacterActive(createNumArray[charaID], charaID, stage);
		common.SetActive(false);
		if (charaID != 10)
		{
			anLockStoryArray[charaID]++;
			ShowStory();
			storyManager.OnAnLockStory(createNumArray[charaID], anLockStoryArray[charaID]);
			storyManager.OnSelectInitStory(charaID, stage);
		}
		
		StartCoroutine("ChangeDetailCharacter", "evo");
		PlayerPrefsX.SetIntArray("PlayerPrefsCharaStage", charaStageArray);
		PlayerPrefsX.SetIntArray("PlayerPrefsAnLockStory", anLockStoryArray);
		PlayerPrefs.Save();

		GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory("进化");
		GoogleAnalytics.Client.SetEventAction(""+names[charaID]+stage);
		GoogleAnalytics.Client.Send();
	}
	
	/// <summary>
	/// DOTween ids let OnResetTrigger complete the fade-out early.
	/// </summary>
	public void OnCharaFadeOut()
	{
		if (fadeFlag) return;
		fadeFlag = true;
		charaMaterial.DOFade(0, 1).SetId("CharaFadeOut");
	}
	
	public void OnCharaFadeIn()
	{
		if (!fadeFlag) return;
		fadeFlag = false;
		charaMaterial.DOFade(1, 1).SetId("CharaFadeIn");
	}
	
	/// <summary>
	/// Starts fully transparent and fades in over 1 second after a 2.5-second delay, timed for the
	/// creation and evolution effects.
	/// </summary>
	public void OnCharaClearFadeIn()
	{
		if (!fadeFlag) return;
		fadeFlag = false;
		charaMaterial.color = new Color(1, 1, 1, 0);
		charaMaterial.DOFade(1, 1).SetDelay(2.5f);
	}
	
	/// <summary>
	/// Paired with OnCharaScaleDown, which restores defPosi and resets any fade.
	/// </summary>
	public void OnCharaScaleUP()
	{
		common.SetActive(false);
		defPosi = selectChara.transform.position;
		selectChara.transform.ScaleUP(0.1f);
		
	}
	
	public void OnCharaScaleDown()
	{
		common.SetActive(true);
		selectChara.transform.position = defPosi;
		selectChara.transform.ScaleDown(0.1f);
		OnResetTrigger();
	}
	
	/// <summary>
	/// The pressed button's name must parse as an integer; a button named 0 triggers Face1 and
	/// Body0.
	/// </summary>
	public void OnMotion()
	{
		OnAnimation(int.Parse(UIButton.current.name)+1, 0);
	}
	
	/// <summary>
	/// Only stages above index 0 of characters other than ID 10 have an Animator; other cases do
	/// nothing.
	/// </summary>
	public void OnAnimation(int faceNum, int bodyNum)
	{
		if (tempStage > 0 && tempID != 10)
		{
			selectCharaAnimator.SetTrigger("Face"+faceNum);
			selectCharaAnimator.SetTrigger("Body"+bodyNum);
		}
	}

    /// <summary>
    /// 1 fades the character out and 2 fades it in; any other value does nothing.
    /// </summary>
    public void OnExtraAnime(int num)
    {
        if (num == 1) OnCharaFadeOut();
        else if (num == 2) OnCharaFadeIn();
	}
	
	public void OnChangeDetailCharacter()
	{
		StartCoroutine("ChangeDetailCharacter", "normal");
	}
	
	/// <summary>
	/// Advances the displayed stage and wraps past the highest reached stage, so a character at
	/// stage value 3 cycles 0, 1, 2, 0. The object is hidden while it is swapped. ID 10 keeps its
	/// object and changes only its sprite. The Animator is rebound for animated stages, then either
	/// the frame fades out (normal) or the evolution fade-in plays (evo).
	/// </summary>
	IEnumerator ChangeDetailCharacter(string type)
	{
		loadFrameSP.alpha = 1f;
		loadManager.LoadingActive();
		if (tempStage > 0 && tempID != 10)
		{
			yield return new WaitForEndOfFrame();
			while (selectCharaAnimator.GetCurrentAnimatorStateInfo(0).nameHash != waitState)
			{
				yield return new WaitForEndOfFrame();
			}
		}
		yield return new WaitForSeconds(0.5f);
		if (selectChara != null) selectChara.SetActive(false);
		if (fadeFlag)
		{
			fadeFlag = false;
			charaMaterial.color = Color.white;
		}
		yield return new WaitForEndOfFrame();
		tempStage++;
		if (tempStage > getSelectCharaStage())
		{
			tempStage = 0;
		}
		if (tempID != 10)
		{
			tempRiseLP = riseLPArrays[tempStage][createNumArray[tempID]];
			selectChara = charaParent.GetChild(tempStage).GetChild(tempID).gameObject;
		}
		else
		{
			tempRiseLP = riseLPArrays[tempStage][10];
			selectChara.GetComponent<SpriteRenderer>().sprite = eveSP[tempStage];
		}
		yield return new WaitForEndOfFrame();
		if (tempStage > 0 && tempID != 10)
		{
			selectCharaAnimator = selectChara.GetComponent<Animator>();
			waitState = Animator.StringToHash("Body Layer.Body0_Wait");
		}
		if (selectChara != null) selectChara.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		switch (type)
		{
			case "normal":
		        DOTween.To(() => 1f, (alpha) => loadFrameSP.alpha = alpha, 0, 1)
					.OnComplete(() =>
					{
						loadManager.NotActive();
						detailManager.ShowUpdate(clearFlag);
					});
				break;
			case "evo":
				yield return new WaitForSeconds(1f);
				// Arming fadeFlag lets OnCharaClearFadeIn run its transparent-to-opaque fade.
				fadeFlag = true;
				if (tempID != 10)
				{
					storyManager.OnTalkInit();
				}
				else
				{
					detailManager.myUI.SetActive(false);
				}
				OnCharaClearFadeIn();
				loadManager.ShowCreateEffect(false);
				break;
		}
	}
	
	/// <summary>
	/// num is a home slot. A balloon visit (flag) to slot 10 opens the pre-ending story instead.
	/// Otherwise screen moves are locked, the line and motion are chosen for the stage, and the
	/// character is shown through the home branch of OnShowCharacter.
	/// </summary>
	public void ShowHomeCharacter(int num, bool flag) {
        if (flag && num == 10)
        {
            ShowStory();
			storyManager.OnPreEnding();
        }
        else
        {
			addBalloonFlag = flag;
        	scMoveLock = true;
			HideAdBanner();
	        int id = createIdArray[num];
	        int stage = getSelectCharaStage(id);
	        menu.SetActive(false);
	
			// The balloon starts almost invisible and empty; the home branch fades it in and types
			// the text.
			balloon.alpha = 0.01f;
			balloon.gameObject.SetActive (true);
			balloonLabel.text = string.Empty;
			switch(stage)
			{
		        case 0:
					if (flag)
					{
			            balloonText = string.Format(tapTalks[id].talkStage1[0],charaName);
					}
					else
					{
						int tLength = tapTalks[id].talkStage1.Length;
			            balloonText = string.Format(tapTalks[id].talkStage1[UnityEngine.Random.Range(1, tLength)],charaName);
					}
					faceAnimeNum = 0;
					bodyAnimeNum = 0;
					voiceNum = 0;
		            break;
		        case 1:
					if (flag)
					{
			            balloonText = string.Format(tapTalks[id].talkStage2[0], charaName);
						faceAnimeNum = tapTalks[id].face2[0];
						bodyAnimeNum = tapTalks[id].body2[0];
						voiceNum = tapTalks[id].voice2[0];
					}
					else
					{
						int tLength = tapTalks[id].talkStage2.Length;
						int rNum = UnityEngine.Random.Range(1, tLength);
			            balloonText = string.Format(tapTalks[id].talkStage2[rNum],charaName);
						faceAnimeNum = tapTalks[id].face2[rNum];
						bodyAnimeNum = tapTalks[id].body2[rNum];
						voiceNum = tapTalks[id].voice2[rNum];
					}
			        break;
		        case 2:
					if (flag)
					{
			            balloonText = string.Format(tapTalks[id].talkStage3[0], charaName);
						faceAnimeNum = tapTalks[id].face3[0];
						bodyAnimeNum = tapTalks[id].body3[0];
						voiceNum = tapTalks[id].voice3[0];
					}
					else
					{
						int tLength = tapTalks[id].talkStage3.Length;
						int rNum = UnityEngine.Random.Range(1, tLength);
				        balloonText = string.Format(tapTalks[id].talkStage3[rNum],charaName);
						faceAnimeNum = tapTalks[id].face3[rNum];
						bodyAnimeNum = tapTalks[id].body3[rNum];
						voiceNum = tapTalks[id].voice3[rNum];
					}
					break;
			}
			homeManager.myUI.SetActive(false);
			homeManager.myContent.SetActive(false);
			// Parks the characters far below view; the home branch slides them back to -320.
			charaParent.localPositionY(-1000);
			loadFrameSP.alpha = 1f;
			loadManager.LoadingActive();
			ShowSelectCharacter(id, stage, "home");
        }
	}
	
	/// <summary>
	/// Blocked while the balloon text is still typing. The home branch of OnHideCharacter pays the
	/// balloon reward.
	/// </summary>
	public void HideHomeCharacter()
	{
		if (scMoveLock) return;
		balloon.gameObject.SetActive(false);
		StartCoroutine("OnHideCharacter", "home");
	}
	
	void OnShowDetailCharacter()
	{
		loadFrameSP.alpha = 1f;
		loadManager.LoadingActive();
		ShowSelectCharacter(selectCharaID, getSelectCharaStage(), "detail");
	}
	
	public void OnShowStoryCharacter (int id, int stage) {
		common.SetActive(false);
		loadFrameSP.alpha = 1f;
		loadManager.LoadingActive();
		ShowSelectCharacter(id, stage, "story");
	}

	/// <summary>
	/// Uses the creation loading effect instead of the plain loading frame.
	/// </summary>
	public void OnShowCreateCharacter (int id, int stage) {
		common.SetActive(false);

		loadFrameSP.alpha = 1f;
		loadManager.CreateActive();
		ShowSelectCharacter(id, stage, "create");
	}
	
	/// <summary>
	/// The displayed object and rate are reassigned only when the ID or stage changes, so showing
	/// the same character again reuses selectChara. ID 10 uses charaParent child 3 with the sprite
	/// for its stage.
	/// </summary>
	void ShowSelectCharacter(int id, int stage, string type)
	{
		if (tempID != id || tempStage != stage)
		{
			tempID = id;
			tempStage = stage;
			if (tempID != 10)
			{
				tempRiseLP = riseLPArrays[tempStage][createNumArray[tempID]];
				selectChara = charaParent.GetChild(tempStage).GetChild(tempID).gameObject;
			}
			else
			{
				tempRiseLP = riseLPArrays[tempStage][10];
				selectChara = charaParent.GetChild(3).gameObject;
				selectChara.GetComponent<SpriteRenderer>().sprite = eveSP[tempStage];
			}
			if (tempStage > 0 && tempID != 10)
			{
				selectCharaAnimator = selectChara.GetComponent<Animator>();
				waitState = Animator.StringToHash("Body Layer.Body0_Wait");
			}
		}
		StartCoroutine("OnShowCharacter", type);
	}
	
	/// <summary>
	/// Creation waits 1.5 seconds, then plays the clear fade-in with the effect. Every other type
	/// waits 1 second and fades the frame out before its own branch runs.
	/// </summary>
	IEnumerator OnShowCharacter(string type)
	{
		yield return new WaitForEndOfFrame();
		if (selectChara != null) selectChara.SetActive(true);
		if (type.Equals("create"))
		{
			yield return new WaitForSeconds(1.5f);
			fadeFlag = true;
			storyManager.OnTalkInit();
			OnCharaClearFadeIn();
			loadManager.ShowCreateEffect(true);
		}
		else
		{
			yield return new WaitForSeconds(1);
			DOTween.To(() => 1f, (alpha) => loadFrameSP.alpha = alpha, 0, 1)
				.OnComplete(() =>
				{
					switch (type)
					{
						case "home":
							ShowSE();
							// The home sequence runs in order: slide up, fade in the balloon, play
							// voice and motion, then type the text over 0.8 seconds. The string
							// tween reveals the text progressively, and the lock clears only at
							// the end.
							charaParent.DOLocalMoveY(-320, 0.25f)
									.OnComplete(()=>
								    {
								        DOTween.To(() => balloon.alpha, p => balloon.alpha = p, 1f, 0.5f)
											.OnComplete(()=>{
								            	OnVoice(voiceNum);
								            	OnAnimation(faceAnimeNum, bodyAnimeNum);
								            	
								            	DOTween.To(() => string.Empty, s => balloonLabel.text = s, balloonText, 0.8f)
															.SetEase(Ease.Linear)
														 	.OnComplete(() => { Debug.Log("show tap text complete"); scMoveLock = false; });
											});
								    });
							loadManager.NotActive();
							break;
						case "story":
					        storyManager.TalkStart();
							loadManager.NotActive();
							break;
						case "detail":
							detailManager.ShowUpdate(clearFlag);
							loadManager.NotActive();
							break;
					}
				});
		}
	}

	void OnHideDetailCharacter()
	{
		StartCoroutine("OnHideCharacter", "detail");
	}
	
	public void OnHideStoryCharacter()
	{
		StartCoroutine("OnHideCharacter", "story");
	}
	
	public void OnHidePreEndStoryCharacter()
	{
		StartCoroutine("OnHideCharacter", "ending");
	}
	
	/// <summary>
	/// Switches to ID 10 at stage index 1 before hiding, so the idle wait in OnHideCharacter is
	/// skipped and the takeru branch shows the sprite character.
	/// </summary>
	public void OnContinueStory()
	{
		tempID = 10;
		tempStage = 1;
		StartCoroutine("OnHideCharacter", "takeru");
	}
	
	/// <summary>
	/// Shows the loading frame and waits for an animated character to return to idle. It hides the
	/// object and restores color after a fade, then finishes according to type. The home branch
	/// pays 20 currency and frees a balloon place when the visit came from a balloon.
	/// </summary>
	IEnumerator OnHideCharacter(string type)
	{
		loadFrameSP.alpha = 1f;
		loadManager.LoadingActive();
		if (tempStage > 0 && tempID != 10)
		{
			yield return new WaitForSeconds(0.25f);
			while (selectCharaAnimator.GetCurrentAnimatorStateInfo(0).nameHash != waitState)
			{
				yield return new WaitForEndOfFrame();
			}
		}
		yield return new WaitForSeconds(0.25f);
		if (selectChara != null) selectChara.SetActive(false);
		if (fadeFlag)
		{
			fadeFlag = false;
			charaMaterial.color = Color.white;
		}
		switch (type)
		{
			case "home":
				homeManager.myUI.SetActive(true);
				homeManager.myContent.SetActive(true);
				ShowAdBanner();
				menu.SetActive(true);
				if (addBalloonFlag)
				{
					balloonCount--;
					addBalloonFlag = false;
					addCurrencyFree(20);
				}
		        DOTween.To(() => 1f, (alpha) => loadFrameSP.alpha = alpha, 0, 1)
					.OnComplete(() =>
					{
						loadManager.NotActive();
						common.SetActive(true);
					});
				break;
			case "detail":
		        DOTween.To(() => 1f, (alpha) => loadFrameSP.alpha = alpha, 0, 1)
					.OnComplete(() =>
					{
						loadManager.NotActive();
						common.SetActive(true);
					});
				break;
			case "story":
				storyManager.TalkEnd();
		        DOTween.To(() => 1f, (alpha) => loadFrameSP.alpha = alpha, 0, 1)
					.OnComplete(() =>
					{
						loadManager.NotActive();
						common.SetActive(true);
					});
				break;
			case "takeru":
				tempRiseLP = riseLPArrays[tempStage][10];
				selectChara = charaParent.GetChild(3).gameObject;
				selectChara.SetActive(true);
				yield return new WaitForSeconds(1f);
		        DOTween.To(() => 1f, (alpha) => loadFrameSP.alpha = alpha, 0, 1)
					.OnComplete(() =>
					{
						storyManager.TalkStart();
						loadManager.NotActive();
					});
				break;
			case "ending":
		        DOTween.To(() => 1f, (alpha) => loadFrameSP.alpha = alpha, 0, 1)
					.OnComplete(() =>
					{
						loadManager.NotActive();
						common.SetActive(true);
					});
				break;
		}
	}
	
	/// <summary>
	/// Completing the fade-out tween jumps it to its end state, and then the color is forced back
	/// to opaque.
	/// </summary>
	public void OnResetTrigger()
	{
		if (!fadeFlag) return;
		DOTween.Complete("CharaFadeOut");
		fadeFlag = false;
		charaMaterial.color = Color.white;
	}
	
	public void OnMotionTest(int id, int stage)
	{
		tempID = id;
		tempStage = stage;
		StartCoroutine("MotionTest");
	}
	
	/// <summary>
	/// Shows any animated character by ID and stage for motion checks; it assumes the object has an
	/// Animator.
	/// </summary>
	IEnumerator MotionTest()
	{

		loadFrameSP.alpha = 1f;
		loadManager.LoadingActive();
		selectChara = charaParent.GetChild(tempStage).GetChild(tempID).gameObject;
		selectCharaAnimator = selectChara.GetComponent<Animator>();
		yield return new WaitForEndOfFrame();
		waitState = Animator.StringToHash("Body Layer.Body0_Wait");
		if (selectChara != null) selectChara.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		loadManager.NotActive();
	}

	//Effect
	public void OnBPParticle(Vector3 vec)
	{
		// Spawns a pooled heart effect and four burst particles at the given point.
		hartEffectPool.GetInstance(vec);
		BPPartcleTrans.position = vec;
		BPPartcle.Emit(4);
	}
	
	public void OnBGMove(float x, float time)
	{
		background.DOLocalMoveX(x, time);
	}
	
	/// <summary>
	/// Banners stay hidden after ad removal or during the tutorial; hiding is always allowed.
	/// </summary>
	void ShowAdBanner()
	{
		if (adDeleteFlag || TutorialFlag) return;
		adfuri.showCustomSizeAd(0);
	}
	
	void HideAdBanner()
	{
		adfuri.hideCustomSizeAd(0);
	}
	
	public void ShowInter()
	{
		if (adDeleteFlag || TutorialFlag) return;
		// Random.Range(0, 100) returns 0 to 99, so this shows an interstitial 15% of the time.
		if (UnityEngine.Random.Range(0, 100) < 15)
		adfuri.showIntersAd(gameObject, 0);
	}
	
	public void ShowMoveInter()
	{
		if (adDeleteFlag || TutorialFlag) return;
		// 60% chance, with the ad delayed by a random 0.2 to 1 second.
		if (UnityEngine.Random.Range(0, 100) < 60)
			Invoke("OnDelayShowInter", UnityEngine.Random.Range(0.2f, 1f));
	}
	
	void OnDelayShowInter()
	{
		adfuri.showIntersAd(gameObject, 0);
	}
	
	/// <summary>
	/// Like the other toggles, this writes the key without flushing; it reaches disk at a later
	/// save.
	/// </summary>
	public void PUSH_ONOFF()
	{
		pushFlag = !pushFlag;		
		if (pushFlag)
		{
			PlayerPrefs.SetInt("PlayerPrefsPush", 1);
		}
		else
		{
			PlayerPrefs.SetInt("PlayerPrefsPush", 0);
		}
	}
	
	/// <summary>
	/// The displayed name and names[11] always change; the name is persisted only when save is
	/// true.
	/// </summary>
	public void UserNameChange(string name, bool save)
	{
		charaName = name;
		names[11] = charaName;
		userName.text = string.Format("单身狗玩家名：{0}    ", name);
		if (save)
		{
			PlayerPrefs.SetString("PlayerPrefsUserName", charaName);
			PlayerPrefs.Save();
		}
		GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory("名字");
		GoogleAnalytics.Client.SetEventLabel(charaName);
		GoogleAnalytics.Client.Send();
	}
		
	public void BGM_ONOFF()
	{
		bgmFlag = !bgmFlag;
		audioBGM.mute = !bgmFlag;
		if (bgmFlag)
		{
			PlayerPrefs.SetInt("PlayerPrefsBgm", 1);
		}
		else
		{
			PlayerPrefs.SetInt("PlayerPrefsBgm", 0);
		}
	}
	
	/// <summary>
	/// Also mutes or unmutes NGUI's UI sounds.
	/// </summary>
	public void SE_ONOFF()
	{
		seFlag = !seFlag;
		audioSE.mute = !seFlag;
		if (seFlag)
		{
			NGUITools.soundVolume = 1;
			PlayerPrefs.SetInt("PlayerPrefsSE", 1);
		}
		else
		{
			NGUITools.soundVolume = 0;
			PlayerPrefs.SetInt("PlayerPrefsSE", 0);
		}
	}
	
	public void VOICE_ONOFF()
	{
		voiceFlag = !voiceFlag;
		audioVOICE.mute = !voiceFlag;
		if (voiceFlag)
		{
			PlayerPrefs.SetInt("PlayerPrefsVoice", 1);
		}
		else
		{
			PlayerPrefs.SetInt("PlayerPrefsVoice", 0);
		}
	}

	/// <summary>
	/// A repeated request is ignored even if play differs. stop pauses the current clip. Otherwise
	/// the clip is swapped and either played or left paused.
	/// </summary>
	public void ChangeBGM(PlayAudio audio, bool play)
	{
		if (playAudio == audio) return;
		if (audio == PlayAudio.stop)
		{
			audioBGM.Pause();
		}
		else
		{
			audioBGM.clip = clipBGM[(int)audio];
			if (play)
			{
				audioBGM.Play();
			}
			else
			{
				audioBGM.Pause();
			}
		}
		playAudio = audio;
	}
	
	/// <summary>
	/// Resumes the current track unless the last request was stop.
	/// </summary>
	public void PlayBGM()
	{
		if (playAudio != PlayAudio.stop) audioBGM.Play();
	}
	
	public void ShowSE()
	{
		audioSE.PlayOneShot(showSE);
	}
	
	public void LevelUPSE()
	{
		audioSE.PlayOneShot(levelUPSE);
	}
	
	public void GoodSE()
	{
		audioSE.PlayOneShot(goodSE);
	}
	
	public void BadSE()
	{
		audioSE.PlayOneShot(badSE);
	}
	
	public void BottiYouSE()
	{
		audioSE.PlayOneShot(bottiSE);
	}
	
	public void LPUPSE()
	{
		// Played at 70% volume.
		audioSE.PlayOneShot(lpupSE, 0.7f);
	}
	
	/// <summary>
	/// Plays only for animated characters; stage index 1 takes voices2 and 2 takes voices3.
	/// </summary>
	public void OnVoice(int num)
	{
		if (tempStage > 0 && tempID != 10)
		{
			audioVOICE.clip = (tempStage == 1 ? voices2 : voices3)[tempID].voice[num];
			audioVOICE.Play();
		}
	}
	
	/// <summary>
	/// Does nothing until a video is prepared. The analytics action records whether the shop or
	/// home screen asked for it.
	/// </summary>
	public void ShowUnityAds()
	{
		if (!movie.isPreparedMovieReward()) return;
		
		GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory("UnityAds");
		if(myScreen == MyScreen.shop)
		{
			GoogleAnalytics.Client.SetEventAction("ShowShopUnityAds");
		}
		else
		{
			GoogleAnalytics.Client.SetEventAction("ShowHomeUnityAds");
		}
		movie.playMovieReward();
		GoogleAnalytics.Client.Send();
	}
	
	/// <summary>
	/// vars holds the event type, network key and media key, in that order. Only FINISHED_PLAYING
	/// changes state: on the shop it gives 60 currency, closes the shop offer and starts a
	/// 1200-second cooldown, while anywhere else it gives 30. Unknown events return without action.
	/// </summary>
	void MovieRewardCallback(ArrayList vars)
	{
		int eventType = (int)vars[0];
		string adnetwork_key = (string)vars[1];		//"admob", "appLovin"等広告ネットワーク名
		string nendID = (string)vars[2];		//media_key

		switch(eventType)
		{
    		case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.PREPARE_SUCCESS :
    			break;
    		case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.START_PLAYING :
    			break;
    		case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.FINISHED_PLAYING :
    			if (myScreen == MyScreen.shop)
				{
					addCurrencyFree(60);
					shopManager.UnityAds(false);
					adsTime = 1200;
    				PlayerPrefs.SetInt("PlayerPrefsAdsTime", adsTime);
					PlayerPrefs.Save();
				}
				else
				{
					addCurrencyFree(30);
				}
    		  	break;
    		case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.FAILED_PLAYING :
    			break;
    		case (int)AdfurikunMovieRewardUtility.ADF_MovieStatus.AD_CLOSE :
				break;
			default :
				return;
		}
   	}
	
	/// <summary>
	/// The home button appears only after the cooldown ends, while home is showing, a video is
	/// prepared and the network is reachable.
	/// </summary>
	public void isReadyHomeUnityAds()
	{
		if (movieBPTime <= 0 && myScreen == MyScreen.home)
		{
			Debug.Log ("isReadyHomeUnityAds");
			if (movie.isPreparedMovieReward() && Application.internetReachability != NetworkReachability.NotReachable)
			{
				homeManager.OnShowMovieBP();
			}
		}
	}
	
	/// <summary>
	/// Enables the shop offer only when a video is prepared, the network is reachable and the
	/// cooldown has ended; otherwise it disables it.
	/// </summary>
	public void isReadyShopUnityAds()
	{
		Debug.Log ("isReadyUnityAds");
		shopManager.UnityAds(movie.isPreparedMovieReward() && Application.internetReachability != NetworkReachability.NotReachable && adsTime <= 0);
	}
	
	/// <summary>
	/// Closing the video dialog on home starts the 220-second cooldown before the button returns.
	/// </summary>
	public void HideUnityAdsDialog()
	{
		if (myScreen == MyScreen.home) movieBPTime = 220;
		dialogManager.OnCloseDialog();
	}

	public void OndTweet()
	{
		dialogManager.OnCloseDialog();
		OnTweet();
		GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory("分享窗口    ");
		GoogleAnalytics.Client.SetEventAction("Twitter");
		GoogleAnalytics.Client.Send();
	}
	
	/// <summary>
	/// Despite its name, it shares through the messaging path and is logged under that service.
	/// </summary>
	public void OndFaceBook()
	{
		dialogManager.OnCloseDialog();
		OnFace();
		GoogleAnalytics.Client.CreateHit(GoogleAnalyticsHitType.EVENT);
		GoogleAnalytics.Client.SetEventCategory("分享窗口    ");
		GoogleAnalytics.Client.SetEventAction("LINE");
		GoogleAnalytics.Client.Send();
	}
	
	public void OnTweet()
	{
		StartCoroutine("PostTwitterImage");
	}
	
	public void OnFace()
	{
		StartCoroutine("PostFaceImage");
	}
	
	/// <summary>
	/// Picks the image and text by displayed stage. Stage 0 uses the shared logo and the default
	/// name; later stages use a per-ID image, so ID 4 at stage index 2 uses share4_2.jpg. The image
	/// is read through WWW from streaming assets and cached as a file on first use, so the share
	/// call gets a real file path.
	/// </summary>
	IEnumerator PostTwitterImage()
	{
		yield return new WaitForEndOfFrame();
		string fileName = null;
		string shareText = null;
		switch (tempStage)
		{
			case 0:
				fileName = "/share_logo.jpg";
				shareText = string.Format("想象着男友的样子「{0}」就会被创造！\nAndroid端配信中！\n（iPhone端还在准备中）\n下载请戳这→https://download.example/app\n＃创造男友 ＃单身           "
										  , defName[tempID]);
				break;
			case 1:
				fileName = string.Format("/share{0}_1.jpg", tempID);
				shareText = "能创造新的男友啦！\nAndroid端配信中！\n（iPhone端还在准备中）\n下载请戳这→→https://download.example/app\n＃创造男友 ＃单身           ";
				break;
			case 2:
				fileName = string.Format("/share{0}_2.jpg", tempID);
				shareText = "成为理想的男友啦！\nAndroid端配信中！\n（iPhone端还在准备中）\n下载请戳这→→https://download.example/app\n＃创造男友 ＃单身           ";
				break;
		}
		string filePath = Application.persistentDataPath + fileName;
		if (!File.Exists(filePath))
		{
			WWW www = new WWW(Application.streamingAssetsPath + fileName);
		    yield return www;
         	File.WriteAllBytes(filePath, www.bytes);
		}
		SocialConnector.PostMessage(SocialConnector.ServiceType.Twitter, shareText, string.Empty, filePath);
	}
	
	/// <summary>
	/// Sends text only: the message for the displayed stage is URL-escaped as UTF-8 and opened as a
	/// link.
	/// </summary>
	IEnumerator PostFaceImage()
	{
		yield return new WaitForEndOfFrame();
		string shareText = null;
		switch (tempStage)
		{
			case 0:
				shareText = string.Format("想象着男友的样子「{0}」就会被创造！\nAndroid端配信中！\n（iPhone端还在准备中）\n下载请戳这→https://download.example/app         " 
										  , defName[tempID]);
				break;
			case 1:
				shareText = "能创造新的男友啦！\nAndroid端配信中！\n（iPhone端还在准备中）\n下载请戳这→→https://download.example/app         ";
				break;
			case 2:
				shareText = "成为理想的男友啦！\nAndroid端配信中！\n（iPhone端还在准备中）\n下载请戳这→→https://download.example/app         ";
				break;
		}
		Application.OpenURL("http://line.naver.jp/R/msg/text/?"+WWW.EscapeURL(string.Format(shareText), System.Text.Encoding.UTF8));
	}
	
	/// <summary>
	/// Opens the Android store link on every platform.
	/// </summary>
	public void OpenURL()
	{
		Application.OpenURL(URL_ANDROID);
	}
}
