/*
 * Reads one rarity row: its order (0 when missing), the rarity constant matched from the row Id,
 * and the metal constant matched from the metal field.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Backend.Rarities
{
    public class BackendRarity : BackendEntity, IRarity
    {
        private const string PROPERTY_KEY_FOR_ORDER = "order";
        private const string PROPERTY_KEY_FOR_METAL = "metal";

        public BackendRarity(IDictionary<string, object> source) : base(source)
        {
            this.Order = BackendHelpers.GetIntSafely(source, PROPERTY_KEY_FOR_ORDER) ?? 0;
            this.Rarity = ConstantsRarities.GetRarityById(this.Id);
            // The metal comes from its own column, not from the Id, so several rarities can map to
            // the same metal.
            this.Metal = ConstantsRarities.GetMetalById(BackendHelpers.GetStringSafely(source, PROPERTY_KEY_FOR_METAL));
        }

        public int Order { get; private set; }

        public ConstantsRarities.Rarities Rarity { get; private set; }

        public ConstantsRarities.Metals Metal { get; private set; }
    }
}
