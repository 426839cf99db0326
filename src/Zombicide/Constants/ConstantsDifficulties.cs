namespace Selrolor.Zombicide.Constants
{
    /// <summary>
    /// Constants and enums related to the difficulties of missions.
    /// </summary>
    public static class ConstantsDifficulties
    {
        public enum Difficulty { undefined, normal, hard, nightmare }
    }
}
