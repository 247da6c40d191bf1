/// <summary>
/// Holds string constants naming seven chapter-clear achievements and one level-completion
/// leaderboard; because they are const, callers compile their values in and must be rebuilt when
/// one changes.
/// </summary>
public static class GPGSIds
{
    /// <summary>
    /// The constants are not declared in chapter order, so refer to each one by name.
    /// </summary>
    public const string achievement_chapter_2_clear = "ACHIEVEMENT_CHAPTER_2_CLEAR_ID";
    public const string achievement_chapter_5_clear = "ACHIEVEMENT_CHAPTER_5_CLEAR_ID";
    public const string achievement_chapter_1_clear = "ACHIEVEMENT_CHAPTER_1_CLEAR_ID";
    public const string leaderboard_completelevels = "LEADERBOARD_COMPLETELEVELS_ID";
    public const string achievement_chapter_4_clear = "ACHIEVEMENT_CHAPTER_4_CLEAR_ID";
    public const string achievement_chapter_3_clear = "ACHIEVEMENT_CHAPTER_3_CLEAR_ID";
    public const string achievement_chapter_7_clear = "ACHIEVEMENT_CHAPTER_7_CLEAR_ID";
    public const string achievement_chapter_6_clear = "ACHIEVEMENT_CHAPTER_6_CLEAR_ID";
}
