/*
 * String constants naming achievement and leaderboard identifiers, read by other code through the
 * static class name without any instance.
 */
using UnityEngine;

public static class GPGSIds
{
    public const string achievement_5 = "YOUR_ACHIEVEMENT_5_ID";
    public const string leaderboard_ = "YOUR_LEADERBOARD_ID";
    public const string achievement_1 = "YOUR_ACHIEVEMENT_1_ID";
    public const string achievement_2 = "YOUR_ACHIEVEMENT_2_ID";
    public const string achievement_3 = "YOUR_ACHIEVEMENT_3_ID";
    public const string achievement_4 = "YOUR_ACHIEVEMENT_4_ID";
}
