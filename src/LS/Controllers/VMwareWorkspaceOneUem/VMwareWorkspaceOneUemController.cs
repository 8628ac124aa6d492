namespace LS.Controllers.VMwareWorkspaceOneUem
{
    /// <summary>One asset source's logic over its repositories, handed to AssetController (the user page's General tab builds it).</summary>
    public class VMwareWorkspaceOneUemController
    {

        public VMwareWorkspaceOneUemController() { }

        public VMwareWorkspaceOneUemController(LS.DAL.VMwareWorkspaceOneUem.VMwareWorkspaceOneUemRepository repository) { }
    }
}
