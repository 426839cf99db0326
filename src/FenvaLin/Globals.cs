namespace FenvaLin
{
    public static class Globals
    {
        // When false, the downloaders finish at once.
        public static bool NEED_TO_CHECK_FOR_DOWNLOAD_STATIC_DATA = true;
    }
}
