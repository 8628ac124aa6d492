namespace LS.DAL.VMwareWorkspaceOneUem
{
    /// <summary>Data access of the Workspace ONE UEM asset source, handed to VMwareWorkspaceOneUemController (the asset page's
    /// network section builds it); its queries come with the pages that run them.</summary>
    public class VMwareWorkspaceOneUemRepository
    {
    }
}
