using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Types
{
    /// <summary>
    /// Static character information. <see cref="Selrolor.Zombicide.Backend.Types.ICharacter"/> for more info.
    /// </summary>
    public interface ICharacterStaticInfo :
        IEntity,
        IId,
        IProperties
    {
        string Description { get; }
        string Features { get; }
        Gender Gender { get; }
        string Name { get; }
        string Nickname { get; }

        /// <summary>
        /// The character belongs to the class
        /// </summary>
        IClass Class { get; }

        string Quote { get; }

        /// <summary>
        /// The character belongs to the rarity
        /// </summary>
        IRarity Rarity { get; }

        /// <summary>
        /// IsPaid and IapId together describe in-app purchase data.
        /// </summary>
        bool IsPaid { get; }

        string IapId { get; }

        /// <summary>
        /// The playable flag and IsPlayRealReward are separate flags that can differ.
        /// </summary>
        bool IsPlayable { get; }

        bool IsPlayRealReward { get; }
    }
}
