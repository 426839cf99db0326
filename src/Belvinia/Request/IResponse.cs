/*
 * Read-only view of an HTTP reply: its body as bytes, text or a Unity texture, plus the status,
 * headers and arrival state.
 */
namespace Belvinia.Request
{
    using System;

    public interface IResponse
    {
        byte[] Body { get; }

        string BodyAsText { get; }

        UnityEngine.Texture2D BodyAsImage { get; }

        UInt32 StatusCode { get; }

        HeaderCollection Headers { get; }

        bool IsReceived { get; }
    }
}
