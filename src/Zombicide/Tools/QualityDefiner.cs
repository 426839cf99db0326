namespace Selrolor.Zombicide.Tools
{
    /// <summary>
    /// Defines whether the device runs the costly user interface effects (windows animations, lock layer fading)
    /// </summary>
    public static class QualityDefiner
    {
        private static readonly bool isHighQuality = true;

        /// <summary>
        /// True when the costly effects are played; when false they are skipped and their end is applied at once
        /// </summary>
        public static bool IsHighQuality
        {
            get { return QualityDefiner.isHighQuality; }
        }
    }
}
