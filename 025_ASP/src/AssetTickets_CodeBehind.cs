/*
 * Lists the helpdesk tickets linked to the asset named by the AssetID request value and stores
 * them in DsTickets for the markup. HelpdeskActions.GetTeamLimitation returns an array whose first
 * item is a SQL fragment and whose second is the parameter list for that fragment. The page adds
 * the current agent id, user id and asset id to that list. The fragment is appended to the WHERE
 * clause only when the user lacks the SearchCase permission.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.SQL_Server;
using LS.WS;
using Enums = LS.Enums;



public partial class AssetTickets:LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Enums.Permission.ViewAssetInformation);
        var context = HttpContext.Current;

        // A user who is not an agent gets the fixed value -5, so @agentid is always bound.
        var agentid = LS.User.Current().IsAgent() ? LS.User.Current().AgentId.ToString() : "-5";
        var userid = LS.User.Current().UserId.ToString();
        // True when the user may not search all cases; only then does the team limitation clause
        // restrict the result.
        var relatedissuesAgentlimit = !LS.User.Current().IsInRole(Enums.Permission.SearchCase);

        // limitedfor is passed by ref, so GetTeamLimitation can both read it and change it.
        int limitedfor = (int)AgentProcesses.Related;
        var limitobject = HelpdeskActions.GetTeamLimitation(ref limitedfor);

        // The list returned in item 1 is extended in place, so the page's own parameters are sent
        // together with those the limitation fragment needs.
        List<IDbDataParameter> parameters = (List<IDbDataParameter>)limitobject[1];
        parameters.Add(DB.NewDBParameter("@agentid", agentid));
        parameters.Add(DB.NewDBParameter("@userid", userid));
        // The asset id is bound as a parameter and compared only through @p1 in the WHERE clause.
        parameters.Add(DB.NewDBParameter("@p1", context.Request["AssetID"]));

        // The joins are nested: the tblAssets ON clause closes first, and then htblusers is joined
        // on the ticket's fromuserid. tblADusers and htblticketteam are outer joins, so tickets
        // with no matching AD user or team row still appear. No selected column comes from
        // htblticketteam.
        DsTickets = DB.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.subject, htblusers.name, htblusers.username AS hdusername, htblusers.userdomain AS hduserdomain, tblADusers.Username, tblADusers.Userdomain, htblticket.date,
                                        htblticketstates.statename, htblticketstates.color, htbltickettypes.typename, htbltickettypes.icon, htbltickettypes.tickettypeid
                                        FROM htblusers INNER JOIN htblticketasset INNER JOIN
                                        htblticket ON htblticketasset.ticketid = htblticket.ticketid INNER JOIN
                                        htblticketstates ON htblticketstates.ticketstateid = htblticket.ticketstateid INNER JOIN
                                        htbltickettypes ON htbltickettypes.tickettypeid = htblticket.tickettypeid INNER JOIN
                                        tblAssets ON htblticketasset.assetid = tblAssets.AssetID ON htblusers.userid = htblticket.fromuserid LEFT OUTER JOIN
                                        tblADusers ON htblusers.username = tblADusers.Username AND htblusers.userdomain = tblADusers.Userdomain LEFT OUTER JOIN
                                        htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE tblAssets.AssetID = @p1 " + (relatedissuesAgentlimit ? limitobject[0].ToString() : ""), true, parameters.ToArray());
    }
    /// <summary>
    /// Null until Page_Load assigns the result of ExecuteDataset.
    /// </summary>
    public DataTable DsTickets;
}
