/*
 * Initializable set of float camera tuning values covering speeds, movement limits, and the
 * default size with its minimum and maximum bounds.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Search
{
    public interface IBackendCameraSettings :
        IInitializable
    {
        float DragSpeed { get; }
        float MoveSpeed { get; }
        float ZoomSpeed { get; }
        float MoveStrength { get; }
        float MoveSpeedLimit { get; }
        float CameraDefaultSize { get; }
        float CameraMinSize { get; }
        float CameraMaxSize { get; }
    }
}
