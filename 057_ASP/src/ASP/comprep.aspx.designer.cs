namespace ASP {
    
    
    /// <summary>
    /// comprep class.
    /// </summary>
    /// <remarks>
    /// Auto-generated partial class.
    /// This type extends from the System.Web.UI.Page class.
    /// </remarks>
    public partial class comprep_aspx {
    }
}
