/*
 * Serves the CleditorActions page as an HTTP handler whose output is an image-upload dialog
 * fragment. The constructor records the file dependencies once per process in static fields.
 * FrameworkInitialize then installs the render delegate, registers those dependencies and turns on
 * request validation. ProcessRequest hands control to the base page lifecycle. Rendering reads the
 * action, in and bn request values and writes markup only for the imgupload action.
 */
namespace ASP {
    using System;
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
    ///cleditor_cleditoractions_aspx 的源代码。
    ///</summary>
    public class cleditor_cleditoractions_aspx : global::cleditor_CleditorActions, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set after the first construction, so later instances reuse the cached dependency object
        /// instead of rebuilding it.
        /// </summary>
        private static bool @__initialized;

        private static object @__fileDependencies;

        /// <summary>
        ///cleditor_cleditoractions_aspx 的构造函数。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public cleditor_cleditoractions_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/cleditor/CleditorActions.aspx";
            if ((global::ASP.cleditor_cleditoractions_aspx.@__initialized == false)) {
                dependencies = new string[2];
                dependencies[0] = "~/cleditor/CleditorActions.aspx";
                dependencies[1] = "~/cleditor/CleditorActions.aspx.cs";
                global::ASP.cleditor_cleditoractions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.cleditor_cleditoractions_aspx.@__initialized = true;
            }
        }

        /// <summary>
        ///构建控件树。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(cleditor_cleditoractions_aspx @__ctrl) {
            this.InitializeCulture();
            // All page output comes from this render delegate rather than from child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            // Any other action value, or none at all, renders an empty body.
            if (((this.Request["action"] == "imgupload") 
                        == true)) {
                double iframenumber;

                string iframname;

                // Next(0, 1000) yields 0 to 999, so adding 1 gives 1 to 1000, and Floor leaves
                // that whole number unchanged.
                iframenumber = Math.Floor((new System.Random().Next(0, 1000) + 1d));
                iframname = ("__upload_iframe" + iframenumber);

                @__w.Write("\r\n    <table cellpadding=\"0\" cellspacing=\"0\">\r\n        <tr><td>");

                @__w.Write(LS.Tr.Do("Choose a File", LS.Tr.TranslationEncoding.Html));

                @__w.Write(":</td></tr>\r\n        <tr>\r\n            <td>\r\n                <form method=\"post" +
                        "\" enctype=\"multipart/form-data\" target=\"");

                // The number is appended twice, so for 42 the target is __upload_iframe4242. The
                // iframe at the end uses the same expression, so the form posts into that hidden
                // iframe instead of replacing the page.
                @__w.Write(System.Web.HttpUtility.HtmlEncode((iframname + iframenumber)));

                @__w.Write("\">\r\n                    <input id=\"");

                // The caller-supplied in value becomes both the id and the name of the file input,
                // so the posted file field carries that name.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["in"]));

                @__w.Write("\" name=\"");

                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["in"]));

                @__w.Write("\" type=\"file\" style=\"margin-bottom: 5px; margin-top: 3px; width: 250px; height:" +
                        " 25px;\" accept=\".png, .gif, .bmp, .ico, .jpeg, .jpg\"/>\r\n                    ");

                // Writes the markup returned by GetCsrfHtml inside the form, so it is submitted
                // together with the file.
                @__w.Write(LS.General.GetCsrfHtml());

                @__w.Write("\r\n                </form>\r\n            </td>\r\n        </tr>\r\n        <tr><td>");

                @__w.Write(LS.Tr.Do("Or enter a URL", LS.Tr.TranslationEncoding.Html));

                @__w.Write(":</td></tr>\r\n        <tr><td><input type=\"text\" size=\"40\" value=\"\" style=\"mar" +
                        "gin-bottom: 5px; margin-top: 3px; width: 250px; height: 22px;\"/></td></tr>\r\n        <" +
                        "tr><td><input type=\"button\" value=\"");

                @__w.Write(LS.Tr.Do("Submit", LS.Tr.TranslationEncoding.Html));

                @__w.Write("\" id=\"");

                // The Submit button's id comes from the bn request value, HTML-encoded like the
                // other request values.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(this.Request["bn"]));

                @__w.Write("\"></td></tr>\r\n    </table>\r\n    <iframe style=\"width:0;height:0;border:0;\" name=\"" +
                        "");

                @__w.Write(System.Web.HttpUtility.HtmlEncode((iframname + iframenumber)));

                @__w.Write("\" />\r\n");
            }
        }

        /// <summary>
        ///初始化框架。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.cleditor_cleditoractions_aspx.@__fileDependencies);
            // Called last, after the dependencies are registered. It makes later reads of request
            // collections, such as those in the render method, subject to ASP.NET request
            // validation.
            this.Request.ValidateInput();
        }

        /// <summary>
        ///代码块的哈希值。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1343367297;
        }

        /// <summary>
        ///处理请求。
        ///</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
