public partial class Scanning_Itemwaittime_ItemwaitTimeActions : LS.NoViewStatePage
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Scanning);
        // The Scanning permission is checked before this page's sender and event arguments go to
        // the shared actions loader.
        LS.CF.ItemwaitTimeActions.Load(sender, e);
    }
}
