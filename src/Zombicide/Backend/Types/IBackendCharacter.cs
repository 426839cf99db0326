/*
 * A buyable, tradable character that exposes the currency used to buy it and flags for being in
 * the inventory and being a team member.
 */
using System.ComponentModel;

namespace Selrolor.Zombicide.Backend.Types
{
    public interface IBackendCharacter :
        ICharacter,
        IBuyable,
        IEntity,
        ITradable,
        INotifyPropertyChanged
    {
        /// <summary>
        /// Currency, which used to buy character
        /// </summary>
        ICurrency Currency { get; }
        
        bool IsInInventory { get; }
        bool IsTeamMember { get; }
    }
}
