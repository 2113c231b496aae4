/*
 * Shared enums, callback types and two small structs used across the game. Most enums end with
 * MaxValue, which equals the count of real entries, followed by Default as an out-of-range marker,
 * so loops can run from 0 up to MaxValue. Values are positional unless given explicitly, so
 * inserting or reordering entries shifts every later number.
 */
using System.Xml.Serialization; 

using UnityEngine;

namespace Melmemex.Defines{
/// <summary>
/// Entries line up one to one with ACHIEVEMENT_NAME by position, so keep the same order in both to
/// preserve that match. ACHIEVEMENT_ID has no MaxValue entry.
/// </summary>
public enum ACHIEVEMENT_ID{
	INSTANT_CRUSH,
	SKIRT_ALERT,
	YOU_CANT_STOP_THE_BEAT,
	ATOMIC_SEXY,
	ALIEN_NATION,
	GALAXY_SUPERNOVA,
	RHYTHM_GENERATION,
	BOOGIE_WONDERLAND,
	GOD_OF_RHYTHM,
	ALLSHARE_STAR,
	STAR69,

	NAGAREBOSHI,
	INTERSTELLA5555,
	RADIO_STAR,
	ROCK_SPIRIT,
	BABY_SWEET_BERRY_LOVE,
	PEAS,
	SCHOOL_OF_ROCK,
	WEAPON_OF_CHOICE,
	BLUE_OYSTER_CULT,

	SILVER_MORNING,
	FIELDS_OF_GOLD,
	INTO_THE_NIGHTMARE,
	MIDNIGHT_EXPRESS,
	ASAYAKE,
	QUEEN_OF_THE_NIGHT,
	RUN_RABBIT_RUN,
	BUMP_OF_CHICKEN,
	COLORADO_BULLDOG,
	CATS_IN_THE_CRADLE,

	SMELLS_LIKE_TEEN_SPIRIT,
	SPACE_COWBOY,
	ROBOT_ROCK,
	ONE_MORE_TIME,
}
}

public enum ACHIEVEMENT_NAME{
	InstantCrush ,
	SkirtAlert ,
	YouCantStopTheBeat ,
	AtomicSexy ,
	AlienNation ,
	GalaxySupernova ,
	RhythmGeneration ,
	BoogieWonderland ,
	GodofRhythm ,
	AllshareStar ,
	Star69 ,

	Nagareboshi ,
	Interstella5555 ,
	RadioStar ,
	RockSpirit ,
	BabySweetBerryLove ,
	Peas ,
	SchoolofRock ,
	WeaponofChoice ,
	BlueOysterCult ,

	SilverMorning ,
	FieldsofGold ,
	IntoTheNightmare ,
	MidnightExpress ,
	Asayake ,
	QueenoftheNight ,
	RunRabbitRun ,
	BumpofChicken ,
	ColoradoBulldog ,
	CatsintheCradle ,

	SmellsLikeTeenSpirit ,
	SpaceCowboy ,
	RobotRock ,
	OneMoreTime ,

	/// <summary>
	/// MaxValue is 34 here, the number of achievements listed above.
	/// </summary>
	MaxValue,
	Default
}

public enum ACHIEVEMENT_TYPE{
	Judge_Good_Up,
	Judge_Great_Up,
	Judge_Perpect_Up,

	Judge_Bad_Down,
	Judge_Miss_Down,

	Combo_Up,
	BoxItem_Up,
	BoxItem_Down,
	Score_Up,
	HP_Up,
	Stage_Clear,

	MaxValue,
	Default
}
public enum BACKGROUND{
	Cherryblossom,
	SpaceAttack,
	Nightmare,
	ArcadeCenter,
	SexyAnn,
	Buddahandsome,
	RockSprit,
	zdragon,
	MiniAnn,
	Cherryblossom_level6,
	SpaceAttack_level6,
	Nightmare_level6,
	Halloween,
	Halloween_level6,
	Yingyang,
	Shine,
	MaxValue,
	Default,
}

public enum BOX_ITEM{
	LIFE_INCREASE,
	LIFE_DECREASE,
	FEVER_INCREASE,
	FEVER_DECREASE,
	JUDGE_INCREASE,
	JUDGE_DECREASE,
	GOOGLE_ANNIVERSERY,

	/// <summary>
	/// BOX_ITEM has no MaxValue; its trailing entry sits right after the seven items, at value 7.
	/// </summary>
	Defulat,
};

public enum BOX_ITEM_TYPE{
	POSITIVE,
	NAGATIVE,
};

public enum EPISODE_STATE{
	Episode1,
	Episode2,
	Episode3,
	MaxValue,
	Default,
};

public enum COIN_SHOP_PRODUCT{
	Item1,
	Item2,
	Item3,
	Item4,
	Item5,

	MaxValue,
	Defalut,
};

public enum COIN_QUANTITY
{
	MIN,
	NORMAL,
	MAX
};

/// <summary>
/// The ad enums use MAX_VALUE and NONE in the same roles as MaxValue and Default.
/// </summary>
public enum AdSize{
	BANNER ,IAB_MRECT, IAB_BANNER, IAB_LEADERBOARD, SMART_BANNER, MAX_VALUE, NONE
};

public enum AdVerticalPosition {
	CENTER_VERTICAL,TOP, BOTTOM, MAX_VALUE, NONE
};

public enum AdHorizontalPosition{
	CENTER_HORIZONTAL,LEFT, RIGHT, MAX_VALUE, NONE
};

public enum AdOrientation{
	HORIZONTAL, VERTICAL, MAX_VALUE, NONE
};

public enum CHARACTER{
	JULY_ANN,
	MC_WAYNE,
	SIMPLEY_LITA,
	DJ_NUMI,

	/// <summary>
	/// MaxValue is 4, one past DJ_NUMI.
	/// </summary>
	MaxValue,
	Default
}

public enum ACTIVE_BUTTON{
	InActive,
	Active,

	MaxValue,
	Default
}

public enum CHANNEL_BUTTON{
	Prev,
	Next,

	MaxValue,
	Default
}

public enum DataValueKey
{
	StarTotalValue,
	StageID,
	CoinSpend,
	CoinEarn,
	LPSepnd,
	LPEarn,
	CashSpend,
	ClearBool
};

public enum DRAW_OREDER
{
	Before,
	After
};

/// <summary>
/// Values are set explicitly and leave gaps, so they stay fixed when entries are added but do not
/// form a dense index range.
/// </summary>
public enum DIALOGUE_CHARACTER_INDEX
{
	JulyAnn		= 1000,
	McWayne		= 1001,
	SimplyLita	= 1002,
	DjNumi		= 1003,

	MissRabbit		= 2010,
	BurningHeart	= 2011,
	Shogun			= 2012,
	GalaxyStar		= 2013,

	PervertA		= 2100,
	DrSix			= 2101,
	DrQuiet			= 2102,
	NumiMonsterA	= 2103,
	NumiMonsterB	= 2104,

	BuddahHansome	= 2110,
	BuddahHansomeHidden	= 2111,

	RockSpirit		= 2120,
	RockSpiritHidden = 2121,

	ZDragon			= 2130,
	ZDragonHidden = 2131
	
};

public delegate void CallBackPopup();


/// <summary>
/// Category names the kind of progress tracked, and value holds the number paired with it.
/// </summary>
public struct AchievementInfo
{
	public string title;
	public bool earned;
	public bool notDisplayed;
	public ACHIEVEMENT_TYPE category;
	public int value;
}

public struct BeatInfo
{
	public int Beat;
	public float beatTime;
}

public enum MAIN_STATE{
	CI_LOGO,
	TITLE,
	DOWNLOAD,
	FIRST_LOADING,
	LOBBY,
	PLAYING,
	RESULT,
}

public enum GAME_STATE{
	NOT_IN_GAMEPLAY,
	LOADING,
	LOAD_COMPLETE,
	DIALOGUE,
	PLAYING,
	PAUSE,
	SEQUENCE,
	Default,
}

/// <summary>
/// Also indexes the lobby's mode panels, so the panel list follows this order.
/// </summary>
public enum UI_SCENE_STATE{
	Episode,
	TrackPlay,
	RandomPlay,
	ModeSelect,

	MaxValue,
	Default
}

/// <summary>
/// Ann to Numi are cast onto CHARACTER, so they keep its order. KA is the same slot as Ann.
/// </summary>
public enum USER_SELCTED_CHARCTER{
	Ann,
	Wayne,
	Lita,
	Numi,

	MaxValue,
	Default,

	KA = Ann
}

/// <summary>
/// Cast to RHRandomHandler's DIFFICULT_LEVEL by value, so Shuffle lands on its first shuffle set.
/// </summary>
public enum LEVEL_OF_DIFFICULTY{
	Easy,
	Normal,
	Hard,
	Shuffle,

	MaxValue,
	Default
}

/// <summary>
/// Indexes the judge timing offsets and animations, PERFECT first.
/// </summary>
public enum JUDGE_TYPE{
	PERFECT,
	GREAT,
	GOOD,
	BAD,
	MISS,
}

/// <summary>
/// Scene numbers are cast to it, so INTRO is 0 and CUT_SCENEn is n; the value also indexes the
/// sequence animation arrays.
/// </summary>
public enum SEQUENCE{
	INTRO,
	CUT_SCENE1,
	CUT_SCENE2,
	CUT_SCENE3,
	CUT_SCENE4,
	CLEAR,
	RETIRE,
	BOSS_INTRO,
	BOSS_DIALOGUE,
	InGameUI_IN,
	InGameUI_OUT,
	SceneStarted,
}

public enum NOTE_TYPE{
	NONE,
	TOUCH,
	ITEM,
}

/// <summary>
/// Medals rise with the value; rewards are counted down from the new medal to the old one.
/// </summary>
public enum TRACK_ACHIEVEMENT{
	None,
	Bronze,
	Silver,
	Gold,
}

public enum MANAGER{
	MISS_RABBIT,
	BURNING_HEART,
	SHOEGUN,
	GALAXY_STAR,
}

public enum STAGE_STATE{
	Stage1,
	Stage2,
	Stage3,
	Stage4,
	Stage5,

	Default,
}

/// <summary>
/// The lobby's stage widgets cast a bool to it (false is Lock). The lock state the game answers
/// is Melmemex.Info.STAGE_LOCK_STATE.
/// </summary>
public enum STAGE_LOCK_STATE{
	Lock,
	UnLock,
}

public enum ONAIR_STATE{
	OnAir,
	OffAir,
}

/// <summary>
/// Indexes the five best scores of a ranking level.
/// </summary>
public enum RANKING_TOP5{
	first,
	second,
	third,
	fourth,
	fifth,
}

public enum STORYMODE_MISSION_ORDER{
	Mission1,
	Mission2,
	Mission3,
}

public enum IN_GAME_UI_STATE{
	Playing,
	Pause,
	Popup,
	Count,
}

public enum LOAD_STATES{
	LoadStart = 0,
	LoadFinished
}

public enum ITEM{
	RECOVERY,
	REVIVAL,
	RANDOM,
	COMBO_DEFENCE,
	COMBO_START,
	FEVER_COMBO,
	FEVER_UP,
	FEVER_START,
}

public enum PAYMENT_TYPE{
	COIN,
}

/// <summary>
/// Names equal the ids of the notice strings. Values above 1000 are rewards; the notices are
/// sorted by value, so plain notices show before rewards.
/// </summary>
public enum NOTICE_MESSAGE{
	Default = 0,
	offline,
	ItemStackOver,
	LP_completed,
	requestReview,
	channelOpened_2,
	channelOpened_3,
	channelOpened_4,
	characterOpened_Wayne,
	characterOpened_Lita,
	characterOpened_Numi,
	practiceMode_AnnOpened,
	practiceMode_WayneOpened,
	practiceMode_LitaOpened,
	practiceMode_NumiOpened,
	rankingModeOpened,
	StoryModeClear,
	allClear_practiceMode,
	allAchievementClear,

	Get_Item = 1001,
	Get_Coin,
	Get_LP,
	medalReward_Bronze,
	medalReward_Silver,
	medalReward_Gold,
	premiumPack_1,
	premiumPack_2,
	premiumPack_3,
}

/// <summary>
/// Names equal the ids of the question strings.
/// </summary>
public enum QUESTION_MESSAGE_TYPE{
	notEnough_coin,
	notEnough_LP,
	purchase_channel_2,
	purchase_channel_3,
	purchase_channel_4,
	purchase_stage,
	purchase_coin,
	purchase_LP,
	premiumPack_guide,
	quitPlay,
	versionUp_must,
	dataDown_must,
}

public enum SYSTEM_MESSAGE{
}

/// <summary>
/// Names equal the device language names and the GameProperties tags.
/// </summary>
public enum SYSTEM_LANGUAGE{
	Korean,
	English,
	Japanese,
	Taiwan,

	Default,
}

public enum LABEL_TYPE{
	commons,
	DialogSpeaker,
	DialogString,
	LoadingTip,
	EpisodeAchievement,
	EpisodeAchievementResult,
	MessagePopup,
	MessageReward,
	MessageMiniPopup,
}

/// <summary>
/// Names equal the attribute names of songInfo.xml.
/// </summary>
public enum SONG_INFO_TAGS{
	title,
	noteFileName,
	soundFileName,
	id,
	backGround,
	bpm,
	level,
	bossStage,
	hiddenSong,
}

public enum LEADERBOARD_NAME{
	RankingMode,
}

public enum PopupType{
	ChannelOpen,
	StageOpen,
	G6Temp,
}

public enum PopupContentType{
	SystemNotice,
	PurchaseWithLP,
}

public enum PopupResult{
	Ok,
	Buy,
	Cancle,
	Close,
	CloseOutSide,
	Back,
}

public delegate void StateChangeEvent(GAME_STATE state);

public delegate void GameLogicFunction(RH_GameLogic logic);
