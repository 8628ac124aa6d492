/*
 * Three asset pages and a factory class work here. AssetTickets loads the help desk tickets linked
 * to the asset whose id comes from the request, and adds a team-limitation SQL fragment when the
 * user may not see all tickets. uptime reads the Lastseen value of one asset. CustomAssetPage does
 * nothing when it loads. Each Page_Load that queries checks the current user's permissions first,
 * and binds the request's AssetID as a parameter rather than pasting it into the SQL. The
 * factory's static methods each return one page type, taken from HttpRuntime.WebObjectActivator
 * when one is set and built directly otherwise.
 */
#pragma warning disable 1591

using LS;
using LS.Controllers;
using LS.Controllers.vCenter;
using LS.Models;
using LS.Models.Assets.Hardware;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Web.DynamicData;
using System.Web.Profile;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


/// <summary>
///AssetTickets 的 ASP.NET 应用程序强类型页面。
///</summary>
public class AssetTickets : LS.NoViewStatePage {
    
    /// <summary>
    ///DsTickets 字段。
    ///</summary>
    public global::System.Data.DataTable DsTickets;
    
    /// <summary>
    ///Page_Load 方法。
    ///</summary>
    protected void Page_Load(object sender, System.EventArgs e) {
        // The Dashboards role check comes first, so the ticket query below runs only after that
        // call returns.
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Dashboards);
        HttpContext context = HttpContext.Current;
        // use_lim is true only for users without HelpDeskSeeAll, and only then is Lim[0] appended
        // to the WHERE clause.
        bool use_lim = !(LS.User.Current().IsInRole(LS.Enums.Permission.HelpDeskSeeAll));
        // Users who are not agents get the fixed string -5 instead of an agent id, so @agentid
        // gets a value in both cases.
        string id_firstinstance = !LS.User.Current().IsAgent() ? "-5" : LS.User.Current().AgentId.ToString();
        string id_current = LS.User.Current().UserId.ToString();
        // This is passed by ref, so GetTeamLimitation may change it, but this method does not read
        // it after the call.
        int firstinstanceteamtype = 2;
        // Lim is used as a pair: Lim[0] is SQL text for the WHERE clause, and Lim[1] is cast to
        // the parameter list that receives the three parameters added below.
        object[] Lim = LS.WS.HelpdeskActions.GetTeamLimitation(ref firstinstanceteamtype, null);
        List<IDbDataParameter> parameters = ((List<IDbDataParameter>)(Lim[1]));
        // Adding to the list from Lim[1] puts @agentid and @userid in the same collection as any
        // parameters the limitation fragment brings, so that fragment can refer to them.
        parameters.Add(LS.DB.NewDBParameter("@agentid", id_firstinstance));
        parameters.Add(LS.DB.NewDBParameter("@userid", id_current));
        // The asset id is taken straight from the request (query string, form, cookies or server
        // variables) and is only ever bound as @p1.
        parameters.Add(LS.DB.NewDBParameter("@p1", context.Request["AssetID"]));
        // The trailing space after @p1 separates it from the appended limitation text, which must
        // therefore continue the WHERE clause itself, for example with AND. The ticket sender's
        // name comes from htblusers through fromuserid, while tblADusers and htblticketteam are
        // outer joins, so a missing directory user or team row does not drop a ticket.
        this.DsTickets = LS.DB.ExecuteDataset((string.Concat(@"SELECT htblticket.ticketid, htblticket.subject, htblusers.name, htblusers.username AS hdusername, htblusers.userdomain AS hduserdomain, tblADusers.Username, tblADusers.Userdomain, htblticket.date,
                                        htblticketstates.statename, htblticketstates.color, htbltickettypes.typename, htbltickettypes.icon, htbltickettypes.tickettypeid
                                        FROM htblusers INNER JOIN htblticketasset INNER JOIN
                                        htblticket ON htblticketasset.ticketid = htblticket.ticketid INNER JOIN
                                        htblticketstates ON htblticketstates.ticketstateid = htblticket.ticketstateid INNER JOIN
                                        htbltickettypes ON htbltickettypes.tickettypeid = htblticket.tickettypeid INNER JOIN
                                        tblAssets ON htblticketasset.assetid = tblAssets.AssetID ON htblusers.userid = htblticket.fromuserid LEFT OUTER JOIN
                                        tblADusers ON htblusers.username = tblADusers.Username AND htblusers.userdomain = tblADusers.Userdomain LEFT OUTER JOIN
                                        htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE tblAssets.AssetID = @p1 ", (use_lim ? Lim[0].ToString() : ""))), true, parameters.ToArray());
    }
    
    /// <summary>
    ///Profile 属性。
    ///</summary>
    /// <remarks>
    ///自动生成的属性。
    ///</remarks>
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            // The context's profile object is cast, so a profile of another type throws
            // InvalidCastException here.
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    ///ApplicationInstance 属性。
    ///</summary>
    /// <remarks>
    ///自动生成的属性。
    ///</remarks>
    protected ASP.global_asax ApplicationInstance {
        get {
            // The running application object is cast to ASP.global_asax, which fails in the same
            // way if it has another type.
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
}


/// <summary>
///uptime 的 ASP.NET 应用程序强类型页面。
///</summary>
public class uptime : LS.NoViewStatePage {
    
    /// <summary>
    ///DsAsset 字段。
    ///</summary>
    public global::System.Data.DataTable DsAsset = new System.Data.DataTable();
    
    /// <summary>
    ///Page_Load 方法。
    ///</summary>
    protected void Page_Load(object sender, System.EventArgs e) {
        // Website access is checked before the UserViewAssets role, and both checks come before
        // the query.
        LS.User.Current().CheckUserWebsiteAccess();
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.UserViewAssets);
        // This replaces the empty DataTable set at the declaration with the result of a one-column
        // query for the requested AssetID.
        this.DsAsset = LS.DB.ExecuteDataset("SELECT Lastseen FROM tblAssets WHERE AssetID = @p1", true, LS.DB.NewDBParameter("@p1", Request["AssetID"]));
    }
    
    /// <summary>
    ///Profile 属性。
    ///</summary>
    /// <remarks>
    ///自动生成的属性。
    ///</remarks>
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            // This is the same profile cast as in AssetTickets.
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    ///ApplicationInstance 属性。
    ///</summary>
    /// <remarks>
    ///自动生成的属性。
    ///</remarks>
    protected ASP.global_asax ApplicationInstance {
        get {
            // This is the same application cast as in AssetTickets.
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    /// <summary>
    /// Page_Load touches none of these four public fields, so within this class they keep the
    /// values set here.
    /// </summary>
    public int minutesPerPixel = 2;
    
    public int minutesPerPixelMonth = 2;
    
    public int heightCalendarrows = 23;

    public int heightCalendarrowsMonth = 23;
}


/// <summary>
///CustomAssetPage 的 ASP.NET 应用程序强类型页面。
///</summary>
public class CustomAssetPage : LS.NoViewStatePage {
    
    /// <summary>
    ///Profile 属性。
    ///</summary>
    /// <remarks>
    ///自动生成的属性。
    ///</remarks>
    protected System.Web.Profile.DefaultProfile Profile {
        get {
            return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    ///ApplicationInstance 属性。
    ///</summary>
    /// <remarks>
    ///自动生成的属性。
    ///</remarks>
    protected ASP.global_asax ApplicationInstance {
        get {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    
    /// <summary>
    ///Page_Load 方法。
    ///</summary>
    protected void Page_Load(object sender, System.EventArgs e) {
    }
}


namespace __ASP {
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    
    
    /// <summary>
    ///FastObjectFactory_app_web_x5y5f2ag 类。
    ///</summary>
    internal class FastObjectFactory_app_web_x5y5f2ag {
        
        /// <summary>
        /// With a private constructor the class cannot be instantiated, so its members are reached
        /// only statically.
        /// </summary>
        private FastObjectFactory_app_web_x5y5f2ag() {
        }
        
        /// <summary>
        /// When HttpRuntime.WebObjectActivator is set, the page comes from that provider. Otherwise
        /// its parameterless constructor is used.
        /// </summary>
        private static object Create_ASP_softcomp_aspx() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                // The provider's result is returned as an object without any check, so whatever
                // GetService gives, null included, goes to the caller.
                return serviceProvider.GetService(typeof(global::ASP.softcomp_aspx));
            }
            else {
                return new global::ASP.softcomp_aspx();
            }
        }
        
        /// <summary>
        /// This uses the same activator-or-constructor choice for ASP.hardwaremac_aspx.
        /// </summary>
        private static object Create_ASP_hardwaremac_aspx() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(global::ASP.hardwaremac_aspx));
            }
            else {
                return new global::ASP.hardwaremac_aspx();
            }
        }
        
        /// <summary>
        /// This uses the same choice for ASP.uptime_aspx, the page type tied to the uptime class
        /// above.
        /// </summary>
        private static object Create_ASP_uptime_aspx() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(global::ASP.uptime_aspx));
            }
            else {
                return new global::ASP.uptime_aspx();
            }
        }
        
        /// <summary>
        /// This uses the same choice for ASP.assettickets_aspx.
        /// </summary>
        private static object Create_ASP_assettickets_aspx() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(global::ASP.assettickets_aspx));
            }
            else {
                return new global::ASP.assettickets_aspx();
            }
        }
        
        /// <summary>
        /// This uses the same choice for ASP.configvmwareserver_aspx.
        /// </summary>
        private static object Create_ASP_configvmwareserver_aspx() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(global::ASP.configvmwareserver_aspx));
            }
            else {
                return new global::ASP.configvmwareserver_aspx();
            }
        }
        
        /// <summary>
        /// This uses the same choice for ASP.customassetpage_aspx.
        /// </summary>
        private static object Create_ASP_customassetpage_aspx() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(global::ASP.customassetpage_aspx));
            }
            else {
                return new global::ASP.customassetpage_aspx();
            }
        }
        
        /// <summary>
        /// This uses the same choice for ASP.hardware_aspx.
        /// </summary>
        private static object Create_ASP_hardware_aspx() {
            System.IServiceProvider serviceProvider = System.Web.HttpRuntime.WebObjectActivator;
            if ((serviceProvider != null)) {
                return serviceProvider.GetService(typeof(global::ASP.hardware_aspx));
            }
            else {
                return new global::ASP.hardware_aspx();
            }
        }
    }
}
