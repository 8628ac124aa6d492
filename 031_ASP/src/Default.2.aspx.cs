/*
 * Page class holding a menu item field and a flag computed from a stored query about scan servers.
 */
using LS;
using LS.Controller;
using LS.CustomControls;
using LS.Models;
using LS.Utility.Extensions;
using Miletra.FeatureToggles;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class configuration_LinkWithCloudSite_Default : Page
{
    public LsMenuItems MenuItem;
    /// <summary>
    /// An empty result yields false from FirstOrDefault, so negation makes the flag true.
    /// </summary>
    public bool HasNoConfigOrHasSingleScanServer => !Connection.Query<bool>(
            Queries.Get("CloudConfigUpsertEvent/HasMoreThanOneScanServer"))
        .FirstOrDefault();
}
