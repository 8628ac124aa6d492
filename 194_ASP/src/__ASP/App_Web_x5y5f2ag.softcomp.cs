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
///softcomp 的 ASP.NET 应用程序强类型页面。
///</summary>
public class softcomp : LS.NoViewStatePage {
    
    /// <summary>
    ///DsSoftware 字段。
    ///</summary>
    public global::System.Data.DataTable DsSoftware = new System.Data.DataTable();
    
    /// <summary>
    ///DsSerials 字段。
    ///</summary>
    public global::System.Data.DataTable DsSerials = new System.Data.DataTable();
    
    /// <summary>
    ///DsAntivirus 字段。
    ///</summary>
    public global::System.Data.DataTable DsAntivirus = new System.Data.DataTable();
    
    /// <summary>
    ///DsAntivirusSoftware 字段。
    ///</summary>
    public global::System.Data.DataTable DsAntivirusSoftware = new System.Data.DataTable();
    
    /// <summary>
    ///DsFeatures 字段。
    ///</summary>
    public global::System.Data.DataTable DsFeatures = new System.Data.DataTable();
    
    /// <summary>
    ///SqlServers 字段。
    ///</summary>
    public global::System.Collections.Generic.List<LS.Models.SQL_Server.SqlServer> SqlServers;
    
    /// <summary>
    ///License 字段。
    ///</summary>
    public global::LS.License License;
    
    /// <summary>
    ///InstalledUpdates 字段。
    ///</summary>
    public global::System.Collections.Generic.List<LS.Models.InstalledUpdate> InstalledUpdates = new System.Collections.Generic.List<LS.Models.InstalledUpdate>();
    public string FeatureGatingQuerystring;
    public LS.Enums.WindowsSoftwareFilterType SoftwareFilter;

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
    ///Master 属性。
    ///</summary>
    /// <remarks>
    ///自动生成的属性。
    ///</remarks>
    public new ASP.asset_master Master {
        get {
            return ((ASP.asset_master)(base.Master));
        }
    }

    protected void Page_Load(object sender, System.EventArgs e) {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.UserViewAssets);
        // If the filter value is missing or invalid, TryParse sets SoftwareFilter to the enum's
        // default value.
        System.Enum.TryParse<LS.Enums.WindowsSoftwareFilterType>((string)Request["filter"], out this.SoftwareFilter);
        // All tables and lists are passed by ref, so Load may replace the instances created by the
        // field initializers.
        LS.WS.Softcomp.Load(ref this.DsSoftware, ref this.DsSerials, ref this.DsAntivirus, ref this.DsAntivirusSoftware, ref this.DsFeatures, ref this.SqlServers, ref this.SoftwareFilter, ref this.InstalledUpdates);
        
        // The cached licence is stored in a field, but the query string below is built from
        // Master.license.
        this.License = (LS.License)LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.License);
        // The values are joined without URL encoding. Base64 of the UTF-8 bytes makes the result
        // safe to carry as a single value. For example, "pid=1" becomes "cGlkPTE=".
        var optJson = System.Text.Encoding.UTF8.GetBytes(
            "pid=" + this.Master.license.OrderReference
            + "&email=" + this.Master.license.Orderedby
            + "&licensetype=" + this.Master.license.Edition.ToString()
            );
        FeatureGatingQuerystring = Convert.ToBase64String(optJson);
    }
}
