using UnityEngine;

namespace SRDebugger.Services
{
    /// <summary>
    /// Enables SRDebugger to resolve the camera it should render to.
    /// </summary>
    /// <remarks>
    /// If the resolver is disabled or fails confirm the SRDebugger is using the expected layer.
    /// </remarks>
    public interface IDebugCameraService
    {
        /// <summary>
        /// The camera to render to.
        /// </summary>
        Camera Camera { get; }
    }
}
