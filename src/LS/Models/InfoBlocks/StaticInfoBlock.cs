namespace LS.Models.InfoBlocks
{
    /// <summary>Help blocks with a fixed id, shown through InfoBlock.aspx?static=id.</summary>
    public class StaticInfoBlock
    {
        public int InfoBlockId { get; }

        private StaticInfoBlock(int id) { InfoBlockId = id; }

        public static readonly StaticInfoBlock MigratingToNetworkDiscovery = new StaticInfoBlock(1);
        public static readonly StaticInfoBlock RiskInsightsDashboard = new StaticInfoBlock(2);
        public static readonly StaticInfoBlock CdrScanningInProgress = new StaticInfoBlock(3);
    }
}
