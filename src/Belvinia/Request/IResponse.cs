namespace Belvinia.Request
{
    using System;

    /// <summary>
    /// The reply to an <see cref="IRequest"/>.
    /// </summary>
    public interface IResponse
    {
        byte[] Body { get; }

        string BodyAsText { get; }

        UnityEngine.Texture2D BodyAsImage { get; }

        UInt32 StatusCode { get; }

        HeaderCollection Headers { get; }

        /// <summary>True when a reply came from the server.</summary>
        bool IsReceived { get; }
    }
}
