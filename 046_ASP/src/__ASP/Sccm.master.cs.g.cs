namespace __ASP {
    using System;
    using System.Web.Profile;
    using System.Diagnostics;
    using System.Security.Authentication.ExtendedProtection;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Principal;
    using System.Security.Policy;
    using System.Runtime.CompilerServices;

    [CompilerGlobalScopeAttribute()]
    internal class FastObjectFactory_app_web_1cdpozcx {
        private FastObjectFactory_app_web_1cdpozcx() {
        }
        private static object Create_ASP_asset_sccm_sccm_master() {
            System.IServiceProvider service = System.Web.HttpRuntime.WebObjectActivator;
            if ((service != null)) {
                return service.GetService(typeof(ASP.asset_sccm_sccm_master));
            }
            else {
                return new ASP.asset_sccm_sccm_master();
            }
        }
    }
}

namespace ASP {
    using System;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Security.Authentication.ExtendedProtection;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Principal;
    using System.Security.Policy;
    using LS;


    public class asset_sccm_sccm_master : global::Asset_SCCM_Sccm {

        private System.Web.UI.ITemplate __Template_SccmContent;

        private static bool __initialized;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public asset_sccm_sccm_master() {
            this.AppRelativeVirtualPath = "~/Asset/SCCM/Sccm.master";
            if ((global::ASP.asset_sccm_sccm_master.__initialized == false)) {
                global::ASP.asset_sccm_sccm_master.__initialized = true;
            }
            this.ContentPlaceHolders.Add("sccmcontent");
        }

        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_SccmContent {
            get {
                return this.__Template_SccmContent;
            }
            set {
                this.__Template_SccmContent = value;
            }
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl) {

#line 3 "..\..\Sccm.master"

#line default
#line hidden

#line 3 "..\..\Sccm.master"

            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

#line default
#line hidden
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));

#line 4 "..\..\Sccm.master"

#line default
#line hidden
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlSccmContent() {

            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
#line 10 "..\..\Sccm.master"
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }

#line default
#line hidden

#line 10 "..\..\Sccm.master"
#pragma warning disable 436
            this.SccmContent = @__ctrl;
#pragma warning restore 436

#line 10 "..\..\Sccm.master"
            @__ctrl.TemplateControl = this;

#line default
#line hidden

#line default
#line hidden

#line 10 "..\..\Sccm.master"
            @__ctrl.ID = "SccmContent";

#line default
#line hidden

            if ((this.ContentTemplates != null)) {
                this.__Template_SccmContent = ((System.Web.UI.ITemplate)(this.ContentTemplates["SccmContent"]));
            }
            if ((this.__Template_SccmContent != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_SccmContent);
            }

            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl) {

            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1 = this.__BuildControlSccmContent();
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(@__ctrl1);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }

        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    ");

#line 13 "..\..\Sccm.master"
      
        string mac = Request["mac"];
        string onlySccm = string.IsNullOrEmpty(Request["onlySCCM"]) ? "" : "&onlySCCM=1";
        Server.Execute(LS.General.PathPrefix() + "HardwareConfigMenu.aspx?assetId=" + Request["AssetID"] + "&win=" + Request["win"] + "&lin=" + Request["lin"] + "&maindet=sccm&mac=" + mac + onlySccm);
        string sccmConfigurationMenuUrl = LS.General.PathPrefix() + "Asset/SCCM/SccmConfig.aspx?AssetID=" + HttpUtility.UrlEncode(Request["assetid"]) + "&maindet=" + Request["maindet"] + "&win=" + Request["win"] + "&lin=" + Request["lin"] + "&mac=" + mac + onlySccm;
        var sccmController = new LS.Controllers.Sccm.SccmController(new LS.DAL.SccmRepository());
        var sccmServer = sccmController.GetSccmServerByAssetId(int.Parse(Request["assetid"]));

      

#line default
#line hidden
            __w.Write("\r\n\r\n    <table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\">\r\n        <tr>\r\n            <td align=\"left\" valign=\"top\">\r\n                <table border=\"0\" cellpadding=\"1\" cellspacing=\"2\">\r\n                    <tr>\r\n                        <td><span class=\"small\">\r\n                            <img src=\"");

#line 31 "..\..\Sccm.master"
            __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/sccm16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span><a href=\"");

#line 31 "..\..\Sccm.master"
            __w.Write(HttpUtility.HtmlEncode(sccmConfigurationMenuUrl));

#line default
#line hidden
            __w.Write("&amp;subdet=generalSccmInfo&amp;Title=SCCM : General Info\" class=\"");

#line 31 "..\..\Sccm.master"
            __w.Write(LS.General.getSubclass("generalsccminfo"));

#line default
#line hidden
            __w.Write("\">General info</a></td>\r\n                        ");

#line 32 "..\..\Sccm.master"
       if(sccmServer !=null) { 
#line default
#line hidden
            __w.Write("\r\n                        <td><span class=\"small\">\r\n                            <img src=\"");

#line 34 "..\..\Sccm.master"
            __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/sccm16.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span><a href=\"");

#line 34 "..\..\Sccm.master"
            __w.Write(HttpUtility.HtmlEncode(sccmConfigurationMenuUrl));

#line default
#line hidden
            __w.Write("&amp;subdet=sccmSites&amp;Title=SCCM : Sites\" class=\"");

#line 34 "..\..\Sccm.master"
            __w.Write(LS.General.getSubclass("sccmsites"));

#line default
#line hidden
            __w.Write("\">Sites</a></td>\r\n                        ");

#line 35 "..\..\Sccm.master"
   } 
#line default
#line hidden
            __w.Write("\r\n                        <td><span class=\"small\">\r\n                            <img src=\"");

#line 37 "..\..\Sccm.master"
            __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/software.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span><a href=\"");

#line 37 "..\..\Sccm.master"
            __w.Write(HttpUtility.HtmlEncode(sccmConfigurationMenuUrl));

#line default
#line hidden
            __w.Write("&amp;subdet=sccmSoftware&amp;Title=SCCM : Software\" class=\"");

#line 37 "..\..\Sccm.master"
            __w.Write(LS.General.getSubclass("sccmsoftware"));

#line default
#line hidden
            __w.Write("\">Software</a></td>\r\n                        <td><span class=\"small\">\r\n                            <img src=\"");

#line 39 "..\..\Sccm.master"
            __w.Write(LS.General.PathPrefix());

#line default
#line hidden
            __w.Write("images/networkclient.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /></span><a href=\"");

#line 39 "..\..\Sccm.master"
            __w.Write(HttpUtility.HtmlEncode(sccmConfigurationMenuUrl));

#line default
#line hidden
            __w.Write("&amp;subdet=sccmNetworkAdapterInfo&amp;Title=SCCM : Network adapter info\" class=\"");

#line 39 "..\..\Sccm.master"
            __w.Write(LS.General.getSubclass("sccmnetworkadapterinfo"));

#line default
#line hidden
            __w.Write("\">Network adapter info</a></td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    ");

#line 44 "..\..\Sccm.master"
      parameterContainer.Controls[0].RenderControl(__w); 
#line default
#line hidden
            __w.Write("\r\n");

#line 45 "..\..\Sccm.master"

#line default
#line hidden
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(asset_sccm_sccm_master __ctrl) {

#line 1 "..\..\Sccm.master"

#line default
#line hidden

#line 1 "..\..\Sccm.master"
            __ctrl.MasterPageFile = "~/asset.master";

#line default
#line hidden
            this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent1));
            this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(this.__BuildControlContent2));

#line 2 "..\..\Sccm.master"

#line default
#line hidden

#line default
#line hidden
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));

#line 30 "..\..\Sccm.master"

#line default
#line hidden
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
