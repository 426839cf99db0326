using System;
using Selrolor.Resources;

namespace FenvaLin.ResourcesManagement
{
    public class PlayliveManager : Singleton<PlayliveManager>
    {
        public static ResourcesInitializer ResourcesInitializer { get; set; }

        // Arguments: the size of the file, the free space.
        public event Action<ulong, ulong> OnNoFreeSpaceOnDevice;
    }
}
