/*
 * Dashboard widget page class that adds nothing to DashBoard except Profile and
 * ApplicationInstance properties cast to the site's concrete types. Both use new because DashBoard
 * already declares members with these names, so the versions here apply only when the object is
 * accessed through this type.
 */
namespace ASP {
    using Miletra;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Profile;
    using System.Web.Security;
    
    
    /// <summary>
    ///widgets_dashboard_aspx 的脚本
    ///</summary>
    public class widgets_dashboard_aspx : global::DashBoard {
        
        /// <summary>
        ///Profile 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected new global::System.Web.Profile.DefaultProfile Profile {
            get {
                // The direct cast throws InvalidCastException rather than returning null if the
                // context holds a different profile type.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        ///ApplicationInstance 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected new global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
    }
}
