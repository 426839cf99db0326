using Selrolor.Zombicide.Backend.Types;
using System;

namespace Selrolor.Zombicide.UI
{
    /// <summary>
    /// Universal, user interface characters list interface
    /// </summary>
    public interface IUICharactersList : IUIRefreshable, IDisposable
    {
        /// <summary>
        /// Gets/Sets the characters list
        /// </summary>
        ICharacter[] Characters { get; set; }
    }
}
