/// <summary>
/// Danger level of a board game: it rises with the experience the survivors gain and unlocks their skills
/// </summary>
public enum DangerLevel
{
    Blue = 0,
    Yellow = 1,
    Orange = 2,
    Red = 3
}
