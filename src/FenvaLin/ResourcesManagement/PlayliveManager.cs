using System;
using Selrolor.Resources;

namespace FenvaLin.ResourcesManagement
{
    /// <summary>
    /// Link between the resources management and the Playlive resources
    /// </summary>
    public class PlayliveManager : Singleton<PlayliveManager>
    {
        /// <summary>
        /// Gets or sets the initializer of the Playlive resources the files come from
        /// </summary>
        public static ResourcesInitializer ResourcesInitializer { get; set; }

        /// <summary>
        /// Raised when a file does not fit on the device (size of the file, free space)
        /// </summary>
        public event Action<ulong, ulong> OnNoFreeSpaceOnDevice;
    }
}
