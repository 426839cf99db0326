/// <summary>
/// Four danger levels ordered by value, from Blue at 0 to Red at 3.
/// </summary>
public enum DangerLevel
{
    Blue = 0,
    Yellow = 1,
    Orange = 2,
    Red = 3
}
