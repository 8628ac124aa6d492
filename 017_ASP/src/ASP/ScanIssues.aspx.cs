/*
 * Renders an asset's scan-issue panel as raw HTML written straight to the response, driven
 * entirely by ViewModel. The constructor records the page's file dependencies once in static
 * fields, FrameworkInitialize builds the control tree and attaches those dependencies, and
 * building the tree registers __Render__control1 as the only render routine. At render time the
 * method writes nothing unless there are errors or the machine is an unscanned Windows asset.
 * Otherwise it writes one outer div and table and picks one of several row sets: a multi-error
 * summary, a per-cause explanation for unscanned Windows assets, credential or permission rows, a
 * WMI repair row, a generic error, or a "not yet scanned" notice.
 */
namespace ASP
{
    using System;
    using System.Web;
    using System.Web.UI;

    /// <summary>
    /// The page derives from Asset_ScanIssues and is also an IHttpHandler, so the framework can
    /// hand it requests directly; every value it renders is read through ViewModel.
    /// </summary>
    public class asset_scanissues_aspx : global::Asset_ScanIssues, System.Web.IHttpHandler
    {
        /// <summary>
        /// Static, so it is shared by every instance in the application domain; once the first
        /// constructor sets it, later instances reuse the dependency list instead of rebuilding it.
        /// </summary>
        private static bool __initialized;

        /// <summary>
        /// Holds the wrapped dependency list built by the first constructor and shared by all
        /// instances; FrameworkInitialize passes it to AddWrappedFileDependencies on each request.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// Runs for every request instance; only the first run does the dependency setup guarded by
        /// __initialized.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public asset_scanissues_aspx()
        {
            // The app-relative path gives the page its location, against which "~"-style paths are
            // resolved.
            this.AppRelativeVirtualPath = "~/Asset/ScanIssues.aspx";
            if ((__initialized == false))
            {
                // The two dependencies are the page markup and its code-behind file; the array
                // length must match the number of entries filled below.
                string[] fileDependencies = new string[2];
                fileDependencies[0] = "~/Asset/ScanIssues.aspx";
                fileDependencies[1] = "~/Asset/ScanIssues.aspx.cs";
                // The array is wrapped before being cached so that later requests can pass it
                // straight to AddWrappedFileDependencies.
                __fileDependencies = this.GetWrappedFileDependencies(fileDependencies);
                __initialized = true;
            }
        }
        
        /// <summary>
        /// Called from FrameworkInitialize with the page itself as the control to set up.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(asset_scanissues_aspx @__ctrl)
        {
            // The panel is output only and keeps no state between posts, so view state is turned
            // off for it.
            @__ctrl.EnableViewState = false;
            // The culture is set here, before the render delegate is registered, so any
            // culture-dependent formatting during rendering uses it.
            this.InitializeCulture();
            // Registering this delegate makes __Render__control1 produce the page's whole output
            // in place of default child-control rendering.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        
        /// <summary>
        /// Writes the panel markup piece by piece; some values are HtmlEncoded, while DateTag,
        /// TitleIcon, ScanIssueFoundTr and PathPrefix are written unencoded, so any markup they
        /// contain reaches the page as markup.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer)
        {
            // When there are no errors and the asset is not an unscanned Windows machine, the
            // method writes nothing, so the response body is empty.
            if (ViewModel.Errors.Count > 0 || ViewModel.IsUnscannedWindows)
            {
                // The class name is built from two writes; with Popup true the attribute becomes
                // class="scanIssuesPopup", otherwise class="scanIssues".
                @__w.Write("\r\n    <div class=\"scanIssues");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(((ViewModel.Popup) 
                                    ? "Popup" 
                                    : "")));
                @__w.Write("\">\r\n        ");
                // DateTag is emitted raw just inside the div, ahead of the table.
                @__w.Write(ViewModel.DateTag);
                @__w.Write("\r\n        <table border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n            <tr" +
                        ">\r\n                ");

                                  // The 50px warning-icon cell appears only outside popup mode, so
                                  // a popup shows one cell per row instead of two.
                                  if (!ViewModel.Popup)
                                  { 
                
                @__w.Write("\r\n                    <td>\r\n                        <div style=\"width: 50px;\">\r" +
                        "\n                            <center>\r\n                                <img src=\"");
                // PathPrefix is prepended to every image and page URL in this method, so links
                // resolve from the site root prefix rather than from this page's folder.
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/Warning32.png\" width=\"24\" height=\"24\" hspace=\"4\" align=\"absbottom\"/" +
                        ">\r\n                            </center>\r\n                        </div>\r\n  " +
                        "                  </td>\r\n                ");

                    } 
                
                @__w.Write("\r\n                <td style=\"width: 100%;\">\r\n                    <table width=" +
                        "\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"1\">\r\n                        ");

                            // Inside this branch Errors has at least one item, which is what makes
                            // the later Errors[0] reads valid.
                            if (ViewModel.Errors.Count > 0)
                            {
                                // With two or more errors no single cause is shown; for example 3
                                // errors produce "3 scan issues detected during last scan" plus a
                                // link to the full list.
                                if (ViewModel.Errors.Count > 1)
                                {
                                

                @__w.Write("\r\n                                <tr>\r\n                                    <td>\r\n                                        ");
                @__w.Write(ViewModel.TitleIcon);
                @__w.Write("<strong>");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Errors.Count));
                @__w.Write(" scan issues detected during last scan</strong>\r\n                                    </td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td>See the full list in the Scan issues tab.</td>\r\n                                </tr>\r\n                                <tr>\r\n                                    <td>\r\n                                        <a href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("Asset/errors.aspx?AssetID=");
                // The asset id is encoded because it lands inside the href attribute value of the
                // errors link.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.AssetId));
                @__w.Write("\">Check all scan issues</a>\r\n                                    </td>\r\n                                </tr>\r\n                            ");

                                     }
                                     else if (ViewModel.IsUnscannedWindows) { switch (ViewModel.ScanError) {
                                         // This switch reads ViewModel.ScanError, not
                                         // Errors[0].ErrorType, and is reached only with exactly
                                         // one error on an unscanned Windows asset.
                                         case LS.Enums.ScanError.WmiDisabled: 
                                 
                // Most cases start with the shared ScanIssueFoundTr row and add one explanation
                // row; AccessDenied and default write their own titled rows instead.
                @__w.Write(ViewModel.ScanIssueFoundTr);
                @__w.Write("\r\n                                        <tr>\r\n                          " +
                        "                  <td>\r\n                                                " +
                        "WMI service is disabled on this machine.\r\n                                "+
                        "            </td>\r\n                                        </tr>\r\n          " +
                        "                              ");

                                     break; 
                                
                                         case LS.Enums.ScanError.UnknownHost: 
                                 
                @__w.Write(ViewModel.ScanIssueFoundTr);
                @__w.Write("\r\n                                        <tr>\r\n                          " +
                        "                  <td>\r\n                                                " +
                        "Computer name <b>");
                // The asset name is encoded before being placed in the bold span of the
                // name-resolution message.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.AssetName));
                @__w.Write("</b> does not resolve to an IP address.<br />\r\n                         " +
                        "                       Please check your <strong>DNS settings</strong>" +
                        ".\r\n                                            </td>\r\n                   " +
                        "                     </tr>\r\n                                        ");

                                     break; 
                                
                                         // AccessDenied lists two causes; the asset name fills the
                                         // privileges item and Errors[0].ErrorText is shown as the
                                         // subject of the incorrect username/password item.
                                         case LS.Enums.ScanError.AccessDenied: 
                                 
                @__w.Write("\r\n                                        <tr>\r\n                          " +
                        "                  <td>\r\n                                                " +
                        "");
                @__w.Write(ViewModel.TitleIcon);
                @__w.Write("<strong>Scanning Access denied - possible causes:</strong>.\r\n                                            </td>\r\n                                        </tr>\r\n                                        <tr>\r\n                                            <td>\r\n                                                <ul>\r\n                                                    <li>Scanning credential is <strong>missing  administrative privileges</strong> on <b>");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.AssetName));
                @__w.Write("</b>.</li>\r\n                                                    <li>Username/password incorrect for:\r\n                                                        <b>");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Errors[0].ErrorText));
                @__w.Write("</b>\r\n                                                    </li>\r\n                                                </ul>\r\n                                            </td>\r\n                                        </tr>\r\n\r\n                                        ");

                                    // The current user's permission is checked on each render, so
                                    // only users allowed to edit credentials get the Edit
                                    // credentials row.
                                    if (LS.User.Current().IsInRole(LS.Enums.Permission.EditCredentials))
                                        { 

                @__w.Write("\r\n                                            <tr>\r\n                                                <td>\r\n                                                    <a href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("Scanning/Credentials/\">Edit credentials</a>\r\n                                                </td>\r\n                                            </tr>\r\n                                        ");

                                    } 
                                    // The workgroup help row is added only when IsWorkgroupName
                                    // classifies ViewModel.Domain as a workgroup.
                                    if (LS.General.IsWorkgroupName(ViewModel.Domain)) { 

                @__w.Write("\r\n                                            <tr>\r\n                                                <td>\r\n                                                    <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/lookup.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />\r\n                                                    <a href=\"https://community.docs.example/t5/requirements/windows-workgroup-scanning-requirements/ta-p/64258\" target=\"_blank\" style=\"word-wrap: break-word; word-break: break-all;\">Learn how to configure workgroup computers for remote scanning</a>\r\n                                                </td>\r\n                                            </tr>\r\n                                        ");

                                    } 
                                break; 
                                
                                         case LS.Enums.ScanError.AccessFirewalled: 
                                 
                // AccessFirewalled means the host answered but was blocked, while
                // UnknownHostOrFirewalled below leaves offline and firewalled undistinguished.
                @__w.Write(ViewModel.ScanIssueFoundTr);
                @__w.Write("\r\n                                        <tr>\r\n                          " +
                        "                  <td>\r\n                                                " +
                        "Computer is <b>online</b> but <b>firewalled</b>.\r\n                       " +
                        "                     </td>\r\n                                        </tr>\r\n  " +
                        "                                      ");

                                     break; 
                                
                                         case LS.Enums.ScanError.UnknownHostOrFirewalled: 
                                 
                @__w.Write(ViewModel.ScanIssueFoundTr);
                @__w.Write("\r\n                                        <tr>\r\n                          " +
                        "                  <td>\r\n                                                " +
                        "Computer is <b>offline</b> or <b>firewalled</b>.\r\n                                            </td>\r\n                                        </tr>" +
                        "\r\n                                        ");

                                     break; 
                                
                                         // Any other ScanError falls back to the first error's
                                         // CfgName as a bold title and its ErrorText underneath.
                                         default: 
                                 
                @__w.Write("\r\n                                        <tr>\r\n                          " +
                        "                  <td>");
                @__w.Write(ViewModel.TitleIcon);
                @__w.Write("<strong>");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Errors[0].CfgName));
                @__w.Write("</strong></td>\r\n                                        </tr>\r\n             " +
                        "                           <tr>\r\n                                       " +
                        "     <td>");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Errors[0].ErrorText));
                @__w.Write("</td>\r\n                                        </tr>\r\n                  " +
                        "                      ");

                                break; } 
                                
                // Written after whichever case ran, so every unscanned Windows explanation ends
                // with the troubleshooting guide row.
                @__w.Write("\r\n                                <tr>\r\n                                  " +
                        "  <td>\r\n                                        <img src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("images/hand.png\" alt=\"\" width=\"16\" height=\"16\" align=\"absbottom\" />\r\n " +
                        "                                       Find solutions to common problems i" +
                        "n the <a href=\"https://community.docs.example/t5/troubleshooting-scanning-i" +
                        "ssues/scanning-troubleshooting-guide/ta-p/64244\" target=\"_blank\">troubleshoo" +
                        "ting guide</a>\r\n                                    </td>\r\n                " +
                        "                </tr>\r\n                            ");
         } else if (ViewModel.Errors[0].ErrorType == (int)LS.Enums.ScanError.WindowsBadCredentialsUserInput || ViewModel.Errors[0].ErrorType == (int)LS.Enums.ScanError.WindowsAccessDenied || ViewModel.Errors[0].ErrorType == (int)LS.Enums.ScanError.WindowsMissingServices || ViewModel.Errors[0].ErrorType == (int)LS.Enums.ScanError.WindowsLoginTypeAccessDenied || ViewModel.Errors[0].ErrorType == (int)LS.Enums.ScanError.UnixInsufficientPermissions || ViewModel.Errors[0].ErrorType == (int)LS.Enums.ScanError.UnixSudoFailed) { 

                // This branch covers a single error whose ErrorType matches one of six Windows or
                // Unix credential and permission codes, compared as integers through the enum
                // casts.
                @__w.Write(ViewModel.ScanIssueFoundTr);
                @__w.Write("\r\n                                    <tr>\r\n                                  " +
                        "      <td>\r\n                                            ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Errors[0].ErrorText));
                @__w.Write("\r\n                                            ");

                // Only the two Unix codes, insufficient permissions and sudo failure, add the
                // sentence pointing to the Unix scanning requirements.
                if ((ViewModel.Errors[0].ErrorType == (int)LS.Enums.ScanError.UnixInsufficientPermissions || ViewModel.Errors[0].ErrorType == (int)LS.Enums.ScanError.UnixSudoFailed)) {

                @__w.Write("\r\n                                                <span>&nbsp;Please check the credential permissions on the asset and verify if <a href=\"https://www.docs.example/knowledgebase/linux-and-unix-scanning-requirements/\">these requirements</a> are met.</span>\r\n                                            ");
                } 

                @__w.Write("\r\n                                        </td>\r\n                             " +
                        "       </tr>\r\n                                    <tr>\r\n                      " +
                        "                  <td>\r\n                                            ");

                    // The cell and row around this link are written regardless, so a user without
                    // EditCredentials sees an empty row here.
                    if (LS.User.Current().IsInRole(LS.Enums.Permission.EditCredentials))
                    { 

                @__w.Write("\r\n                                                <a href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("Scanning/Credentials/\">Edit credentials</a>\r\n                          " +
                        "                  ");

                    } 
                    
                @__w.Write("\r\n                                        </td>\r\n                        " +
                        "            </tr>\r\n\t\t\t\t\t            ");
         } else if (ViewModel.ScanError == LS.Enums.ScanError.WmiRepositoryCorrupt) { 

                // Reached with one error that is neither on an unscanned Windows asset nor in the
                // six credential codes; the WMI check reads ViewModel.ScanError while the text
                // shown comes from Errors[0].
                @__w.Write("\r\n                                    <tr>\r\n                              " +
                        "          <td>");
                @__w.Write(ViewModel.TitleIcon);
                @__w.Write("<strong>");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Errors[0].CfgName));
                @__w.Write("</strong></td>\r\n                                    </tr>\r\n               " +
                        "                     <tr>\r\n                                        <td" +
                        "><span>");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Errors[0].ErrorText));
                @__w.Write(" </span><a href=\"https://www.docs.example/knowledgebase/how-to-repair-a" +
                        "-corrupt-wmi-installation/\" target=\"_blank\" style=\"word-wrap: break-word; w" +
                        "ord-break: break-all;\">Repair WMI</a><span> on this computer to resolve the i" +
                        "ssue</span></td>\r\n                                    </tr>\r\n             " +
                        "                   ");

                    } else { 

                // Final fallback for a single error: ErrorMsg becomes the bold title and ErrorText
                // the body, both encoded.
                @__w.Write("\r\n                                    <tr>\r\n                              " +
                        "          <td>\r\n                                            ");
                @__w.Write(ViewModel.TitleIcon);
                @__w.Write("<strong>");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Errors[0].ErrorMsg));
                @__w.Write("</strong>\r\n                                        </td>\r\n                " +
                        "                    </tr>\r\n                                    <tr>\r\n    " +
                        "                                    <td>\r\n                                 " +
                        "           ");
                @__w.Write(System.Web.HttpUtility.HtmlEncode(ViewModel.Errors[0].ErrorText));
                @__w.Write("\r\n                                        </td>\r\n                        " +
                        "            </tr>\r\n                                ");

                    }
                } 
                else if (ViewModel.IsUnscannedWindows)
                {

                // With no errors but an unscanned Windows asset, only this one notice row is shown
                // inside the table.
                @__w.Write("\r\n                            <tr>\r\n                                <td>");
                @__w.Write(ViewModel.TitleIcon);
                @__w.Write("<strong>Computer is not yet scanned.</strong></td>\r\n                     " +
                        "       </tr>\r\n                        ");

                            }
                            
                // Closes the inner table, the outer table and the div; every branch that passes
                // the opening check reaches this write, so the markup is always closed.
                @__w.Write("\r\n                    </table>\r\n                </td>\r\n            </" +
                        "tr>\r\n        </table>\r\n    </div>\r\n");

            } 
        }
        
        /// <summary>
        /// The order matters: base setup first, then the control tree with its render delegate,
        /// then the shared dependencies, then request validation.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            // ValidateInput turns on request validation, so later reads of form, query string or
            // cookie values are checked for potentially dangerous content.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a fixed value, so every instance of this page reports the same type hash.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode()
        {
            return -879922402;
        }
        
        /// <summary>
        /// Handling is passed entirely to the base page pipeline, which runs FrameworkInitialize
        /// and eventually the registered render delegate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(HttpContext context)
        {
            base.ProcessRequest(context);
        }
    }
}
