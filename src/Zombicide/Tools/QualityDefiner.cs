namespace Selrolor.Zombicide.Tools
{
    public static class QualityDefiner
    {
        private static readonly bool isHighQuality = true;

        // When false, the costly UI effects (window animations, lock layer fading) are skipped and their end applied at once
        public static bool IsHighQuality
        {
            get { return QualityDefiner.isHighQuality; }
        }
    }
}
