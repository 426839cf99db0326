namespace Selrolor.Zombicide.Backend.Inventories.Refilling
{
    /// <summary>
    /// How an item of the catalog refills: an energy-like item refills itself ("autorefill" of its content), a producer
    /// produces another item ("produces" of its content); both by <see cref="ProductionCount"/> every
    /// <see cref="ProductionInterval"/> seconds, up to <see cref="ProductionLimit"/>.
    /// </summary>
    public struct BackendRefillConfiguration
    {
        public BackendRefillType RefillType;

        /// <summary>
        /// Label of the item refilled or produced.
        /// </summary>
        public string ProducedLabel;

        /// <summary>
        /// Count refilled or produced every interval.
        /// </summary>
        public int ProductionCount;

        /// <summary>
        /// Interval of the refilling, in seconds.
        /// </summary>
        public int ProductionInterval;

        /// <summary>
        /// Most items refilled (the count of an energy-like item) or produced and not collected yet (a producer).
        /// </summary>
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
