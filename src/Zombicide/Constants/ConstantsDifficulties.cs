/*
 * Difficulty levels, with undefined first so it is the default value.
 */
namespace Selrolor.Zombicide.Constants
{
    public static class ConstantsDifficulties
    {
        public enum Difficulty { undefined, normal, hard, nightmare }
    }
}
