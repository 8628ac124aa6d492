namespace LS.DAL
{
    /// <summary>The scanning targets' data access, handed to rescan.aspx's work (LS.WS.Rescan) with the asset logic; its queries come with
    /// the pages that run them.</summary>
    public class ScanningTargetRepository
    {
    }
}
