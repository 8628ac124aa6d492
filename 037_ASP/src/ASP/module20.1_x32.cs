/*
 * Renders a note widget: a multi-line TextBox inside a form, which script posts back as the user
 * types. The constructor caches file dependencies in static fields once per type.
 * __BuildControlTree builds the form through __BuildControlWidgetForm, which in turn builds the
 * TextBox through __BuildControltxtnote. Each parent adds its child as its only parsed sub-object
 * and sets a render delegate, so both render methods reach their child as Controls[0]. The
 * page-level renderer sets no-cache headers, writes a style block and a script, and then renders
 * the form. The script saves the note by posting the serialized form 750 ms after the last keyup.
 */
namespace ASP {
    
    
    /// <summary>
    ///widgets_note_aspx 的类
    ///</summary>
    /// <remarks>
    ///自动生成的类。
    ///</remarks>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class widgets_note_aspx : global::Controls_note, global::System.Web.IHttpHandler {
        
        #line hidden

		/// <summary>
		/// Shared across all instances. It is set only after __fileDependencies is filled in the
		/// constructor.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private static bool __initialized = false;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        private static object __fileDependencies;
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public widgets_note_aspx() {
            this.AppRelativeVirtualPath = "~/Widgets/note.aspx";
            if ((ASP.widgets_note_aspx.__initialized == false)) {
                string[] dependencies = new string[2] {
                        "~/Widgets/note.aspx",
                        "~/Widgets/note.aspx.cs"};
                ASP.widgets_note_aspx.__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                ASP.widgets_note_aspx.__initialized = true;
            }
        }
        
		/// <summary>
		/// Creates the note TextBox and stores it in txtnote before configuring it. It applies the
		/// skin first, so the explicit settings that follow (MultiLine mode, attributes, ID, inline
		/// style) take precedence over skin values. The configured control is returned to the form
		/// builder.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControltxtnote() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;

#line 15 "C:\inetpub\wwwroot\Widgets\note.aspx"
            // When a WebObjectActivator is registered, the control comes from it; otherwise a
            // plain TextBox is constructed.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }

#line 15 "C:\inetpub\wwwroot\Widgets\note.aspx"
            this.txtnote = @__ctrl;
#line default
#line hidden
            
            #line 10 "C:\inetpub\wwwroot\Widgets\note.aspx"
            @__ctrl.ApplyStyleSheetSkin(this);
            
            #line default
            #line hidden
            
            #line 10 "C:\inetpub\wwwroot\Widgets\note.aspx"
            @__ctrl.TextMode = global::System.Web.UI.WebControls.TextBoxMode.MultiLine;
            
            #line default
            #line hidden
            
            #line 10 "C:\inetpub\wwwroot\Widgets\note.aspx"
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("spellcheck", "false");
            
            #line default
            #line hidden
            
            #line 10 "C:\inetpub\wwwroot\Widgets\note.aspx"
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ows", "5");
            
            #line default
            #line hidden
            
            #line 15 "C:\inetpub\wwwroot\Widgets\note.aspx"
            // The script does not look this ID up; it reaches the textarea through the
            // "#note{TabControlID} textarea" selector instead.
            @__ctrl.ID = "txtnote";
            
            #line default
            #line hidden
            
            #line 15 "C:\inetpub\wwwroot\Widgets\note.aspx"
            ((global::System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "resize: none;width: 100%; height: 100%; background-color: #FFFFCC; color: #000000; b" +
                    "order: none;");
            
            #line default
            #line hidden
            return @__ctrl;
        }
        
		/// <summary>
		/// Builds the form with the ID WidgetForm and the target "frmwidget", stores it in
		/// WidgetForm, and nests the TextBox inside it.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlForm @__BuildControlWidgetForm() {
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl;

#line 5 "C:\inetpub\wwwroot\Widgets\note.aspx"
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
            }

#line 5 "C:\inetpub\wwwroot\Widgets\note.aspx"
            this.WidgetForm = @__ctrl;
#line default
#line hidden
            
            #line 5 "C:\inetpub\wwwroot\Widgets\note.aspx"
            @__ctrl.ID = "WidgetForm";
            
            #line default
            #line hidden
            
            #line 5 "C:\inetpub\wwwroot\Widgets\note.aspx"
            @__ctrl.Target = "frmwidget";
            
            #line default
            #line hidden
            
            #line default
            #line hidden
            
            #line 15 "C:\inetpub\wwwroot\Widgets\note.aspx"
            global::System.Web.UI.WebControls.TextBox @__ctrl1 = this.@__BuildControltxtnote();
            
            #line default
            #line hidden
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            
            #line 15 "C:\inetpub\wwwroot\Widgets\note.aspx"
            // The TextBox is the form's only parsed child, which is why __RenderWidgetForm can
            // render it as Controls[0].
            @__parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            
            #line default
            #line hidden
            // The form's content is written by __RenderWidgetForm, which wraps the TextBox in the
            // note divs.
            @__ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__RenderWidgetForm));
            return @__ctrl;
        }
        
        /// <summary>
        /// Here parameterContainer is the form. The outer div and the note div get
        /// TabControlID-suffixed IDs that the page's style rule and script select on.
        /// </summary>
        private void __RenderWidgetForm(global::System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n\r\n\r\n\r\n<div class=\"dragbox-content\" id=\"widget");
            __w.Write(this.TabControlID);
            __w.Write("\" style=\"background-color: #FFFFCC;\">\r\n  \r\n    <div id=\"note");
            __w.Write(this.TabControlID);
            __w.Write("\" class=\"note\" style=\"height: 200px;\">\r\n   \r\n    \r\n    \r\n    ");
            
            #line 15 "C:\inetpub\wwwroot\Widgets\note.aspx"
            // Renders the TextBox between the opening and closing note div markup.
            parameterContainer.Controls[0].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n    </div>\r\n</div>\r\n\r\n\r\n\r\n\r\n\r\n");
        }
        
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.widgets_note_aspx __ctrl) {
            __ctrl.ResponseEncoding = "utf-8";
            __ctrl.EnableViewState = false;
            __ctrl.EnableEventValidation = false;
            this.InitializeCulture();
            
            #line 5 "C:\inetpub\wwwroot\Widgets\note.aspx"
            // The form becomes the page's only parsed child, so __Render__control1 renders it as
            // Controls[0].
            global::System.Web.UI.HtmlControls.HtmlForm @__ctrl1 = this.@__BuildControlWidgetForm();
            
            #line default
            #line hidden
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(__ctrl));
            
            #line 5 "C:\inetpub\wwwroot\Widgets\note.aspx"
            @__parser.AddParsedSubObject(@__ctrl1);
            
            #line default
            #line hidden
            #line default
            __ctrl.SetRenderMethodDelegate(new global::System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        private void __Render__control1(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
            
            #line 2 "C:\inetpub\wwwroot\Widgets\note.aspx"
            // The caching headers are set before any markup is written. Expires = -1 marks the
            // response as already expired.
            this.Response.CacheControl = "no-cache";
            
            #line default
            #line hidden
            
            #line 2 "C:\inetpub\wwwroot\Widgets\note.aspx"
            this.Response.AddHeader("Pragma", "no-cache");
            
            #line default
            #line hidden
            
            #line 2 "C:\inetpub\wwwroot\Widgets\note.aspx"
            this.Response.Expires = -1;
            
            #line default
            #line hidden
            __w.Write("\r\n<style type=\"text/css\">\r\n    #note");
            __w.Write(this.TabControlID);
            // The CSS rule targets the textarea under the TabControlID-suffixed note div and gives
            // it a vertical scrollbar when needed.
            __w.Write(" textarea \r\n    {\r\n        overflow-y: auto;   \r\n    }\r\n</style>\r\n<script nonce=\"");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            __w.Write("\" type=\"text/javascript\">\r\n     $(document).ready(function () {\r\n        $(\'#WTitle");
            __w.Write(this.TabControlID);
            __w.Write("\', window.top.document).text(\"");
            __w.Write(LS.Tr.Do("Web note", LS.Tr.TranslationEncoding.HtmlEncode));
            __w.Write("\");\r\n    });\r\n    //Auto expand textarea\r\n    $(\"#note");
            __w.Write(this.TabControlID);
            // TextAreaExpander is called with 200 and 9999. The 200 matches the note div's 200px
            // height set in __RenderWidgetForm.
            __w.Write(" textarea\").TextAreaExpander(200, 9999);\r\n\r\n    //Onchange OR On keyup with timeout (zoals in miletra search)!!!\r\n    var timer");
            __w.Write(this.TabControlID);
            // The delegated handler is removed before it is added again, so rendering this widget
            // again into the same document does not stack keyup handlers.
            __w.Write(";\r\n    $(document).off(\"keyup\", \"#note");
            __w.Write(this.TabControlID);
            __w.Write(" textarea\");\r\n    $(document).on(\"keyup\", \"#note");
            __w.Write(this.TabControlID);
            // Each keyup clears the pending timer and starts a new 750 ms one. For example, keys
            // at 0, 300 and 600 ms cause a single SaveNote call at about 1350 ms.
            __w.Write(" textarea\", function (event) {\r\n        clearTimeout(timer");
            __w.Write(this.TabControlID);
            __w.Write(");\r\n        timer");
            __w.Write(this.TabControlID);
            __w.Write(" = setTimeout(SaveNote");
            __w.Write(this.TabControlID);
            __w.Write(", 750);\r\n    });\r\n\r\n\r\n    function SaveNote");
            __w.Write(this.TabControlID);
            __w.Write("() {//TODO: ERROR handling !!!\r\n        \r\n        var form = $(\"#note");
            __w.Write(this.TabControlID);
            // SaveNote posts form.serialize() to the form's own action attribute. The success
            // callback does nothing, and a failed request shows a CustomAlert error.
            __w.Write("\").closest(\"form\");\r\n\r\n        $.post(form.attr(\"action\"), form.serialize(), function (result) {\r\n            //  $(\'#drbox\' + portlet.attr(\"xml:lang\")).html(result);\r\n        }).fail(function () { CustomAlert(\"error while saving note (html tags are not supported)\", \"Error\", \"error\"); });\r\n    }\r\n\r\n</script>\r\n");
            
            #line 15 "C:\inetpub\wwwroot\Widgets\note.aspx"
            parameterContainer.Controls[0].RenderControl(__w);
            
            #line default
            #line hidden
            __w.Write("\r\n");
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base setup runs first, then the control tree is built, then the cached
            // dependencies are attached. Request validation mode is then disabled for this page,
            // so the posted note text is not subject to ASP.NET request validation here.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(ASP.widgets_note_aspx.__fileDependencies);
            this.ValidateRequestMode = global::System.Web.UI.ValidateRequestMode.Disabled;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1222600446;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
