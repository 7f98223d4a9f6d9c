/// <summary>
/// The levels as a new player finds them: level 1 open, the rest locked. Each read gives new Level
/// objects, so the defaults never carry a player's progress.
/// </summary>
public static class LevelList
{
    public static Level[] levelsList
    {
        get
        {
            return new Level[] {
                new Level(1, 10f, "leaderboard_level_1", LevelStates.ACTIVE),
                new Level(2, 12f, "leaderboard_level_2"),
                new Level(3, 14f, "leaderboard_level_3"),
                new Level(4, 16f, "leaderboard_level_4"),
                new Level(5, 18f, "leaderboard_level_5"),
                new Level(6, 20f, "leaderboard_level_6"),
                new Level(7, 22f, "leaderboard_level_7"),
                new Level(8, 24f, "leaderboard_level_8"),
                new Level(9, 26f, "leaderboard_level_9")
            };
        }
    }
}
