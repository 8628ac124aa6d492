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
///configvmwareserver 的 ASP.NET 应用程序强类型页面。
///</summary>
public class Configvmwareserver : LS.NoViewStatePage {
    
    /// <summary>
    ///EsxiMachine 字段。
    ///</summary>
    public global::LS.Models.vCenter.Esxi EsxiMachine;
    
    /// <summary>
    ///ProductInfo 字段。
    ///</summary>
    public global::LS.Models.vCenter.VmwareProductInfo ProductInfo;
    
    /// <summary>
    ///Page_Load 方法。
    ///</summary>
    protected void Page_Load(object sender, System.EventArgs e) {
        VCenterHostController controller = new VCenterHostController(new LS.DAL.VmwareRepository());
        // A missing or non-numeric assetid makes int.Parse throw before any lookup is done.
        this.EsxiMachine = controller.GetHostByAssetId(int.Parse(Request["assetid"]));
        // ProductInfo is loaded only when a host was found. Otherwise both fields stay null for
        // the markup.
        if ((this.EsxiMachine != null))
        {
            this.ProductInfo = controller.GetProductInfoByHostId(this.EsxiMachine.VmwareId);
        }
    }
    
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
}
