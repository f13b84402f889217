/// <summary>
/// Per-level data of the level selection.
/// </summary>
public static class LevelSelection {
	// Time limit in seconds of levels 1 to 12 (index levelNo-1); the same for all.
	public static int[] timeSeconds = {120,120,120,120,120,120,120,120,120,120,120,120};
}
