namespace Selrolor.Zombicide.Backend
{
    public enum StorageState
    {
        Unavaliable,

        // No data, or data of another storage.
        Invalid,

        Avaliable,
    }
}
