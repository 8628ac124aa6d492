/*
 * Shows one web address in an iframe, with an edit panel (hidden by inline style) for changing the
 * address, the height, the title and an optional list of addresses per weekday. The constructor
 * stores the file dependency list once in static fields. FrameworkInitialize then builds a control
 * tree of one form holding one save button, and it installs two render delegates. At render time
 * __Render__control1 sends no-cache headers, styles and client script, then renders the form. The
 * form's delegate __RenderWidgetForm writes the edit panel, the save button and the iframe. The
 * values shown (url, height, Title, URLs, UrlUsed, dailyURL, TabControlID) are inherited from
 * Widgets_Site and are not set here.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Enums;

namespace ASP
{
    public class widgets_iframe_aspx : global::Widgets_Site, System.Web.IHttpHandler
    {

        #region Web Form Designer generated code

        [System.Diagnostics.DebuggerNonUserCode()]
        override protected void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Builds the form and the save button and installs both render delegates. Without this
            // call the page would have no form, no button and no markup of its own to render.
            __BuildControlTree(this);
            // Registers the dependency list that the first constructor call stored in the static
            // __fileDependencies.
            this.AddWrappedFileDependencies(__fileDependencies);
            // Turns on ASP.NET request validation, so form, query string and cookie values read
            // later are checked for markup when they are accessed.
            this.Request.ValidateInput();
        }
        
        
        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(widgets_iframe_aspx __ctrl)
        {
            __ctrl.ContentType = "text/html";
            __ctrl.ResponseEncoding = "utf-8";
            // With view state and event validation off, the page writes no view state field, and
            // the save button's postback is not checked against registered event arguments.
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            // Culture settings are applied before any controls are created below.
            this.InitializeCulture();

            System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            // The form is the page's only parsed child, so it is Controls[0] when
            // __Render__control1 renders it.
            @__ctrl1 = this.__BuildControlWidgetForm();

            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl1);
            // This delegate replaces normal child rendering. __Render__control1 writes the page's
            // own markup and places the form where it calls Controls[0].RenderControl.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }

#endregion

        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode()
        {
            return 116551084;
        }
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            base.ProcessRequest(context);
        }
        
        /// <summary>
        /// Shared by all instances. __initialized guards the one-time computation of
        /// __fileDependencies in the constructor, and FrameworkInitialize reads the stored list on
        /// every request.
        /// </summary>
        private static bool __initialized;

        private static System.Object __fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public widgets_iframe_aspx()
        {
            this.AppRelativeVirtualPath = "~/Widgets/Iframe.aspx";
            // Only the first instance builds the dependency list; later instances reuse the static
            // value.
            if ((global::ASP.widgets_iframe_aspx.__initialized == false))
            {
                System.String[] dependencies = new System.String[2];
                // Both the page markup and its code-behind file are listed, so a change to either
                // one is tracked.
                dependencies[0] = "~/Widgets/Iframe.aspx";
                dependencies[1] = "~/Widgets/Iframe.aspx.cs";
                global::ASP.widgets_iframe_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.widgets_iframe_aspx.__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.Button __BuildControlsave() {
            System.Web.UI.WebControls.Button @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((System.Web.UI.WebControls.Button)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Button))));
            }
            else
            {
                @__ctrl = new System.Web.UI.WebControls.Button();
            }
            // Assigns the inherited save field, so the rest of the page works with this same
            // button instance.
            this.save = @__ctrl;
            // The skin is applied before CssClass and ID are set, so these explicit values win
            // over anything the skin assigns.
            @__ctrl.ApplyStyleSheetSkin(this);
            @__ctrl.CssClass = "widgetssavebutton";
            @__ctrl.ID = "save";

            return @__ctrl;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlWidgetForm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else
            {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.WidgetForm = @__ctrl;
            @__ctrl.ID = "WidgetForm";
            // A form target of frmwidget makes the browser submit the form into the window or
            // frame with that name, instead of replacing this page.
            @__ctrl.Target = "frmwidget";

            System.Web.UI.WebControls.Button @__ctrl1;
            // The save button is the form's only parsed child, so __RenderWidgetForm finds it at
            // Controls[0].
            @__ctrl1 = this.__BuildControlsave();

            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            // __RenderWidgetForm replaces the form's default child rendering and decides where the
            // button appears among the literal markup.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderWidgetForm));
            return @__ctrl;
        }

        /// <summary>
        /// Writes the edit panel first, then the iframe holder. Each stored value placed in a value
        /// or src attribute is HTML-encoded. TabControlID is written as is into ids, so those ids
        /// match the selectors written by __Render__control1.
        /// </summary>
        private void __RenderWidgetForm(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        <div class=\"editpanel\" style=\"display: none;padding:4px;\">\r\n            <table width=\"100%\" style=\"margin-left: -3px;\">\r\n                <tr>\r\n                    <td style=\"width: 50px;\"><label style=\"width: 50px;\" for=\"siteURL\">URL:</label></td>\r\n                    <td style=\"width: 100%;\"><input type=\"text\" style=\"width: 90%;\" name=\"siteURL\" id=\"siteURL\" value=\"");
#line 81 "..\Widgets\Iframe.aspx"
// Encoding keeps a quote in the stored URL from ending the value attribute early: a " in the URL
// is written as &quot;.
__w.Write(HttpUtility.HtmlEncode(url));
#line default
#line hidden
            __w.Write("\" required/></td>\r\n                </tr>\r\n            </table>\r\n            <table width=\"100%\" style=\"margin-left: -3px;\">\r\n                <tr>\r\n                    <td><label for=\"siteHeight\">Height:&nbsp;<input type=\"text\" class=\"number\" style=\"width: 30px;\" name=\"siteHeight\" id=\"siteHeight\" value=\"");
#line 85 "..\Widgets\Iframe.aspx"
__w.Write(HttpUtility.HtmlEncode(height));
#line default
#line hidden
            __w.Write("\"/>&nbsp;px</label></td>\r\n                </tr>\r\n            </table>\r\n            <table width=\"100%\" style=\"margin-left: -3px;\">\r\n                <tr>\r\n                    <td><label for=\"siteTitle\">Title:&nbsp;<input type=\"text\" style=\"width: 50%;\" name=\"siteTitle\" id=\"siteTitle\" value=\"");
#line 89 "..\Widgets\Iframe.aspx"
__w.Write(HttpUtility.HtmlEncode(Title));
#line default
#line hidden
            __w.Write("\"/></label></td>\r\n                </tr>\r\n            </table>\r\n            <table width=\"100%\">\r\n                <tr>\r\n                    <td><label for=\"dailyURL");
#line 93 "..\Widgets\Iframe.aspx"
// The same TabControlID suffix goes into the label's for, the checkbox's name and its id. This
// lets the label toggle this instance's checkbox, and lets the change handler in
// __Render__control1 find it by id.
__w.Write(TabControlID);
#line default
#line hidden
            __w.Write("\"><input type=\"checkbox\" name=\"dailyURL");
#line 93 "..\Widgets\Iframe.aspx"
                                                                                 __w.Write(TabControlID);
#line default
#line hidden
            __w.Write("\" id=\"dailyURL");
#line 93 "..\Widgets\Iframe.aspx"
                                                                                                                       __w.Write(TabControlID);
#line default
#line hidden
            __w.Write("\" ");
#line 93 "..\Widgets\Iframe.aspx"
                                                                                                                                                 // The checked attribute is written only when
                                                                                                                                                 // dailyURL is true, so the checkbox starts in the
                                                                                                                                                 // saved state.
                                                                                                                                                 if (dailyURL) { 
#line default
#line hidden
            __w.Write("checked=\"checked\"");
#line 93 "..\Widgets\Iframe.aspx"
                                                                                                                                                                      }
#line default
#line hidden
            __w.Write("/>&nbsp;Daily URL</label></td>\r\n                </tr>\r\n            </table>\r\n            <table id=\"widgetweek");
#line 95 "..\Widgets\Iframe.aspx"
__w.Write(TabControlID);
#line default
#line hidden
            __w.Write("\" width=\"100%\" style=\"margin-left: -3px;\" ");
#line 95 "..\Widgets\Iframe.aspx"
                                                                                  // The weekday table starts hidden when dailyURL is
                                                                                  // false. The client change handler later adds or
                                                                                  // removes the same hidden class as the checkbox
                                                                                  // changes.
                                                                                  if(!dailyURL) { 
#line default
#line hidden
            __w.Write("class=\"hidden\"");
#line 95 "..\Widgets\Iframe.aspx"
                                                                                                           }
#line default
#line hidden
            __w.Write(">\r\n                <tr>\r\n                    <td style=\"width: 50px;\"><label style=\"width: 50px;\" for=\"monURL\">Monday:</label></td>\r\n                    <td style=\"width: 100%;\"><input type=\"text\" style=\"width: 90%;\" name=\"monURL\" id=\"monURL\" value=\"");
#line 98 "..\Widgets\Iframe.aspx"
// Monday to Saturday read URLs[1] through URLs[6], and Sunday reads URLs[0]. URLs must therefore
// hold at least seven entries, with Sunday first; a shorter array throws here during rendering.
__w.Write(HttpUtility.HtmlEncode(URLs[1]));
#line default
#line hidden
            __w.Write("\"/></td>\r\n                </tr>\r\n                <tr>\r\n                    <td style=\"width: 50px;\"><label style=\"width: 50px;\" for=\"tueURL\">Tuesday:</label></td>\r\n                    <td style=\"width: 100%;\"><input type=\"text\" style=\"width: 90%;\" name=\"tueURL\" id=\"tueURL\" value=\"");
#line 102 "..\Widgets\Iframe.aspx"
__w.Write(HttpUtility.HtmlEncode(URLs[2]));
#line default
#line hidden
            __w.Write("\"/></td>\r\n                </tr>\r\n                <tr>\r\n                    <td style=\"width: 50px;\"><label style=\"width: 50px;\" for=\"wedURL\">Wednesday:</label></td>\r\n                    <td style=\"width: 100%;\"><input type=\"text\" style=\"width: 90%;\" name=\"wedURL\" id=\"wedURL\" value=\"");
#line 106 "..\Widgets\Iframe.aspx"
__w.Write(HttpUtility.HtmlEncode(URLs[3]));
#line default
#line hidden
            __w.Write("\"/></td>\r\n                </tr>\r\n                <tr>\r\n                    <td style=\"width: 50px;\"><label style=\"width: 50px;\" for=\"thuURL\">Thursday:</label></td>\r\n                    <td style=\"width: 100%;\"><input type=\"text\" style=\"width: 90%;\" name=\"thuURL\" id=\"thuURL\" value=\"");
#line 110 "..\Widgets\Iframe.aspx"
__w.Write(HttpUtility.HtmlEncode(URLs[4]));
#line default
#line hidden
            __w.Write("\"/></td>\r\n                </tr>\r\n                <tr>\r\n                    <td style=\"width: 50px;\"><label style=\"width: 50px;\" for=\"friURL\">Friday:</label></td>\r\n                    <td style=\"width: 100%;\"><input type=\"text\" style=\"width: 90%;\" name=\"friURL\" id=\"friURL\" value=\"");
#line 114 "..\Widgets\Iframe.aspx"
__w.Write(HttpUtility.HtmlEncode(URLs[5]));
#line default
#line hidden
            __w.Write("\"/></td>\r\n                </tr>\r\n                <tr>\r\n                    <td style=\"width: 50px;\"><label style=\"width: 50px;\" for=\"satURL\">Saturday:</label></td>\r\n                    <td style=\"width: 100%;\"><input type=\"text\" style=\"width: 90%;\" name=\"satURL\" id=\"satURL\" value=\"");
#line 118 "..\Widgets\Iframe.aspx"
__w.Write(HttpUtility.HtmlEncode(URLs[6]));
#line default
#line hidden
            __w.Write("\"/></td>\r\n                </tr>\r\n                <tr>\r\n                    <td style=\"width: 50px;\"><label style=\"width: 50px;\" for=\"sunURL\">Sunday:</label></td>\r\n                    <td style=\"width: 100%;\"><input type=\"text\" style=\"width: 90%;\" name=\"sunURL\" id=\"sunURL\" value=\"");
#line 122 "..\Widgets\Iframe.aspx"
__w.Write(HttpUtility.HtmlEncode(URLs[0]));
#line default
#line hidden
            __w.Write("\"/></td>\r\n                </tr>\r\n            </table>\r\n            <br/>\r\n            ");
#line 126 "..\Widgets\Iframe.aspx"
// Controls[0] of the form is the save button, so the button is rendered here, after the weekday
// table and before the help icon.
parameterContainer.Controls[0].RenderControl(__w);
#line default
#line hidden
            __w.Write("&nbsp;<img class=\"infoImageBalloon\" style=\"cursor: help;margin-left: 3px; height: 14px; width: 14px;\" src=\"");
#line 126 "..\Widgets\Iframe.aspx"
                                                                                                                                                                                      // Image paths are built from LS.General.PathPrefix
                                                                                                                                                                                      // followed by a relative path, the same pattern used
                                                                                                                                                                                      // for every image in this file.
                                                                                                                                                                                      __w.Write(LS.General.PathPrefix());
#line default
#line hidden
            __w.Write("images/unknown16.png\" width=\"16\" height=\"16\" rel=\"1You might need to add the URL\'s domain to the \'AllowedContentDomains\' appsetting (space-delimited). This can be done using Tools/ConfigEditor.exe.\">\r\n        </div>\r\n\r\n        <p style=\"\"></p>\r\n\r\n        <div id=\"frameholder");
#line 129 "..\Widgets\Iframe.aspx"
__w.Write(TabControlID);
#line default
#line hidden
            __w.Write("\" style=\"height:");
#line 129 "..\Widgets\Iframe.aspx"
// The holder's height is the same height value shown in the edit panel, read as pixels. The iframe
// fills it through the 100% height rule in the style block.
__w.Write(HttpUtility.HtmlEncode(height));
#line default
#line hidden
            __w.Write("px;\">\r\n            <iframe class=\"loadingBG\" id=\"frame");
#line 130 "..\Widgets\Iframe.aspx"
__w.Write(TabControlID);
#line default
#line hidden
            __w.Write("\" src=\"");
#line 130 "..\Widgets\Iframe.aspx"
// UrlUsed, not url, is the iframe source, so the page loaded can differ from the value shown in
// the URL box.
__w.Write(HttpUtility.HtmlEncode(UrlUsed));
#line default
#line hidden
            __w.Write("\" marginheight=\"0\" marginwidth=\"0\" frameborder=\"0\"><p style=\"color: red;\">Your browser can\'t handle iFrames.</p></iframe>\r\n        </div>\r\n    ");
        }

        // Control tree construction method
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            
            this.Response.CacheControl = "no-cache";
            this.Response.AddHeader("Pragma", "no-cache");
            this.Response.Expires = -1;
            // Ids in the style block carry the TabControlID suffix. For example, with TabControlID
            // 7 the rules target only #frameholder7 and #frame7.
            __w.Write("\r\n\r\n<style type=\"text/css\">\r\n    #frameholder");
#line 138 "..\Widgets\Iframe.aspx"
__w.Write(TabControlID);
#line default
#line hidden
            __w.Write(" {\r\n        overflow:hidden;\r\n    }\r\n    #frame");
#line 140 "..\Widgets\Iframe.aspx"
__w.Write(TabControlID);
#line default
#line hidden
            __w.Write(" {\r\n        border:0;\r\n        width: 100%;\r\n        height: 100%;\r\n        background-repeat: no-repeat;\r\n        background-position: 50% 50%;\r\n        scrolling: auto;\r\n     }\r\n     .loadingBG \r\n     {\r\n        background-image: url(\"");
#line 148 "..\Widgets\Iframe.aspx"
                    // loadingBG puts a loading image behind the iframe, and errorBG puts an error
                    // image there instead. The script below switches from the first to the second.
                    __w.Write(LS.General.PathPrefix());
#line default
#line hidden
            __w.Write("images/loading.gif\");\r\n     }\r\n     \r\n     .errorBG \r\n     {\r\n         background-image: url(\"");
#line 152 "..\Widgets\Iframe.aspx"
                __w.Write(LS.General.PathPrefix());
#line default
#line hidden
            __w.Write("images/iframeErr.png\");\r\n     }\r\n     \r\n     .hidden \r\n     {\r\n        display: none;   \r\n     }\r\n</style>\r\n\r\n<script type=\"text/javascript\">\r\n    var urlUsed = \'");
#line 159 "..\Widgets\Iframe.aspx"
// JavaScriptStringEncode escapes quotes and backslashes, so UrlUsed stays inside the single-quoted
// script literal.
__w.Write(HttpUtility.JavaScriptStringEncode(UrlUsed));
#line default
#line hidden
            __w.Write("\';\r\n    $(document).ready(function () {\r\n        $(\"#frame");
#line 161 "..\Widgets\Iframe.aspx"
__w.Write(TabControlID);
#line default
#line hidden
            __w.Write("\").ready(function () {\r\n            $(\'#frame");
#line 162 "..\Widgets\Iframe.aspx"
// 2000 ms after the iframe's ready callback, its class is set to errorBG, replacing loadingBG. The
// switch is timed only; the frame's content is not tested first.
__w.Write(TabControlID);
#line default
#line hidden
            __w.Write("\').delay(2000).queue(function (next) {\r\n                $(this).attr(\'class\', \'errorBG\');\r\n                next();\r\n            });\r\n        });\r\n\r\n        $(\'#WTitle");
#line 167 "..\Widgets\Iframe.aspx"
__w.Write(TabControlID);
#line default
#line hidden
            // The widget's title element is looked up in window.top.document rather than in this
            // document, and its text is set to the encoded Title.
            __w.Write("\', window.top.document).text(\"");
#line 167 "..\Widgets\Iframe.aspx"
                                                    __w.Write(HttpUtility.HtmlEncode(Title));
#line default
#line hidden
            __w.Write("\");\r\n\r\n        $(document).on(\'change\', \'#dailyURL");
#line 169 "..\Widgets\Iframe.aspx"
__w.Write(TabControlID);
#line default
#line hidden
            // The handler is delegated on document, so it still applies if the checkbox is
            // replaced. Checking the box removes hidden from the weekday table, and unchecking
            // adds it back.
            __w.Write("\',\r\n            function () {\r\n                if (this.checked) $(\'#widgetweek");
#line 171 "..\Widgets\Iframe.aspx"
__w.Write(TabControlID);
#line default
#line hidden
            __w.Write("\').removeClass(\'hidden\');\r\n                else $(\'#widgetweek");
#line 172 "..\Widgets\Iframe.aspx"
__w.Write(TabControlID);
#line default
#line hidden
            __w.Write("\').addClass(\'hidden\');\r\n            });\r\n    });\r\n</script>\r\n\r\n<div class=\"dragbox-content\">\r\n    ");
#line 177 "..\Widgets\Iframe.aspx"
// Controls[0] here is the form, so the edit panel, button and iframe are written inside
// dragbox-content after the style and script blocks.
parameterContainer.Controls[0].RenderControl(__w);
#line default
#line hidden
            __w.Write("\r\n</div>\r\n");
        }
    }
}
#pragma warning restore 1591
