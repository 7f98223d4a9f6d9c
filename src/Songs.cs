/// <summary>
/// NONE comes first: it is the song playing before any other.
/// </summary>
public enum Songs
{
    NONE,
    MAIN_THEME,
    LEVELS_THEME
}
