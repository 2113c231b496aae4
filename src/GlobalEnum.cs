/*
 * Shared enums, a callback type and two small structs used across the game. Most enums end with
 * MaxValue, which equals the count of real entries, followed by Default as an out-of-range marker,
 * so loops can run from 0 up to MaxValue. Values are positional unless given explicitly, so
 * inserting or reordering entries shifts every later number.
 */
using System.Xml.Serialization; 

using UnityEngine;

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
