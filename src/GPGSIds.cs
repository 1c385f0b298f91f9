// This file is auto-generated. Order will be lost!
public static class GPGSIds {
	public const string event_vip_member = "YOUR_EVENT_VIP_MEMBER_ID";
	public const string leaderboard_highest_level_reached = "YOUR_LEADERBOARD_HIGHEST_LEVEL_REACHED_ID";
	/// <summary>
	/// The level achievements are keyed at 10, 25, 50, 75 and 100, declared out of numeric order;
	/// callers reference each one by name, so the order carries no meaning.
	/// </summary>
	public const string achievement_level_25 = "YOUR_ACHIEVEMENT_LEVEL_25_ID";
	public const string achievement_level_10 = "YOUR_ACHIEVEMENT_LEVEL_10_ID";
	public const string achievement_level_100 = "YOUR_ACHIEVEMENT_LEVEL_100_ID";
	/// <summary>
	/// The play-count achievements are keyed at 25, 100 and 500 games.
	/// </summary>
	public const string achievement_play_500 = "YOUR_ACHIEVEMENT_PLAY_500_ID";
	public const string achievement_level_75 = "YOUR_ACHIEVEMENT_LEVEL_75_ID";
	public const string achievement_play_100 = "YOUR_ACHIEVEMENT_PLAY_100_ID";
	public const string achievement_play_25 = "YOUR_ACHIEVEMENT_PLAY_25_ID";
	public const string achievement_level_50 = "YOUR_ACHIEVEMENT_LEVEL_50_ID";
}
