namespace Belvinia
{
    /// <summary>
    /// The Playlive server instances a build can talk to. <see cref="Settings"/> keeps a base URI, a fallback URI and an
    /// application ID for each; <see cref="Settings.CurrentServerInstanceType"/> picks the one in use.
    /// </summary>
    public enum ServerInstanceTypes
    {
        Production
    }
}
