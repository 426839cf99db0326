using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Characters.Levels
{
    /// <summary>
    /// Universal, user interface character level interface
    /// </summary>
    public interface IUICharacterLevel : IUIRefreshable
    {
        /// <summary>
        /// Gets/Sets character level
        /// </summary>
        ICharacterLevel CharacterLevel { get; set; }
    }
}
