public enum Sounds
{
    EAT,
    BOUNCE,
    PUNCH,
    GAME_OVER,
    LEVEL_COMPLETE,
    CLICK
}
