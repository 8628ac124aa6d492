/*
 * Checks the ViewReportFilter permission and browser support, then loads the edit-report view
 * model. When the model carries a query builder id, that one QueryBuilder is attached to every
 * builder control, so they all show and edit the same query. The handler virtual directory is then
 * set from the path prefix.
 */
using System;
using System.Web;
using ActiveQueryBuilder.Core;
using ActiveQueryBuilder.Web.Server.Handlers;

public partial class qbtest : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    public LS.Models.ViewModels.EditReportViewModel ViewModel;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewReportFilter);
        LS.General.UnsupportedBrowserRedirect();

        ViewModel = LS.WS.EditReport.Load();

        if (!string.IsNullOrEmpty(ViewModel.QbId))
        {
            QueryBuilderControl1.QueryBuilder = ViewModel.QueryBuilder;
            ObjectTreeView1.QueryBuilder = ViewModel.QueryBuilder;
            Canvas1.QueryBuilder = ViewModel.QueryBuilder;
            Grid1.QueryBuilder = ViewModel.QueryBuilder;
            SubQueryNavigationBar1.QueryBuilder = ViewModel.QueryBuilder;
            SqlEditor1.QueryBuilder = ViewModel.QueryBuilder;
            StatusBar1.QueryBuilder = ViewModel.QueryBuilder;

            // Enables descriptions popup tooltips for every item on Query Builder metadata structure
            ObjectTreeView1.ShowDescriptionInTooltip = true;

            // Expands every metadata type except Server nodes by default, because ANDing with the
            // complement clears only the Server flag.
            ObjectTreeView1.DefaultExpandMetadataType = MetadataType.All & ~MetadataType.Server;
            ObjectTreeView1.DefaultExpandFolderNodes = true;
        }

        var pp = LS.General.PathPrefix();
        if (pp.Length > 1)
        {
            // Strips a leading slash, so "/app/" becomes "app/". A prefix of length one or less,
            // such as "/", leaves the virtual directory unset.
            BaseHandler.VirtualDirectory = pp[0] == '/' ? pp.Substring(1) : pp;
        }
    }

    protected void Page_UnLoad(object sender, System.EventArgs e)
    {

    }
}
