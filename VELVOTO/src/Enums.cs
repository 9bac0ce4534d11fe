/// <summary>
/// Defines the enums shared across the game for sounds, characters, difficulty, level and screen
/// types, audio picking, failures, boss phases and locked content. Several start with an Unknown or
/// None member at 0, which is the value an unassigned field holds.
/// </summary>
[System.Serializable]
public enum EStandartSounds
{
    /// <summary>
    /// Zero is the default for an unassigned serialized field, so None means no sound.
    /// </summary>
    None = 0,

    // Shared
    ButtonBack = 1,
    ButtonOk = 2,
    ButtonSettings = 3,
    ButtonPlay = 4,
    LoadingMap = 5,
    Map = 6,

    // Game-Play (Level)

    Explosion = 7,
    SlowMoStart = 8,
    CollectToken = 9,
    PlayerStun = 10,
    AreaStart = 11,
    AreaClear = 12
}

[System.Serializable]
public enum Character
{
    /// <summary>
    /// An unset Character field reads as Unknown because it is 0.
    /// </summary>
    Unknown = 0,
    HeroGuy = 1,
    SpaceMan = 2,
    Cougar = 3
}

public enum Difficulty
{
    EASY = 0,
    NORMAL = 1,
    HARD = 2
}

public enum ELevelScreenType
{
	Unknown = 0,
	WarRoom = 1,
	Gameplay = 2
}

public enum ELockedContentType
{
    Generic = 0,
    Viewer = 1
}

public enum ELevelType
{
	GAMEPLAY = 0,
	BOSS = 1,
    TUTORIAL = 2,
    SECRET = 3
}

public enum ScreenType
{
	/// <summary>
	/// Explicit values keep each screen's number fixed even if members are reordered.
	/// </summary>
	IntroScreen 		= 0,
	MainMenuScreen 		= 1,
	SettingsScreen 		= 2,
	ScanScreen 			= 3,
	WarRoom 			= 4,
	FacebookScreen		= 5,
	NYC					= 6,
	BaseLevel			= 7,
}

public enum PanelOrder
{
	Background		= 0,
	Normal			= 1,
	Foreground		= 2,
}

public enum ECharacterBios
{
	Unknown = 0,
	CaptainAmerica = 1,
	WinterSoldier = 2,
	ScarletWitch = 3,
	Falcon = 4,
	IronMan = 5,
	BlackPanther = 6,
	BlackWidow = 7,
	WarMachine = 8
}

public enum GameplayStates
{
    /// <summary>
    /// No explicit values, so these count from 0 in order: Intro is 0 and Outro is 5.
    /// </summary>
    Intro,
    Action_1,
    Action_2,
    Action_3,
    Action_4,
    Outro
}

public enum ESlashType
{
    Unknown,
    Left,
    Right,
    Center
}

public enum AudioSubItemType
{
    Clip,
    Item
}

public enum AudioPickSubItemMode
{
    /// <summary>
    /// Implicit values follow declaration order, so inserting a member shifts every number after
    /// it.
    /// </summary>
    Disabled                    ,
    Random                      ,
    RandomNotSameTwice          ,
    Sequence                    ,
    SequenceWithRandomStart     ,
    AllSimultaneously           ,
    TwoSimultaneously           ,
    StartLoopSequenceWithFirst  ,
    RandomNotSameTwiceOddsEvens
}

public enum FailureReason
{
    OVERRUN,
    OUT_OF_TIME,
    RESTART,
    UNKNOWN
}

public enum EHeroGuyShiledStatus
{
    Ready,
    FlyingToTarget,
    ReturningBack
}

public enum BossPhases
{
    PhaseOne,
    PhaseTwo,
    PhaseThree
}

public enum ESuperMeterState
{
    Unknown,
    Hidden,
    Showing,
    Using
}

public enum ELockedSecretLevelType
{
    HeroGuy,
    SpaceMan,
    Cougar
}
