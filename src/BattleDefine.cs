/// <summary>
/// Static holder for one shared integer constant, BATTLE_LOG_MAX_COUNT, set to 50.
/// </summary>
public static class BattleDefine
{
    public const int BATTLE_LOG_MAX_COUNT = 50;
}
