/*
 * Renders a news widget. Constructing the page sets its virtual path and, once per type, its file
 * dependency list. FrameworkInitialize then builds a single HtmlForm child and installs a render
 * delegate. At render time __Render__control1 sets cache headers, runs the site access check and
 * renders that form, whose body __RenderWidgetForm writes as literal HTML, CSS and an inline
 * script. The script either shows the Exception message or parses the items string as JSON and
 * appends one table row per feed entry.
 */
namespace ASP {
    using Miletra;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.Profile;
    using System.Web.Security;
    
    
    /// <summary>
    ///widgets_miletranews_aspx 的脚本
    ///</summary>
    public class widgets_miletranews_aspx : global::Controls_miletranews, System.Web.IHttpHandler {
        
        /// <summary>
        ///Profile 控件。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</remarks>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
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
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        ///__BuildControlWidgetForm 方法。
        ///</summary>
        /// <remarks>
        ///自动生成的方法。
        ///</remarks>
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlWidgetForm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                // The condition above is the constant false, so this is the only path that runs
                // and the form is always created directly.
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }
            
            #line 7 "Miletranews.aspx"
            // Exposes the new form through the WidgetForm member so code outside this method can
            // reach it.
            this.WidgetForm = @__ctrl;
            
            #line default
            #line hidden
            @__ctrl.ID = "WidgetForm";
            // The target attribute makes the browser load the form's submission result in the
            // window or frame named frmwidget rather than replacing the current page.
            @__ctrl.Target = "frmwidget";
            // With this delegate the form's inner content comes from __RenderWidgetForm instead of
            // from child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderWidgetForm));
            return @__ctrl;
        }
        
        /// <summary>
        /// __RenderWidgetForm method
        ///</summary>
        /// <remarks>
        ///自动生成的方法。
        ///</remarks>
        private void @__RenderWidgetForm(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {@__w.Write("\r\n    <div id=\"dragbox-content\">\r\n        <div id=\"RSSfeed");
// TabControlID suffixes the RSSfeed div id, and the error branch of the script selects the same
// id, so the markup and the script must change together.
@__w.Write(TabControlID);
@__w.Write("\"></div>\r\n        <table border=\"0\" cellspacing=\"2\" cellpadding=\"4\">\r\n              <tr>    <td width=\"4\">&nbsp;</td>\r\n                <td><a href=\"https://www.vendor.example\" target=\"_blank\" title=\"");
// Link titles are translated with the Html encoding option because they are written inside
// double-quoted title attributes.
@__w.Write(LS.Tr.Do("Miletra Homepage", LS.Tr.TranslationEncoding.Html));
@__w.Write("\"><img src=\"");
// Every image URL is PathPrefix() followed by a path under images/, and the feed-item icon in the
// script uses the same prefix.
@__w.Write(LS.General.PathPrefix());
@__w.Write("images/homepage.gif\" width=\"16\" height=\"16\" border=\"0\" /></a></td>\r\n                <td><a href=\"https://www.vendor.example/download.aspx\" target=\"_blank\" title=\"");
@__w.Write(LS.Tr.Do("Miletra Download", LS.Tr.TranslationEncoding.Html));
@__w.Write("\"><img src=\"");
@__w.Write(LS.General.PathPrefix());
@__w.Write("images/Download-icon.png\" width=\"16\" height=\"16\" border=\"0\" /></a></td>\r\n                <td><a href=\"https://www.facebook.com/vendorpage\" target=\"_blank\" title=\"");
@__w.Write(LS.Tr.Do("Visit Miletra on Facebook", LS.Tr.TranslationEncoding.Html));
@__w.Write("\"><img src=\"");
@__w.Write(LS.General.PathPrefix());
@__w.Write("images/facebook.png\" width=\"16\" height=\"16\" border=\"0\" /></a></td>\r\n                <td><a href=\"https://twitter.com/vendorpage\" target=\"_blank\" title=\"");
@__w.Write(LS.Tr.Do("Follow Miletra on Twitter", LS.Tr.TranslationEncoding.Html));
@__w.Write("\"><img src=\"");
@__w.Write(LS.General.PathPrefix());
// The script builds one table with the secrsstable and tableSetup classes, whose fixed layout and
// ellipsis rules above clip long titles. The table is attached to the page only in the success
// branch.
@__w.Write("images/twitter.png\" width=\"16\" height=\"16\" border=\"0\" /></a></td>\r\n              </tr>\r\n        </table>\r\n    </div>\r\n\r\n    <style type=\"text/css\">\r\n        .secrsstable td{  \r\n            overflow: hidden;\r\n            padding: 2px 2px;\r\n            text-overflow: ellipsis;\r\n        }\r\n\r\n        .secrsstable{\r\n            table-layout:fixed;\r\n\t        border-collapse: collapse;\r\n        }\r\n\r\n        .secrsstable>table{\r\n            table-layout:fixed;\r\n        }\r\n        \r\n        .secfeeddate {\r\n            color: grey;\r\n            font-size: 10px;\r\n            float: right;\r\n        }  \r\n        \r\n        .tableSetup {\r\n            border: 0;\r\n            width:100%;\r\n            white-space: nowrap;\r\n            display: block;\r\n        }\r\n    </style>\r\n\r\n  <script type=\"text/javascript\">\r\n\r\n      var content = document.getElementById('dragbox-content');\r\n\r\n      var itemsContainer = document.createElement('DIV');\r\n\r\n      var table = document.createElement('table');\r\n      $(table).addClass('secrsstable tableSetup');\r\n      $(table).css({\r\n          'cellspacing': '0',\r\n          'cellpadding': '1',\r\n      });\r\n\r\n     \r\n      ");
// When Exception is set, the items branch is skipped entirely, and only the message and a fixed
// list of likely causes are appended to the RSSfeed div.
if (Exception != null) {@__w.Write("\r\n        $(\"#RSSfeed");
@__w.Write(TabControlID);
@__w.Write("\").append('<span class=\"rred\">");
// The message is translated with the JavaScript encoding option because it is placed inside a
// single-quoted string in the script.
@__w.Write(LS.Tr.Do(Exception.Message, LS.Tr.TranslationEncoding.JavaScript));
@__w.Write(" <br/><br/>The error may be caused by one of the following:<br/>- No Internet access.<br/>- Internet access through a proxy server.<br/>- TLS 1.2 not enabled.</span>');\r\n      ");
} else {@__w.Write("\r\n\r\n          var feed = JSON.parse(\"");
// items is JSON text. JavaScriptStringEncode escapes quotes, backslashes and control characters so
// the text survives inside the double-quoted literal, and JSON.parse turns it back into an object.
// For example, a title containing a double quote is written as \" and parses back to the quote.
// The parsed object must have an Items array whose entries carry Url, Title, PublishDate and
// Description.
@__w.Write(System.Web.HttpUtility.JavaScriptStringEncode(items));
@__w.Write("\");\r\n\r\n          for (var i = 0, t = feed.Items.length; i < t; ++i) {\r\n\r\n              var item = feed.Items[i];\r\n              divv = document.createElement(\"div\");\r\n              divv.innerHTML = item.Description;\r\n\r\n              var tableRow = document.createElement('tr');\r\n              $(tableRow).addClass('stippel');\r\n\r\n              var tableDataIcon = document.createElement('td');\r\n              $(tableDataIcon).css({\r\n                  'width': '10px',\r\n                  'vertical-align': 'top'\r\n              });\r\n\r\n              var iconSource = '");
@__w.Write(LS.General.PathPrefix());
// Each row has two cells: a 10px icon cell, and a cell holding a link to item.Url labelled
// item.Title, a line break and the PublishDate in a span. Rows follow feed order, so an empty
// Items array yields an empty table.
@__w.Write("images/lsicon10.jpg';\r\n              var dataImage = document.createElement('img');\r\n              $(dataImage).attr('src', iconSource);\r\n              $(dataImage).css({\r\n                  'width': '10px',\r\n                  'height': '10px',\r\n                  'vspace': '4px'\r\n              });\r\n\r\n              var tableDataHyperlink = document.createElement('td');\r\n\r\n              var hyperlink = document.createElement('a');\r\n              $(hyperlink).attr('href', item.Url);\r\n              $(hyperlink).html(item.Title);\r\n\r\n              var span = document.createElement('span');\r\n              $(span).addClass('sm1');\r\n              $(span).html(item.PublishDate);\r\n\r\n              var breakHtml = document.createElement('br');\r\n\r\n              tableDataIcon.appendChild(dataImage);\r\n\r\n              tableDataHyperlink.appendChild(hyperlink);\r\n              tableDataHyperlink.appendChild(breakHtml);\r\n              tableDataHyperlink.appendChild(span);\r\n\r\n              tableRow.appendChild(tableDataIcon);\r\n              tableRow.appendChild(tableDataHyperlink);\r\n\r\n              table.appendChild(tableRow);\r\n\r\n          }\r\n          content.appendChild(table);\r\n      ");
}
@__w.Write("\r\n\r\n\r\n  </script>  \r\n");
}
        
        /// <summary>
        ///__BuildControlTree 方法。
        ///</summary>
        /// <remarks>
        ///自动生成的方法。
        ///</remarks>
        private void __BuildControlTree(global::ASP.widgets_miletranews_aspx __ctrl) {
            // The response is UTF-8, carries no view state and skips event validation, and
            // InitializeCulture runs before the form is created.
            this.ResponseEncoding = "utf-8";
            this.EnableViewState = false;
            this.EnableEventValidation = false;
            this.InitializeCulture();
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl1;
            @__ctrl1 = this.@__BuildControlWidgetForm();
            #line 7 "Miletranews.aspx"
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            #line default
            #line hidden
            // The form is the first and only parsed child of the page, which is what lets
            // __Render__control1 render it as Controls[0]. Adding another child before it would
            // change that index.
            @__parser.AddParsedSubObject(@__ctrl1);
            // This delegate replaces the page's normal child rendering, so the form appears only
            // because __Render__control1 renders it explicitly.
            __ctrl.SetRenderMethodDelegate(new RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        ///一个返回 GetWrappedFileDependencies 使用的文件依赖项项的哈希表。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///</remarks>
        private static object __fileDependencies;
        
        /// <summary>
        ///一个用于确定是否已初始化控件的布尔值。
        ///</summary>
        /// <remarks>
        ///自动生成的字段。
        ///</remarks>
        private static bool __initialized;
        
        /// <summary>
        /// __Render__control1 method
        ///</summary>
        /// <remarks>
        ///自动生成的方法。
        ///</remarks>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            // Headers are set before any body text is written. Expires is given in minutes.
            Response.CacheControl = "no-cache";
            Response.AddHeader("Pragma", "no-cache");
            Response.Expires = 3600;
// Runs before any widget markup is written, and the form render below follows only if this call
// returns normally.
LS.General.CheckWebsiteAccess();
            
            #line 1 "Miletranews.aspx"
            // parameterContainer is the page itself, and Controls[0] is the form added in
            // __BuildControlTree.
            parameterContainer.Controls[0].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n");
        }
        
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // The tree is built after base initialization and before the dependencies are
            // registered. ValidateInput comes last, so later reads of form, query string and
            // cookie values are checked by request validation.
            __BuildControlTree(this);
            this.AddWrappedFileDependencies(__fileDependencies);
            this.Request.ValidateInput();
        }
        
        public override int GetTypeHashCode() {
            // Returns a constant, so every instance of this type reports the same value.
            return 1725522786;
        }
        
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }


        public widgets_miletranews_aspx() {
            global::System.Collections.Generic.List<string> dependencies;
            this.AppRelativeVirtualPath = "~/Widgets/Miletranews.aspx";
            // Only the first instance constructed builds the dependency list for the .aspx file
            // and its code file. Later instances reuse the static result, which
            // FrameworkInitialize passes to AddWrappedFileDependencies.
            if ((global::ASP.widgets_miletranews_aspx.__initialized == false)) {
                dependencies = new global::System.Collections.Generic.List<string>();
                dependencies.Add("~/Widgets/Miletranews.aspx");
                dependencies.Add("~/Widgets/miletranews.aspx.cs");
                global::ASP.widgets_miletranews_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies.ToArray());
                global::ASP.widgets_miletranews_aspx.__initialized = true;
            }
        }
    }
}
