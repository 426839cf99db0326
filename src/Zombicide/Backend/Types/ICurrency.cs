/*
 * A currency that can be counted, added, exchanged and traded, with a currency group and a rarity.
 */
using Selrolor.Zombicide.Constants;
using System.ComponentModel;

namespace Selrolor.Zombicide.Backend.Types
{
    public interface ICurrency :
        ICountable,
        IAddable,
        IExchangable,
        INotifyPropertyChanged,
        ITradable
    {
        ConstantsCurrencies.Group Group { get; }
        IRarity Rarity { get; }
    }
}
