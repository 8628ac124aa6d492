/*
 * Five ASP.NET page handlers write HTML straight into an HtmlTextWriter: an asset detail table
 * picked by the subdet query value, a printable location map for one asset, a keyboard-shortcut
 * dialog form, a configuration report header, and one page that attaches no render method at all.
 * Each class follows the same life cycle. The constructor fills a static dependency list once per
 * type. FrameworkInitialize calls __BuildControlTree to set the encoding, switch off view state
 * and event validation and hook up __Render__control1, and that delegate then writes all the
 * markup. Request query values drive every branch, and in most places text taken from the request
 * or from data goes through HttpUtility.HtmlEncode before it is written.
 */
namespace ASP
{
    using System;
    using System.Data;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.SessionState;
    
    
    /// <summary>
    /// Declaring both IRequiresSessionState and IReadOnlySessionState gives the page read-only
    /// access to session state, so this request can read the session but cannot write to it.
    /// </summary>
    public class det_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler
    {
        
        /// <summary>
        /// Shared by every instance of the type; the first constructor call sets it, so the
        /// dependency array below is built and wrapped only once per type.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Wrapped dependency list built once by the constructor and handed to
        /// AddWrappedFileDependencies in FrameworkInitialize on each request.
        /// </summary>
        private static object @__fileDependencies;
        
        public det_aspx()
        {
            this.AppRelativeVirtualPath = "~/det.aspx";
            if ((det_aspx.@__initialized == false))
            {
                string[] dependencies = new string[] {
                        "~/det.aspx"};
                det_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                det_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Casts the context profile to DefaultProfile; the cast throws if the configured profile
        /// is a different type.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Returning false means handlers such as Page_Load are not wired up by method name, so the
        /// only output path is the render delegate.
        /// </summary>
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }
        
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Runs from FrameworkInitialize, before the normal page events. SetRenderMethodDelegate
        /// makes __Render__control1 do all the rendering, so the page has no server controls and
        /// view state is switched off.
        /// </summary>
        private void @__BuildControlTree(det_aspx @__ctrl) {
            @__ctrl.ContentType = "text/html";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes one outer table. Its body is either a vertical list of caption and value pairs
        /// when long=1, or a grid with a header row and one line per data row.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            // The permission check runs before any markup is written to the response.
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configlogs);
            string subdet = Request["subdet"];
            // Only letters, digits and underscores get through. A rejected value becomes empty, so
            // for example subdet=users is kept while subdet=a;b is reduced to "".
            if (((subdet != null) && !Regex.IsMatch(subdet, "^[A-Za-z0-9_]+$")))
            {
                subdet = "";
            }
            // The subdet value is appended to the fixed name, so users gives Web50hwusers, and an
            // empty or missing subdet gives plain Web50hw. The asset id is passed as the @assetid
            // parameter and never becomes part of the name.
            DataTable result = LS.DB.ExecuteObject(("Web50hw" + subdet), true, LS.DB.NewDBParameter("@assetid", Request["assetid"]));
            @__w.Write("\r\n<table width=\"100%\" border=\"0\" cellspacing=\"1\" cellpadding=\"0\">\r\n");
            int rowcount;
            int datacount = 0;
            // long=1 lays out each data row as a run of caption and value lines. Any other value,
            // or none, takes the grid branch below.
            if ((Request["long"] == "1"))
            {
                
                @__w.Write("\r\n  <tr>\r\n    <td>\r\n\t<table border=\"0\" cellpadding=\"1\" cellspacing=\"1\">\r\n\t  ");
                
                foreach (DataRow row in result.Rows)
                {
                    datacount++;
                    // The stripe counter restarts for each data row. With columns A, B and C, the
                    // B line gets class ne and A and C do not.
                    rowcount = 1;
                    foreach (DataColumn column in result.Columns)
                    {
                        // A column captioned notscanned, in any letter case, is skipped without
                        // advancing rowcount, so the stripes on the lines that follow still
                        // alternate.
                        if ((column.Caption.ToLowerInvariant() != "notscanned"))
                        {
                            
                            @__w.Write("\r\n              <tr ");
                            if (((rowcount % 2) 
                                        == 0))
                            {
                                @__w.Write("class=\"ne\"");
                            }
                            @__w.Write(">\r\n                <td align=\"right\" class=\"lijntje\"><b>");
                            @__w.Write(HttpUtility.HtmlEncode(column.Caption));
                            @__w.Write(":</b>&nbsp;</td>\r\n                <td class=\"lijntje\">");
                            // Values are looked up by the column caption, and the caption and the
                            // value are both HTML-encoded.
                            @__w.Write(HttpUtility.HtmlEncode(row[column.Caption]));
                            @__w.Write("&nbsp;</td>\r\n              </tr>\r\n              ");
                            rowcount++;
                        }
                    }
                }
                @__w.Write("\r\n    </table></td>\r\n  </tr>");
            }
            else
            {
                
                // Grid layout: a 16-pixel icon cell, then one cell per column, first in a header
                // row and then for each data row.
                @__w.Write("\r\n  <tr>\r\n    <td>");
                rowcount = 1;
                @__w.Write("\r\n    <table border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n      <tr><td width=\"16\" class=\"sorttable_nosort\">&nbsp;</td>\r\n      ");
                // After the header loop this holds the final column, and the row loop reads it. If
                // the result has no columns it stays null.
                DataColumn lastcolumn = null;
                foreach (DataColumn column in result.Columns)
                {
                    lastcolumn = column;
                    @__w.Write("\r\n        <td valign=\"middle\" class=\"tblcell\">");
                    string tmpcol = column.Caption.ToLowerInvariant();
                    // The six timestamp captions, compared in lower case, are all shown under the
                    // single header "Date", and the row loop below formats the same set of columns
                    // as dates.
                    if (((((((tmpcol == "lastseen") 
                                || (tmpcol == "last scanned")) 
                                || (tmpcol == "last changed")) 
                                || (tmpcol == "lastchanged")) 
                                || (tmpcol == "last seen")) 
                                || (tmpcol == "lastscanned")))
                    {
                        @__w.Write("Date");
                    }
                    else
                    {
                        @__w.Write(HttpUtility.HtmlEncode(column.Caption));
                    }
                    @__w.Write("</td>\r\n\t\t");
                }
                @__w.Write("\r\n        </tr>\t\t\r\n     ");
                // rowcount was set to 1 before the header, so the first data row written has no
                // class, the second gets class ne, and so on.
                foreach (DataRow row in result.Rows)
                {
                    // The test uses the last column's caption and not a value in the row. When the
                    // final column is captioned notscanned no data rows are written at all;
                    // otherwise every row is written.
                    if ((lastcolumn.Caption.ToLowerInvariant() != "notscanned"))
                    {
                        
                        @__w.Write("\t\r\n              <tr ");
                        if (((rowcount % 2) 
                                    == 0))
                        {
                            @__w.Write("class=\"ne\"");
                        }
                        @__w.Write(">\r\n\t\t      <td width=\"16\" class=\"lijntje\">\r\n              ");
                        // Request["subdet"] is null when the parameter is absent, and
                        // row["Disabled"] throws when the result has no column of that name.
                        // Either exception lands in the catch, which writes the same per-subdet
                        // icon as the else branch.
                        try
                        {
                            // Because && short-circuits, Disabled is read only when subdet is
                            // users. Its value is compared through ToString, so a boolean true
                            // matches "True" and users rows that are disabled get userdis.gif.
                            if ((Request["subdet"].ToLowerInvariant() == "users") && row["Disabled"].ToString() == "True")
                            {
                                
                                @__w.Write("\r\n                   <img src=\"");
                                @__w.Write(LS.General.PathPrefix());
                                @__w.Write("images/userdis.gif\" width=\"16\" height=\"16\" />\r\n\t\t        ");
                            }
                            else
                            {
                                @__w.Write("\r\n                    <img src=\"");
                                @__w.Write(LS.General.PathPrefix());
                                @__w.Write("images/");
                                // The icon name reads the query value again rather than the
                                // filtered subdet local, and is only HTML-encoded. For example
                                // subdet=printers gives images/printers.gif.
                                @__w.Write(HttpUtility.HtmlEncode(Request["subdet"]));
                                @__w.Write(".gif\" />");
                            }
                        }
                        catch
                        {
                            
                            @__w.Write("\r\n                <img src=\"");
                            @__w.Write(LS.General.PathPrefix());
                            @__w.Write("images/");
                            @__w.Write(HttpUtility.HtmlEncode(Request["subdet"]));
                            @__w.Write(".gif\" />\r\n\t\t\t    ");
                        }
                        @__w.Write("</td>\r\n\t\t    ");
                        foreach (DataColumn column in result.Columns)
                        {
                            @__w.Write("\t\t  \r\n            <td class=\"lef\">");
                            string tmpcol = column.Caption.ToLowerInvariant();
                            // Timestamp columns are cast to DateTime and written with the current
                            // user's DateFormat pattern. Every other cell is HTML-encoded and
                            // followed by a non-breaking space.
                            if ((((((((tmpcol == "lastseen") 
                                        || (tmpcol == "last scanned")) 
                                        || (tmpcol == "lastchanged")) 
                                        || (tmpcol == "last changed")) 
                                        || (tmpcol == "lastscanned")) 
                                        || (tmpcol == "last seen"))))
                            {
                                @__w.Write(((DateTime)(row[column.Caption])).ToString(LS.User.Current().DateFormat.ToString()));
                                @__w.Write("\r\n            ");
                            }
                            else
                            {
                                @__w.Write(HttpUtility.HtmlEncode(row[column.Caption]));
                                @__w.Write("&nbsp;");
                            }
                            @__w.Write("</td>\r\n\t\t    ");
                        }
                        @__w.Write("\r\n            </tr>");
                        // Counts only rows that were actually written, which keeps the ne stripes
                        // alternating.
                        rowcount++;
                    }
                }
                @__w.Write("\r\n    </table></td>\r\n  </tr>");
            }
            @__w.Write("\r\n</table>\r\n\r\n\r\n");
        }
        
        /// <summary>
        /// The control tree is set up before the dependencies are added. ValidateInput turns on
        /// request validation for the Request collections, which the render method later reads.
        /// </summary>
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(det_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        public override int GetTypeHashCode() {
            return -1502398170;
        }
        
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
namespace ASP {
    using System;
    using System.Data;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.SessionState;
    
    
    /// <summary>
    /// assetdata and relationoffset are not declared here, so they come from the PrintPreview base
    /// class; they must already be filled in when rendering starts.
    /// </summary>
    public class printpreview_aspx : global::PrintPreview, System.Web.IHttpHandler
    {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        public printpreview_aspx()
        {
            this.AppRelativeVirtualPath = "~/PrintPreview.aspx";
            if ((printpreview_aspx.@__initialized == false))
            {
                // Both the markup file and its code file are registered, so the page depends on
                // each of them.
                string[] dependencies = new string[] {
                        "~/PrintPreview.aspx",
                        "~/PrintPreview.aspx.cs"};
                printpreview_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                printpreview_aspx.@__initialized = true;
            }
        }
        
        private void @__BuildControlTree(printpreview_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes a full HTML document. The head, the scripts and the map body appear only for
        /// type=location.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            @__w.Write("\r\n\r\n<!DOCTYPE html>\r\n\r\n<html>\r\n\r\n    ");
            // Any other type value yields an empty html element. A missing type makes
            // Request["type"] null, so the ToString call throws after the doctype has been
            // written.
            if ((Request["type"].ToString() == "location"))
            {
                @__w.Write("\r\n        <head>\r\n            <title>Location - ");
                // Needs at least one row in assetdata, since the title uses the AssetName of
                // Rows[0].
                @__w.Write(HttpUtility.HtmlEncode(assetdata.Rows[0]["AssetName"]));
                @__w.Write("</title>\r\n            <link rel=\"stylesheet\" type=\"text/css\" href=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("css/style.aspx?");
                // The web version is appended as query text, so the stylesheet and jQuery URLs
                // change whenever that value changes.
                @__w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                @__w.Write("\" />\r\n            <script src=\"");
                @__w.Write(LS.General.PathPrefix());
                @__w.Write("js/jquery.min.js?");
                @__w.Write(HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
                @__w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n            <style type=\"text/css\">\r\n                #map \r\n                {\r\n                    float: left;\r\n                    position: relative;\r\n                    width: 100%;\r\n                }\r\n                #map > div\r\n                { \r\n                    height: auto;\r\n                    margin: 2px;\r\n                    padding: 3px;\r\n                    z-index: 10;\r\n                    background:#121212;\r\n\t                background:linear-gradient(#666666, #121212);\r\n\t                border: 1px solid #555555;\r\n                }\r\n                #map div span, #map div img \r\n                {\r\n                    float: left;\r\n                    margin-right: 2px;   \r\n                }\r\n                #map a\r\n                {\r\n                    color: #ffffff;\r\n                }\r\n                .draggable \r\n                {\r\n                    box-shadow: 7px 6px 8px #777777;\r\n                    border-radius: 5px;\r\n                }\r\n                .draggable img \r\n                {\r\n                    cursor: pointer;\r\n                }\r\n                div.assetpin:after {\r\n\t                content:\"\";\r\n\t                position:absolute;\r\n\t                bottom:-15px; /* value = - border-top-width - border-bottom-width */\r\n\t                left:2px; /* controls horizontal position */\r\n\t                border-width:15px 10px 0; /* vary these values to change the angle of the vertex */\r\n\t                border-style:solid;\r\n\t                border-color: #121212 transparent;\r\n                    display:block; \r\n                    width:0;\r\n                }\r\n                #userRelationsTable thead td \r\n                {\r\n                    color: #333333;   \r\n                }\r\n                div.positionedasset:after\r\n                {\r\n                    content:\"\";\r\n\t                position:absolute;\r\n\t                bottom:-14px; /* value = - border-top-width - border-bottom-width */\r\n\t                left:2px; /* controls horizontal position */\r\n\t                border-width:15px 10px 0; /* vary these values to change the angle of the vertex */\r\n\t                border-style:solid;\r\n\t                border-color: #00333E transparent;\r\n                    display:block; \r\n                    width:0;\r\n                }\r\n                #map div.positionedasset\r\n                { \r\n                    height: auto;\r\n                    margin: 2px;\r\n                    padding: 3px;\r\n                    z-index: 10;\r\n                    background:#00333E;\r\n\t                background:linear-gradient(#0077ff, #00333E);\r\n\t                border: none;\r\n                }\r\n            </style>\r\n            <script nonce=\"");
                // The nonce from ContentSecurityPolicyNonce is put on the inline script tag so
                // that the script can run under a content security policy that demands it.
                @__w.Write(HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
                @__w.Write("\" type=\"text/javascript\">\r\n                var mapscrolling = false;\r\n                var keypressed = false;\r\n                var locationfill = false;\r\n     \r\n                 $(document).ready(function () {\r\n             \r\n                    ");
                // With print=1 the ready handler first copies #map and replaces the whole body
                // with that copy, so everything else in the body is dropped before the code that
                // follows runs.
                if (((Request["print"] != null) 
                            && (Request["print"] == "1")))
                {
                    @__w.Write("\r\n                        var temp = $('#map').clone();\r\n                        $('body').html(temp);\r\n                    ");
                }
                // For columns 1 to 5, each cell in #relationsNewHeader takes the pixel width of
                // the matching cell in the second row of #userRelationsTable. The same copy is
                // repeated on every window resize.
                @__w.Write("\r\n\r\n                    for(var i = 1; i < 6; i++) {\r\n                        $('#relationsNewHeader td:nth-child(' + i + ')').css('width', $('#userRelationsTable tr:nth-child(2) td:nth-child(' + i + ')').width() + 'px');\r\n                    }\r\n         \r\n                    $(window).resize(function() {\r\n                        for(var i = 1; i < 6; i++) {\r\n                            $('#relationsNewHeader td:nth-child(' + i + ')').css('width', $('#userRelationsTable tr:nth-child(2) td:nth-child(' + i + ')').width() + 'px');\r\n                        }\r\n                    });\r\n         \r\n                    ");
                // The value "0;0" skips pin placement. Otherwise each div in #map is moved to its
                // data-left and data-top offsets and sized from its span: a 60-pixel span gives a
                // 100-pixel div, and a hidden span gives 18 pixels.
                if ((relationoffset != "0;0"))
                {
                    @__w.Write("\r\n                        $('#map div').each(function() {\r\n                            $(this).css({ 'left': $(this).data('left') + 'px', 'top': $(this).data('top') + 'px' });\r\n                            $(this).css('width', $(this).find('span').css('display') == 'none' ? '18px' : $(this).find('span').width() + 40 + 'px');\r\n                        });\r\n                    ");
                }
                // Triggering resize at the end makes the header widths get copied again after the
                // pins have been sized.
                @__w.Write("\r\n                     \r\n                 $(window).trigger('resize');\r\n                });\r\n            </script>\r\n        </head>\r\n        <body> \r\n            <div id=\"map\" style=\"width: 100%; height: 100%; position: relative; transform-origin: 0 0 0; -webkit-transform-origin: 0 0;\" data-zoom=\"1\">\r\n                <img style=\"background-color: rgba(255,255,255,0);\" id=\"headimg\" src=\"\r\n                    ");
                int assetid;
                // The picture is used only when AssetID parses as an int and
                // assetpictures/{id}.jpg exists under the mapped site root. Otherwise the generic
                // floormap.png is shown. For example AssetID=42 uses assetpictures/42.jpg if that
                // file exists.
                if (((int.TryParse(Request["AssetID"], out assetid) 
                            && File.Exists((Server.MapPath("~/ ") + ("assetpictures/" + (assetid + ".jpg")))))))
                {
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("assetpictures/");
                    @__w.Write(assetid);
                    @__w.Write(".jpg?ddd=");
                    // A random number from 0 to 9999 in the ddd parameter gives each load a
                    // different URL, so the browser does not reuse a cached copy of the picture.
                    @__w.Write(HttpUtility.HtmlEncode(new Random().Next(0, 10000)));
                }
                else
                {
                    @__w.Write(LS.General.PathPrefix());
                    @__w.Write("images/floormap.png");
                }
                @__w.Write("\r\n                \"/>\r\n                    \r\n            </div>\r\n            ");
                // The basic and AssetID values are passed through from the current query string as
                // they stand, and the executed page's output becomes part of this response.
                Server.Execute((LS.General.PathPrefix() 
                                + ("Asset/Location/LocationPins.aspx?basic=" 
                                + (Request["basic"] + ("&AssetID=" + Request["AssetID"])))));
                @__w.Write("\r\n        </body>\r\n    ");
            }
            @__w.Write("\r\n</html>\r\n");
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(printpreview_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        public override int GetTypeHashCode() {
            return -1665821364;
        }
        
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
namespace ASP {
    using System;
    using System.Data;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.SessionState;
    
    
    /// <summary>
    /// Rendering depends only on the request and on the shortcut cache. The GlobalActions base
    /// class supplies the rest of the page behaviour.
    /// </summary>
    public class globalactions_aspx : global::GlobalActions, System.Web.IHttpHandler
    {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        public globalactions_aspx()
        {
            this.AppRelativeVirtualPath = "~/GlobalActions.aspx";
            if ((globalactions_aspx.@__initialized == false))
            {
                string[] dependencies = new string[] {
                        "~/GlobalActions.aspx",
                        "~/GlobalActions.aspx.cs"};
                globalactions_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                globalactions_aspx.@__initialized = true;
            }
        }
        
        private void @__BuildControlTree(globalactions_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Only action=shortcutinfo writes anything; any other action leaves the response body
        /// empty.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            
            if ((Request["action"] == "shortcutinfo"))
            {
            @__w.Write("\r\n    <script nonce=\"");
            @__w.Write(HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            // The ready script finds the jQuery UI dialog around the form and removes its
            // #dialogCancel element.
            @__w.Write("\" type=\"text/javascript\">\r\n        $(document).ready(function () {\r\n            $(\'#shortcutinfofrm\').closest(\'.ui-dialog\').find(\'#dialogCancel\').remove();\r\n        });\r\n    </script>\r\n    <form id=\"shortcutinfofrm\">\r\n        <b style=\"float: left; margin-left: 35px; margin-bottom: 10px;\">");
            @__w.Write(LS.Tr.Do("Keyboard shortcuts", LS.Tr.TranslationEncoding.RawHtml));
            @__w.Write(":</b><br class=\"clear\"/>\r\n        <table class=\"configtable\" style=\"margin-left: 50px;\">\r\n            <thead><tr><th>");
            @__w.Write(LS.Tr.Do("Key", LS.Tr.TranslationEncoding.RawHtml));
            @__w.Write("</th><th>");
            @__w.Write(LS.Tr.Do("Purpose", LS.Tr.TranslationEncoding.RawHtml));
            @__w.Write("</th></tr></thead>\r\n            <tbody>\r\n                ");
            // The loop runs while holding a lock on the cached Shortcuts object, so other code
            // that locks the same object has to wait until the table has been written. The values
            // enumerated come from GetClonedCachedShortcuts.
            lock(LS.Controllers.CacheController.GetFromCache(LS.Enums.CacheItem.Shortcuts))
                    {
                        
                    foreach(LS.Models.Helpdesk.HDShortcut shortcut in LS.Controllers.Helpdesk.HDShortcutController.GetClonedCachedShortcuts().Values)
                    {
                        // && binds tighter than ||, so the test reads (id not 3 and id not 10) or
                        // IsAgent. Shortcuts 3 and 10 appear only for agents, and every other
                        // shortcut appears for every user.
                        if(shortcut.ShortcutID != 3 && shortcut.ShortcutID != 10 || LS.User.Current().IsAgent())
                        {
                            
                        @__w.Write("\r\n                        <tr><td style=\"text-align: center;\">");
                        // The key text is written as it stands, while the effect text next to it
                        // is HTML-encoded.
                        @__w.Write(shortcut.Key);
                        @__w.Write("</td><td>");
                        @__w.Write(HttpUtility.HtmlEncode(shortcut.GetEffectTranslation()));
                        // The single asterisk ties shortcuts 9 and 10 to the first footnote below
                        // the table.
                        if(shortcut.ShortcutID == 9 || shortcut.ShortcutID == 10)
                        {
                            @__w.Write(" *");
                        }
                        @__w.Write("</td></tr>\r\n                    ");
                    }
                    }
                    }
                
            // This row is written after the loop for every user, and its double asterisk points to
            // the second footnote.
            @__w.Write("\r\n                <tr><td style=\"text-align: center;\">Ctrl + Enter</td><td>");
            @__w.Write(LS.Tr.Do("Send note", LS.Tr.TranslationEncoding.RawHtml));
            @__w.Write(" **</td></tr>\r\n            </tbody>\r\n        </table>\r\n        <br class=\"clear\"/>\r\n        <br />\r\n        <i style=\"font-size: 11px; margin-left: 50px;\">* ");
            @__w.Write(LS.Tr.Do("Only work on single ticket page", LS.Tr.TranslationEncoding.RawHtml));
            @__w.Write("</i>\r\n        <br/>\r\n        <i style=\"font-size: 11px; margin-left: 50px;\">** ");
            @__w.Write(LS.Tr.Do("Only works on single ticket and new ticket pages", LS.Tr.TranslationEncoding.RawHtml));
            @__w.Write("</i>\r\n    </form>\r\n");
            }
            
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(globalactions_aspx.@__fileDependencies);
            // Request validation is off for this page.
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }
        
        public override int GetTypeHashCode() {
            return 1654595560;
        }
        
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
namespace ASP {
    using System;
    using System.Data;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.SessionState;
    
    
    /// <summary>
    /// Unlike the other pages, no render delegate is attached and no content type is set, so this
    /// class writes no markup of its own.
    /// </summary>
    public class goto_aspx : global::Gotopage, System.Web.IHttpHandler
    {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        public goto_aspx()
        {
            this.AppRelativeVirtualPath = "~/goto.aspx";
            if ((goto_aspx.@__initialized == false))
            {
                string[] dependencies = new string[] {
                        "~/goto.aspx",
                        "~/goto.aspx.cs"};
                goto_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                goto_aspx.@__initialized = true;
            }
        }
        
        private void @__BuildControlTree(goto_aspx @__ctrl) {
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(goto_aspx.@__fileDependencies);
            // (Mono has no Control.ValidateRequestMode; it validates request input only when ValidateInput is called)
        }
        
        public override int GetTypeHashCode() {
            return 5381;
        }
        
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
namespace ASP {
    using System;
    using System.Data;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.SessionState;
    
    
    /// <summary>
    /// Like the detail page, this class declares read-only session access and relies on no base
    /// class besides Page.
    /// </summary>
    public class configrep_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState, System.Web.IHttpHandler
    {
        
        private static bool @__initialized;
        
        private static object @__fileDependencies;
        
        public configrep_aspx()
        {
            this.AppRelativeVirtualPath = "~/configrep.aspx";
            if ((configrep_aspx.@__initialized == false))
            {
                string[] dependencies = new string[] {
                        "~/configrep.aspx"};
                configrep_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                configrep_aspx.@__initialized = true;
            }
        }
        
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected override bool SupportAutoEvents
        {
            get
            {
                return false;
            }
        }
        
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        private void @__BuildControlTree(configrep_aspx @__ctrl) {
            @__ctrl.ContentType = "text/html";
            @__ctrl.ResponseEncoding = "utf-8";
            @__ctrl.EnableViewState = false;
            @__ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }
        
        /// <summary>
        /// Writes a report header with an icon, the requested asset id and a caption. It then pulls
        /// in two more pages through Server.Execute.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configlogs);
            @__w.Write("\r\n<table width=\"100%\" border=\"0\" cellspacing=\"1\" cellpadding=\"0\">\r\n    <tr>\r\n        <td>\r\n            <table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n                <tr>\r\n                    <td>\r\n                        <table border=\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n                            <tr>\r\n                                <td valign=\"top\">\r\n                                    <img src=\"");
            @__w.Write(LS.General.PathPrefix());
            @__w.Write("images/report.png\" width=\"48\" height=\"48\" hspace=\"4\" />\r\n                                </td>\r\n                                <td>\r\n                                    <table border=\"0\" cellspacing=\"2\" cellpadding=\"0\">\r\n                                        <tr>\r\n                                            <td class=\"lijntje\">\r\n                                                <font size=\"4\"><b>\r\n                                                                   ");
            // The AssetID shown in the heading is HTML-encoded. When it is missing, nothing is
            // written there.
            @__w.Write(HttpUtility.HtmlEncode(Request["AssetID"]));
            @__w.Write("\r\n                                                                   ");
            // The raw QUERY_STRING is passed through so the included page sees the same parameters
            // as this request. For example AssetID=5 becomes incdescription.aspx?AssetID=5, and an
            // empty query leaves just a trailing question mark.
            Server.Execute("incdescription.aspx?" + Request.ServerVariables["QUERY_STRING"]);
            @__w.Write("</b></font>\r\n                                            </td>\r\n                                        </tr>\r\n                                        <tr>\r\n                                            <td class=\"bigt\">\r\n                                                Configuration report\r\n                                            </td>\r\n                                        </tr>\r\n                                    </table>\r\n                                </td>\r\n                            </tr>\r\n                        </table>\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n            ");
            // The second included page receives the same unchanged query string.
            Server.Execute("inc-comptitel.aspx?" + Request.ServerVariables["QUERY_STRING"]);
            @__w.Write("\r\n        </td>\r\n    </tr>\r\n</table>");
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(configrep_aspx.@__fileDependencies);
            // ValidateInput turns on request validation for the Request collections before the
            // render method reads AssetID and QUERY_STRING.
            this.Request.ValidateInput();
        }
        
        public override int GetTypeHashCode() {
            return -1618563296;
        }
        
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
