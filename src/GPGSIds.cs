/// <summary>
/// String constants for achievement and leaderboard IDs, one per achievement or leaderboard name.
/// Because they are const, each value is copied into every use site at compile time, so a changed
/// ID takes effect only after the dependent code is rebuilt. No member refers to another, so their
/// order carries no meaning.
/// </summary>
public static class GPGSIds
{
    public const string achievement_7_combo = "YOUR_ACHIEVEMENT_7_COMBO_ID";
    public const string achievement_3000000_gold = "YOUR_ACHIEVEMENT_3000000_GOLD_ID";
    public const string leaderboard_stage = "YOUR_LEADERBOARD_STAGE_ID";
    public const string leaderboard_level = "YOUR_LEADERBOARD_LEVEL_ID";
    public const string achievement_3000000_population = "YOUR_ACHIEVEMENT_3000000_POPULATION_ID";
    public const string achievement_3_combo = "YOUR_ACHIEVEMENT_3_COMBO_ID";
    public const string achievement_10_level = "YOUR_ACHIEVEMENT_10_LEVEL_ID";
    public const string achievement_treasure_box = "YOUR_ACHIEVEMENT_TREASURE_BOX_ID";
    public const string achievement_party_time = "YOUR_ACHIEVEMENT_PARTY_TIME_ID";
    public const string achievement_9_combo = "YOUR_ACHIEVEMENT_9_COMBO_ID";
    public const string achievement_100_moves = "YOUR_ACHIEVEMENT_100_MOVES_ID";
    public const string achievement_5_combo = "YOUR_ACHIEVEMENT_5_COMBO_ID";
    public const string leaderboard_spaceship = "YOUR_LEADERBOARD_SPACESHIP_ID";
    public const string leaderboard_population = "YOUR_LEADERBOARD_POPULATION_ID";

}
