/*
 * Renders a database documentation page for signed-in users by joining many HTML fragments inside
 * one styled container. At initialization, FrameworkInitialize builds a control tree that holds no
 * child controls, only a render delegate, so all markup comes from __Render__control1 during the
 * render phase. That method first checks the current user. If the check fails, it calls
 * LS.General.RedirectToLogin and returns before writing anything. Otherwise it writes the style
 * block and the opening container, runs Server.Execute on each fragment in a fixed order, and
 * closes the container. A static file-dependency object is built while the static flag is still
 * false and then attached to each request's response in FrameworkInitialize.
 */
using System;
using System.CodeDom.Compiler;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Net.Http;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Web.Caching;
using System.Web.Configuration;
using System.Web.SessionState;
using System.Web.Security;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Miletra;
using Miletra.LsmlScripting;
namespace ASP {
    /// <summary>
    /// Page handler for the documentation view. Implementing IRequiresSessionState makes the
    /// runtime load read-write session state before the page runs. The render method needs this
    /// because it reads Session["Webuser"]; without session state that lookup would fail.
    /// DebuggerNonUserCode makes the debugger step over these members.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class datadictionary_default_aspx : global::System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler {
        
        /// <summary>
        /// Becomes true once the shared dependency object has been stored. It is static, so every
        /// instance of this page in the application domain shares it, and the constructor reads it
        /// to skip rebuilding the object.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Wrapped form of this page's own virtual path. It is built by GetWrappedFileDependencies
        /// and handed to AddWrappedFileDependencies on every request. It is stored as a plain
        /// object so it can be kept once and reused, and it stays null until the constructor first
        /// fills it.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public datadictionary_default_aspx() {
            // Setting the app-relative path first lets later framework code resolve relative URLs
            // against the DataDictionary folder and report this page's location from construction
            // onward.
            this.AppRelativeVirtualPath = "~/DataDictionary/Default.aspx";
            // Only an instance that finds the flag still false builds the dependency object; later
            // instances skip the block and reuse the stored value.
            if ((global::ASP.datadictionary_default_aspx.@__initialized == false)) {
                string[] dependencies;
                // The array has exactly one slot, so the page's own .aspx file is the only
                // dependency listed. The HTML fragments executed during render are not part of it.
                // Adding another path here means enlarging the array to match.
                dependencies = new string[1];
                dependencies[0] = "~/DataDictionary/Default.aspx";
                global::ASP.datadictionary_default_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                // The flag is set last, after the field has been assigned, so code that sees true
                // also finds the dependency object already stored.
                global::ASP.datadictionary_default_aspx.@__initialized = true;
            }
        }

        /// <summary>
        /// Casts the current context's profile to the default profile type. A profile of another
        /// type makes the cast throw InvalidCastException, and a null profile is returned as null.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the page should be notified of auto events.
        /// </summary>
        protected override bool SupportAutoEvents {
            // Returning false turns off the automatic wiring of handlers by method name, such as
            // Page_Load, so any such methods would not run. This page does its work in the render
            // delegate instead.
            get {
                return false;
            }
        }

        /// <summary>
        /// Gets the System.Web.HttpApplication instance for the current Web request.
        /// </summary>
        protected global_asax ApplicationInstance {
            // Casts the running application object to global_asax, so an application object of any
            // other type makes this getter throw InvalidCastException.
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Build the control tree.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.datadictionary_default_aspx __ctrl) {
            // InitializeCulture runs before the render delegate is attached, so culture settings
            // are applied before any rendering is set up.
            this.InitializeCulture();
            // No child controls are added to the tree. Registering this delegate makes
            // __Render__control1 the sole producer of the page's markup when the framework renders
            // the page.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

        /// <summary>
        /// Produces the whole response body in four steps: the sign-in check, the style block and
        /// opening container, the fragments, and the closing tag. __w is the writer supplied by the
        /// page's render phase.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            
            #line 73 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"

              // A request whose identity is already authenticated skips the session check entirely
              // and goes straight to rendering.
              if (!HttpContext.Current.User.Identity.IsAuthenticated)
              {
                  // Because || short-circuits, LS.User.Current() is called only when
                  // Session["Webuser"] is set. For an unauthenticated request there are three
                  // cases. With no Webuser entry, it redirects. With a Webuser entry whose
                  // CustomAuth is false, it also redirects. Only a Webuser entry whose CustomAuth
                  // is true lets rendering continue.
                  if (Session["Webuser"] == null || LS.User.Current().CustomAuth == false)
                  {
                        // The return after this call ends rendering before any markup is written,
                        // so none of the documentation is sent on this path, whether or not the
                        // redirect call itself stops the request.
                        LS.General.RedirectToLogin();
                        return;
                    }
              }

            

#line default
#line hidden
            // Opens the document with a doctype, a title and a stylesheet, then the container div.
            // Every rule is scoped under #databaseDocumentation, so these styles apply only inside
            // the container. Most colours come from CSS custom properties that are referenced but
            // not set in this block. In print media the #toc element and .tocref links are hidden
            // and links lose their colour. li.view items get a "VIEW" label through :before. The
            // div opened at the end stays open until the last write closes it.
            __w.Write("\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Strict//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-strict.dtd\">\r\n" +
                "<title>Database Documentation</title>\r\n" +
                "\r\n" +
                "<style type=\"text/css\">\r\n" +
                "\t#databaseDocumentation { background-color: var(--surface-page); color: var(--text-primary-muted) !important; font-family: Consolas, monospace; font-size: 16px !important; } \r\n" +
                "\t#databaseDocumentation a:link { color: var(--text-info); } \r\n" +
                "\t#databaseDocumentation a:visited { color: var(--text-info); } \r\n" +
                "\t#databaseDocumentation a:hover { color: var(--text-warning-static); } \r\n" +
                "\t#databaseDocumentation table { border-collapse: collapse !important; width: 100%; }\r\n" +
                "\t#databaseDocumentation table td, #databaseDocumentation table th { border: solid 1px #666; border-collapse: collapse; padding: .3ex .5ex; vertical-align: top; }\r\n" +
                "\t#databaseDocumentation table tbody tr:hover { background-color: var(--surface-highlight-warm); } \r\n" +
                "\t#databaseDocumentation table thead th { text-align: left; background-color: var(--border-input); } \r\n" +
                "\t#databaseDocumentation table tbody th { text-align: left; white-space: nowrap; }\r\n" +
                "\t#databaseDocumentation .table { page-break-inside: avoid; }\r\n" +
                "\t#databaseDocumentation .pk { float: right; cursor: default; color: #999; } \r\n" +
                "\t#databaseDocumentation .type { white-space: nowrap; }\r\n" +
                "\t#databaseDocumentation .null { text-align: center; }\r\n" +
                "\t#databaseDocumentation .flag { white-space: nowrap !important; font-size: 70%; display: inline-block; border: solid 1px #ccc; border-color: var(--border-subtle); padding: .25ex .5ex; background-color: var(--border-muted); margin-right: 1ex; } \r\n" +
                "\t#databaseDocumentation .tocref { float: right; text-decoration: none; font-weight: normal; }\r\n" +
                "\t#databaseDocumentation .footer { text-align: center; margin-top: 1em; font-size: 80%;}\r\n" +
                "\t#databaseDocumentation li.view:before { content: \"VIEW\"; font-size: 70%; display: inline-block; border: solid 1px #ccc; padding: .25ex .5ex; background-color: var(--border-muted); margin-right: 1ex; } \r\n" +
                "\t@media print {\r\n" +
                "\t\t#databaseDocumentation { font-size: .8em; }\r\n" +
                "\t\t#databaseDocumentation #toc, #databaseDocumentation .tocref { display: none; }\r\n" +
                "\t\t#databaseDocumentation a:link, #databaseDocumentation a:visited { color: #000; text-decoration: none; }\r\n" +
                "\t}\r\n" +
                "</style>\r\n" +
                "\r\n" +
                "<div id=\"databaseDocumentation\" data-cy=\"reports-databasedocumentationdetails\">\r\n" +
                "\t");
            
            #line 83 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 // Every fragment path is the string from LS.General.PathPrefix() with "DataDictionary/" and a
 // file name appended directly; no separator is inserted, so the prefix must already end where
 // that text can follow. Server.Execute runs the handler for that path inside the current request,
 // sharing its context. The fragment's output goes into the response at this point, so the table
 // of contents comes first, right after the opening div.
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/TableOfContents.html"); 

#line default
#line hidden

            
            #line 88 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 // Helpdesk runs before the alphabetical run that starts with ActiveDirectory, so its section
 // comes directly after the table of contents.
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Helpdesk.html"); 


#line default
#line hidden

            
            #line 89 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 // From here the sections follow a mostly alphabetical order. The order of these calls is the
 // order in which sections appear on the page, so the position of a new call decides where its
 // section shows up.
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/ActiveDirectory.html"); 


#line default
#line hidden

            
            #line 90 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/AirWatch.html"); 


#line default
#line hidden

            
            #line 91 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 // If a fragment path cannot be executed, Server.Execute throws an HttpException. That exception
 // leaves this method, so the later sections and the closing div are not written.
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/AixVitalProductData.html"); 


#line default
#line hidden

            
            #line 92 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Antivirus.html"); 


#line default
#line hidden

            
            #line 93 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/ApplicationRule.html"); 


#line default
#line hidden

            
            #line 94 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 // No markup is written between fragments, so each fragment's own HTML supplies its headings and
 // tables. The .table, .pk, .type, .null and .flag rules written above are available to that HTML
 // because it lands inside the container.
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Asset.html"); 


#line default
#line hidden

            
            #line 95 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Autorun.html"); 


#line default
#line hidden

            
            #line 96 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Aws.html"); 


#line default
#line hidden

            
            #line 97 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/AzureAd.html"); 


#line default
#line hidden

            
            #line 98 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Azure.html"); 


#line default
#line hidden

            
            #line 99 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 // Server.Execute returns only after the fragment has finished, so the fragments run one at a
 // time, in this order, on the request thread.
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/BaseBoard.html"); 


#line default
#line hidden

            
            #line 100 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Battery.html"); 


#line default
#line hidden

            
            #line 101 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/BIOS.html"); 


#line default
#line hidden

            
            #line 102 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/BitLocker.html"); 


#line default
#line hidden

            
            #line 103 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/BootConfiguration.html"); 


#line default
#line hidden

            
            #line 104 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Bus.html"); 


#line default
#line hidden

            
            #line 105 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/CDROMDrive.html"); 


#line default
#line hidden

            
            #line 111 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 // The table-of-contents fragment executed first is a separate file. Its contents are not affected
 // by adding or removing calls here, so a section change needs a matching change in that file if
 // it should appear there.
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/CertificateEnhancedKeyUsages.html"); 


#line default
#line hidden

            
            #line 112 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/CertificateKeyUsages.html"); 


#line default
#line hidden

            
            #line 113 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/CertificateLocations.html"); 


#line default
#line hidden

            
            #line 114 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Certificates.html"); 


#line default
#line hidden

            
            #line 115 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/ChangeTracking.html"); 


#line default
#line hidden

            
            #line 116 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/ChromeOs.html"); 


#line default
#line hidden

            
            #line 117 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Citrix.html"); 


#line default
#line hidden

            
            #line 118 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/CloudLogging.html"); 


#line default
#line hidden

            
            #line 119 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/CodecFile.html"); 


#line default
#line hidden

            
            #line 120 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/COMApplication.html"); 


#line default
#line hidden

            
            #line 121 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/ComponentCategory.html"); 


#line default
#line hidden

            
            #line 122 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 // Removing a section means removing its single Server.Execute call. No other state in this class
 // refers to the individual fragment names.
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Computersystem.html"); 


#line default
#line hidden

            
            #line 123 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/ConfigLog.html"); 


#line default
#line hidden

            
            #line 124 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/CPlogoninfo.html"); 


#line default
#line hidden

            
            #line 125 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/CustDevPrinter.html"); 


#line default
#line hidden

            
            #line 126 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/DCOMApplication.html"); 


#line default
#line hidden

            
            #line 127 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Desktop.html"); 


#line default
#line hidden

            
            #line 128 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/DesktopMonitor.html"); 


#line default
#line hidden

            
            #line 130 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/DeviceFingerPrint.html"); 


#line default
#line hidden

            
            #line 131 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/DeviceRecognition.html"); 


#line default
#line hidden

            
            #line 132 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Disk.html"); 


#line default
#line hidden

            
            #line 133 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Display.html"); 


#line default
#line hidden

            
            #line 134 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Domainroles.html"); 


#line default
#line hidden

            
            #line 135 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 // Server.Execute with only a path keeps the current request's query string and form collections.
 // Each fragment therefore sees the same request values that reached this page.
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/EncryptableVolume.html"); 


#line default
#line hidden

            
            #line 136 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Environment.html"); 


#line default
#line hidden

            
            #line 137 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Errors.html"); 


#line default
#line hidden

            
            #line 138 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Exchange.html"); 


#line default
#line hidden

            
            #line 139 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/ExtendedDisplayUni.html"); 


#line default
#line hidden

            
            #line 141 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Feature.html"); 


#line default
#line hidden

            
            #line 142 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/FileVersions.html"); 


#line default
#line hidden

            
            #line 143 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/FirewallRule.html"); 


#line default
#line hidden

            
            #line 144 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Floppy.html"); 


#line default
#line hidden

            
            #line 145 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Group.html"); 


#line default
#line hidden

            
            #line 146 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/HyperV.html"); 


#line default
#line hidden

            
            #line 147 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/IDEController.html"); 


#line default
#line hidden

            
            #line 148 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/IE.html"); 


#line default
#line hidden

            
            #line 149 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/IndirectScan.html"); 


#line default
#line hidden

            
            #line 150 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/InfraredDevice.html"); 


#line default
#line hidden

            
            #line 159 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Intune.html"); 


#line default
#line hidden

            
            #line 160 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 // The sign-in check at the top runs once for the whole page, not once per fragment. The fragments
 // executed here inherit this page's user and session through the shared context.
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/IomtDevice.html"); 


#line default
#line hidden

            
            #line 161 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/IomtDeviceCatalogBrand.html"); 


#line default
#line hidden

            
            #line 162 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/IomtDeviceCatalogModel.html"); 


#line default
#line hidden

            
            #line 163 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/IomtDeviceCatalogOs.html"); 


#line default
#line hidden

            
            #line 164 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/IomtDeviceExtendedInformation.html"); 


#line default
#line hidden

            
            #line 165 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/IomtOperationMode.html"); 


#line default
#line hidden

            
            #line 166 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/IomtScannedBy.html"); 


#line default
#line hidden

            
            #line 167 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/IomtScannedByPassiveProtocol.html"); 


#line default
#line hidden

            
            #line 168 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/ItScannedBy.html"); 


#line default
#line hidden

            
            #line 169 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Keyboard.html"); 


#line default
#line hidden

            
            #line 170 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/KeyboardLayout.html"); 


#line default
#line hidden

            
            #line 171 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Languages.html"); 


#line default
#line hidden

            
            #line 172 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Licenses.html"); 


#line default
#line hidden

            
            #line 173 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Linux.html"); 


#line default
#line hidden

            
            #line 174 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 // PathPrefix() is called again for every fragment rather than once for the page. All sections
 // resolve against the same prefix only as long as that call returns the same value throughout the
 // request.
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/LoginLog.html"); 


#line default
#line hidden

            
            #line 175 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/LsAgent.html"); 


#line default
#line hidden

            
            #line 176 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Mac.html"); 


#line default
#line hidden

            
            #line 177 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/MappedDrives.html"); 


#line default
#line hidden

            
            #line 178 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/MetricsQueryDefinition.html"); 


#line default
#line hidden

            
            #line 181 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Monitor.html"); 


#line default
#line hidden

            
            #line 182 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Network.html"); 


#line default
#line hidden

            
            #line 183 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Notification.html"); 


#line default
#line hidden

            
            #line 184 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/NtLog.html"); 


#line default
#line hidden

            
            #line 185 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/O365.html"); 


#line default
#line hidden

            
            #line 186 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Oid.html"); 


#line default
#line hidden

            
            #line 187 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/OnBoardDevice.html"); 


#line default
#line hidden

            
            #line 188 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Operatingsystem.html"); 


#line default
#line hidden

            
            #line 189 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Os.html"); 


#line default
#line hidden

            
            #line 190 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/OTBusConfig.html"); 


#line default
#line hidden

            
            #line 191 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/OTComponentType.html"); 


#line default
#line hidden

            
            #line 192 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/OTMainModule.html"); 


#line default
#line hidden

            
            #line 193 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/OTMainModuleExtendedInformation.html"); 


#line default
#line hidden

            
            #line 194 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/OTMainModuleFirmwareHistory.html"); 


#line default
#line hidden

            
            #line 195 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/OTModule.html"); 


#line default
#line hidden

            
            #line 196 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/OTModuleExtendedInformation.html"); 


#line default
#line hidden

            
            #line 197 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/OTModuleFirmwareHistory.html"); 


#line default
#line hidden

            
            #line 198 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/OTScannedBy.html"); 


#line default
#line hidden

            
            #line 199 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/OTSensors.html"); 


#line default
#line hidden

            
            #line 201 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 // Files with and without a Uni suffix, such as PnPSignedDrivers and PnPSignedDriversUni, are
 // separate fragments. They are executed one after the other, and each adds its own section.
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/PageFile.html"); 


#line default
#line hidden

            
            #line 202 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/ParallelPort.html"); 


#line default
#line hidden

            
            #line 203 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/PCMCIAController.html"); 


#line default
#line hidden

            
            #line 204 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/PerformanceCounters.html"); 


#line default
#line hidden

            
            #line 205 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/PhysicalMemory.html"); 


#line default
#line hidden

            
            #line 206 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/PnPSignedDrivers.html"); 


#line default
#line hidden

            
            #line 207 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/PnPSignedDriversUni.html"); 


#line default
#line hidden

            
            #line 209 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/PointingDevice.html"); 


#line default
#line hidden

            
            #line 210 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/PortableBattery.html"); 


#line default
#line hidden

            
            #line 211 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/PortConnector.html"); 


#line default
#line hidden

            
            #line 212 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/POTSModem.html"); 


#line default
#line hidden

            
            #line 213 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Powershell.html"); 


#line default
#line hidden

            
            #line 214 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/PrinterDriverDevice.html"); 


#line default
#line hidden

            
            #line 215 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/PrinterDrivers.html"); 


#line default
#line hidden

            
            #line 216 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/PrinterDriversUni.html"); 


#line default
#line hidden

            
            #line 217 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Printers.html"); 


#line default
#line hidden

            
            #line 218 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Processes.html"); 


#line default
#line hidden

            
            #line 219 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Processor.html"); 


#line default
#line hidden

            
            #line 220 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Proxy.html"); 


#line default
#line hidden

            
            #line 221 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/QuickFixEngineering.html"); 


#line default
#line hidden

            
            #line 222 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 // As a worked path: if PathPrefix() returned "~/", this call would execute
 // "~/DataDictionary/Registry.html".
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Registry.html"); 


#line default
#line hidden

            
            #line 223 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/ReliabilityRecord.html"); 


#line default
#line hidden

            
            #line 224 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/ReliabilityRecordUni.html"); 


#line default
#line hidden

            
            #line 225 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Safeguids.html"); 


#line default
#line hidden

            
            #line 227 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/ScanHistory.html"); 


#line default
#line hidden

            
            #line 228 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Sccm.html"); 


#line default
#line hidden

            
            #line 229 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/ScsiController.html"); 


#line default
#line hidden

            
            #line 230 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Serialnumber.html"); 


#line default
#line hidden

            
            #line 231 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/SerialPort.html"); 


#line default
#line hidden

            
            #line 232 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Service.html"); 


#line default
#line hidden

            
            #line 233 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/SharePermissions.html"); 


#line default
#line hidden

            
            #line 234 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Shares.html"); 


#line default
#line hidden

            
            #line 235 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/SNMP.html"); 


#line default
#line hidden

            
            #line 237 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 // Any exception from this fragment or a later one leaves the sections already executed in the
 // response, followed by no closing div.
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Software.html"); 


#line default
#line hidden

            
            #line 238 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/SoundDevice.html"); 


#line default
#line hidden

            
            #line 239 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Sql.html"); 


#line default
#line hidden

            
            #line 240 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/State.html"); 


#line default
#line hidden

            
            #line 241 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Sublicense.html"); 


#line default
#line hidden

            
            #line 242 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/SystemDriverPnpEntity.html"); 


#line default
#line hidden

            
            #line 243 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/SystemDrivers.html"); 


#line default
#line hidden

            
            #line 244 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/SystemDriversUni.html"); 


#line default
#line hidden

            
            #line 245 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/SystemEnclosure.html"); 


#line default
#line hidden

            
            #line 246 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/TapeDrive.html"); 


#line default
#line hidden

            
            #line 247 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/TPM.html"); 


#line default
#line hidden

            
            #line 248 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Ups.html"); 


#line default
#line hidden

            
            #line 249 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 // Fragment names are passed exactly as written, including their mixed casing, so a renamed file
 // needs its call updated to the same spelling.
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Uptime.html"); 


#line default
#line hidden

            
            #line 251 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/USB.html"); 


#line default
#line hidden

            
            #line 252 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Users.html"); 


#line default
#line hidden

            
            #line 253 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/VideoController.html"); 


#line default
#line hidden

            
            #line 254 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Vmware.html"); 


#line default
#line hidden

            
            #line 255 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Volume.html"); 


#line default
#line hidden

            
            #line 256 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/VproAMT.html"); 


#line default
#line hidden

            
            #line 257 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/Warranty.html"); 


#line default
#line hidden

            
            #line 258 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/WindowsCluster.html"); 


#line default
#line hidden

            
            #line 259 "d:\MileTra\inetpub\wwwroot\DataDictionary\Default.aspx"
 // This is the last fragment. The write that follows must stay after it so that the container div
 // wraps every section.
 Server.Execute(LS.General.PathPrefix() + "DataDictionary/WinSAT.html"); 


#line default
#line hidden
            // Closes the div opened at the end of the first write. It is reached only when every
            // fragment has executed without throwing.
            __w.Write("\r\n</div>\r\n");
        }
        
        /// <summary>
        /// Invokes the ASP.NET page framework initialization phase.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization runs first and the control tree is built next, so the render
            // delegate is in place before the rest of the page lifecycle.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
            // Attaches the shared wrapped dependency object to this request's response,
            // registering the .aspx file as a file dependency of the response. The static field is
            // already filled because the constructor runs before FrameworkInitialize on the same
            // instance.
            this.AddWrappedFileDependencies(global::ASP.datadictionary_default_aspx.@__fileDependencies);
            // Turns on request validation for this request. After this call, reading form, query
            // string or cookie values that contain markup-like input raises
            // HttpRequestValidationException at the moment they are accessed.
            this.Request.ValidateInput();
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            // A fixed value identifying this page type to the framework, which uses it where a
            // type-specific hash is needed, such as view-state checks. Changing it changes that
            // value for every request to this page.
            return 909526700;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            // Delegates to the base page, which runs the full lifecycle: FrameworkInitialize, then
            // the later phases ending in the render delegate __Render__control1.
            base.ProcessRequest(context);
        }
    }
}
