/*
 * Runs the item wait-time page: on load it checks the Scanning permission, fills Waittime and sets
 * the tooltip, and the markup can call IsHistoryEnabled for each configuration name. WaitInfo is
 * read when the page object is created, before Page_Load runs.
 */
using System.Linq;

public partial class Scanning_Itemwaittime_Default : LS.NoViewStatePage
{
    public System.Data.DataTable Waittime;
    public string Tooltip;

    public System.Collections.Generic.List<LS.Models.WaitTime.WaitTime> WaitInfo = LS.CF.ItemWaittime.WaitTimeInfo;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Scanning);
        LS.CF.ItemWaittime.Load(ref Waittime);

        Tooltip = "Scanned item intervals determine how often specific data is rescanned when a scan takes place.";
    }

    public bool IsHistoryEnabled(string cfgName)
    {
        var typesWithoutTracking = new[]{
                                            LS.Enums.WaitTimeType.OPTIONALFEATURE.ToString().ToUpper(),
                                            LS.Enums.WaitTimeType.OTHER.ToString().ToUpper(),
                                            LS.Enums.WaitTimeType.SCCMCOMPUTERSYSTEM.ToString().ToUpper()
                                        };

        // Names match ignoring case; SingleOrDefault throws if two entries match that way, and a
        // null cfgName throws.
        var wait = WaitInfo.SingleOrDefault(x => x.CfgName.ToLowerInvariant() == cfgName.ToLowerInvariant());

        return wait != null && wait.TrackChangesEnabled &&
               !typesWithoutTracking.Contains(cfgName, System.StringComparer.InvariantCultureIgnoreCase);
    }
}
