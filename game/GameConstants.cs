/// <summary>
/// Game state shared by the scripts across screens and levels.
/// </summary>
public static class GameConstants {
	// 1-based: level 1 is the first.
	public static int levelNo = 1;
	public static bool isGamePaused, isGameOver, isSlowMotionBullet, isAttacked;
	public static string SelectedWeaponName;
	public static int SelectedWeaponPoints, SelectedWeaponKillPower;
	public static int totalCash, rank;
	// 1 makes SceneSwitcher open level selection on its start; it resets it to 0.
	public static int Action;
	// Index of the gun to show as recommended in the weapon shop; -1 means none.
	public static int recommendedWeapon = -1;
	// 1 to 3 picks RecomendedGunScript's sprite; 0 shows none.
	public static int recomendedGunNumber;
	// The objective that TextAnimation types.
	public static string currentObjectiveText = "";
}
