using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Profile;
using System.Web.SessionState;

namespace __ASP
{


	class FastObjectFactory_app_web_pofd1lir
	{
		private FastObjectFactory_app_web_pofd1lir(){}
		private static object Create_ASP_configuration_helpdesklook_helpdesklookactions_aspx()
		{
			System.IServiceProvider service = HttpRuntime.WebObjectActivator;
			if (service != null)
			{
				return service.GetService(typeof(ASP.configuration_helpdesklook_helpdesklookactions_aspx));
			}
			return new ASP.configuration_helpdesklook_helpdesklookactions_aspx();
		}
		private static object Create_ASP_configuration_helpdesklook_default_aspx()
		{
			System.IServiceProvider service = HttpRuntime.WebObjectActivator;
			if (service != null)
			{
				return service.GetService(typeof(ASP.configuration_helpdesklook_default_aspx));
			}
			return new ASP.configuration_helpdesklook_default_aspx();
		}
		private static object Create_ASP_configuration_helpdesklook_headerexample_aspx()
		{
			System.IServiceProvider service = HttpRuntime.WebObjectActivator;
			if (service != null)
			{
				return service.GetService(typeof(ASP.configuration_helpdesklook_headerexample_aspx));
			}
			return new ASP.configuration_helpdesklook_headerexample_aspx();
		}
	}
}

namespace ASP {


public class configuration_helpdesklook_helpdesklookactions_aspx : global::configuration_HelpdeskLook_HelpdeskLookActions, System.Web.IHttpHandler {

	private static bool __initialized;
	
	private static object __fileDependencies;
	
	[System.Diagnostics.DebuggerNonUserCode()]
	private void __BuildControlTree(configuration_helpdesklook_helpdesklookactions_aspx __ctrl) {
		 __ctrl.ResponseEncoding = "utf-8"; 
		 __ctrl.EnableViewState = false; 
		 __ctrl.EnableEventValidation = false; 
		this.InitializeCulture();
        System.Web.UI.HtmlControls.HtmlForm @__control1 = this.__BuildControlfrmUploadLogo();
		((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__control1);
		__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	private System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmUploadLogo() {
		System.Web.UI.HtmlControls.HtmlForm @__ctrl;
		if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
			@__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
		}
		else {
			@__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
		}
		this.frmUploadLogo = @__ctrl;
		@__ctrl.ID = "frmUploadLogo";
		@__ctrl.Method = "post";
		@__ctrl.Name = "frmUploadLogo";
		((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");
		@__ctrl.Enctype = "multipart/form-data";
        
        System.Web.UI.WebControls.FileUpload @__control2 = this.__BuildControlFileLogo();
		((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__control2);

        System.Web.UI.WebControls.Button @__control3 = this.__BuildControlbtnOK();
		((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__control3);
		@__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderfrmUploadLogo));
		return @__ctrl;
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	private System.Web.UI.WebControls.Button __BuildControlbtnOK() {
		System.Web.UI.WebControls.Button @__ctrl;
		if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
			@__ctrl = ((System.Web.UI.WebControls.Button)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
		}
		else {
			@__ctrl = new System.Web.UI.WebControls.Button();
		}
		this.btnOK = @__ctrl;
		@__ctrl.ApplyStyleSheetSkin(this);
		@__ctrl.ID = "btnOK";
		@__ctrl.Text = "Upload";
		((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "btn");
		return @__ctrl;
	}
	[System.Diagnostics.DebuggerNonUserCode()]
	private System.Web.UI.WebControls.FileUpload __BuildControlFileLogo() {
		System.Web.UI.WebControls.FileUpload @__ctrl;
		if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
			@__ctrl = ((System.Web.UI.WebControls.FileUpload)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.FileUpload))));
		}
		else {
			@__ctrl = new System.Web.UI.WebControls.FileUpload();
		}
		this.FileLogo = @__ctrl;
		@__ctrl.ApplyStyleSheetSkin(this);
		@__ctrl.ID = "FileLogo";
		((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("size", "35");
		((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("name", "FileText");
		return @__ctrl;
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	protected override void FrameworkInitialize() {
		base.FrameworkInitialize();
		__BuildControlTree(this);
		base.AddWrappedFileDependencies(__fileDependencies);
		this.Request.ValidateInput();
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	public override int GetTypeHashCode() {
		return -1279164827;
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	public override void ProcessRequest(HttpContext context) {
		base.ProcessRequest(context);
	}
	
	[System.Diagnostics.DebuggerNonUserCode()]
	public configuration_helpdesklook_helpdesklookactions_aspx() {
		string[] dependencies;
		base.AppRelativeVirtualPath = "~/configuration/HelpdeskLook/HelpdeskLookActions.aspx";
		if ((global::ASP.configuration_helpdesklook_helpdesklookactions_aspx.__initialized == false)) {
			dependencies = new string[2];
			dependencies[0] = "~/configuration/HelpdeskLook/HelpdeskLookActions.aspx";
			dependencies[1] = "~/configuration/HelpdeskLook/HelpdeskLookActions.aspx.cs";
			global::ASP.configuration_helpdesklook_helpdesklookactions_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
			global::ASP.configuration_helpdesklook_helpdesklookactions_aspx.__initialized = true;
		}
	}

	private void __Render__control1(System.Web.UI.HtmlTextWriter __w, Control parameterContainer) {
		
		if(!this.IsPostBack && Request["action"] == "hdlogo") {
			
                bool DarkMode;
                DarkMode = LS.User.Current().DarkMode;
            
__w.Write("\r\n<body style=\"background: ");
__w.Write(DarkMode ? "#1D2125":"#ffffff");
__w.Write("; color: ");
__w.Write(DarkMode ? "#ffffff":"#000000");
__w.Write(";\">\r\n    ");
parameterContainer.Controls[0].RenderControl(__w);
__w.Write("\r\n</body>\r\n");
		}
	}
	
	private void __RenderfrmUploadLogo(System.Web.UI.HtmlTextWriter __w, Control parameterContainer) {
__w.Write("\r\n        <table width=\"100%\">\r\n             <tr>\r\n                 <td>File location: </td>\r\n                 <td style=\"text-align: right\">");
parameterContainer.Controls[0].RenderControl(__w);
__w.Write("</td>\r\n           \r\n             </tr>\r\n        </table>\r\n        \r\n        <span class=\"rred\">");
__w.Write(this.Server.HtmlEncode(Request["error"]));
__w.Write("</span>\r\n   \r\n        <div style=\"visibility: hidden\">\r\n            ");
parameterContainer.Controls[1].RenderControl(__w);
__w.Write("\r\n        </div>\r\n\r\n        <div style=\"visibility:hidden; text-align: center; vertical-align: central\" id=\"loading\" >\r\n            <img class=\"loadingGif\" src=\"");
__w.Write(LS.General.PathPrefix());
__w.Write("images/loading.gif\" width=\"24\" height=\"24\"/>\r\n            <br class=\"clear\"/>\r\n            <span>Treating File ...</span>\r\n        </div>\r\n        ");
__w.Write(LS.General.GetCsrfHtml());
__w.Write("\r\n    ");
	}
}
}
