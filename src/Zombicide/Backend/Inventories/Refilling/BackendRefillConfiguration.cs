/*
 * Refill settings read from a catalog item's produces or autorefill block. IsRefillable needs the
 * Energy or Producer type, a positive count and interval, and a produced label. ProductionType
 * simply mirrors RefillType.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Refilling
{
    public struct BackendRefillConfiguration
    {
        public BackendRefillType RefillType;

        public string ProducedLabel;

        public int ProductionCount;

        // In seconds.
        public int ProductionInterval;

        public int ProductionLimit;

        public BackendRefillType ProductionType
        {
            get { return this.RefillType; }
        }

        public bool IsRefillable
        {
            get
            {
                return (this.RefillType == BackendRefillType.Energy || this.RefillType == BackendRefillType.Producer)
                    && this.ProductionCount > 0 && this.ProductionInterval > 0 && !string.IsNullOrEmpty(this.ProducedLabel);
            }
        }
    }
}
