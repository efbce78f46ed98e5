/// <summary>
/// Game state shared by every scene: the selected hero, the mode, the level and the soul strike levels.
/// </summary>
public static class WarcherGame {

	public const int ARCHER = 1;
	public const int WIZARD = 2;
	public const int KNIGHT = 3;
	public const int SLAYER = 4;
	public static int characterSelected = ARCHER;

	public const int STORY_MODE = 1;
	public const int ARCADE_MODE = 2;
	public const int BOSS_RUSH_MODE = 3;
	public const int BALLOONS_MODE = 4;
	public const int TARGET_MODE = 5;
	public static int currentMode = STORY_MODE;

	public const int LEVEL_1 = 1;
	public static int currentLevel = LEVEL_1;
	public static bool showAnimIntro;

	// Soul strike levels: 0 until the first full bar, capped by the max that unlocks raise.
	public static int ARCHER_SS_LEVEL;
	public static int WIZARD_SS_LEVEL;
	public static int KNIGHT_SS_LEVEL;
	public static int SLAYER_SS_LEVEL;
	public static int ARCHER_SS_MAX_LEVEL = 1;
	public static int WIZARD_SS_MAX_LEVEL = 1;
	public static int KNIGHT_SS_MAX_LEVEL = 1;
	public static int SLAYER_SS_MAX_LEVEL = 1;
}
