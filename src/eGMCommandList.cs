/// <summary>
/// GM command handlers; each value is the Index of its row in the gm_command table.
/// </summary>
public enum eGMCommandList
{
    GameReset = 1,
    Money = 2,
    Level = 3,
    Cash = 4,
    Stage = 5,
    LevelPack = 6,
    Population = 7,
    SpaceShip = 8,
    Heart = 9,
}
