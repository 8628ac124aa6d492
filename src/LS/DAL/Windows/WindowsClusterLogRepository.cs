namespace LS.DAL.Windows
{
    /// <summary>Data access of one asset source, handed to AssetController (the user page's General tab builds it); its queries come with the pages that run them.</summary>
    public class WindowsClusterLogRepository
    {
    }
}
