/*
 * Builds and renders the shared page frame that content pages are placed into. FrameworkInitialize
 * calls __BuildControlTree, which builds a fixed tree: a head holding a charset meta tag, a
 * metatags placeholder, an asset-list placeholder and the HeadContent slot, and a body holding a
 * server form that wraps the MainContent slot. Each container gets a render delegate that writes
 * literal markup and renders its children by index, so the order in which children are added must
 * match the indexes used when rendering. Much of the emitted script depends on per-request state
 * read from LS.User.Current(), Session and Application.
 */
namespace ASP {
    
    
    public class main_master : global::main {
        
        /// <summary>
        /// Template that a content page supplies for the HeadContent slot;
        /// __BuildControlHeadContent fills it from ContentTemplates and then instantiates it.
        /// </summary>
        private System.Web.UI.ITemplate __Template_HeadContent;
        
        /// <summary>
        /// Template for the MainContent slot; __BuildControlMainContent fills and instantiates it
        /// in the same way as the head slot.
        /// </summary>
        private System.Web.UI.ITemplate __Template_MainContent;

        /// <summary>
        /// Static flag shared by every instance; it is set on the first construction and not read
        /// anywhere else in this class.
        /// </summary>
        private static bool __initialized;

        [System.Diagnostics.DebuggerNonUserCode()]
        public main_master() {
            // Fixes the app-relative path of the master, so paths resolved against it are relative
            // to the site root.
            this.AppRelativeVirtualPath = "~/main.master";
            if ((global::ASP.main_master.__initialized == false)) {
                global::ASP.main_master.__initialized = true;
            }
            // Registers the two slot names, in lower case, that content pages may fill; they match
            // the IDs "HeadContent" and "MainContent" given to the ContentPlaceHolder controls
            // below.
            this.ContentPlaceHolders.Add(((object)("headcontent")));
            this.ContentPlaceHolders.Add(((object)("maincontent")));
        }
        
        /// <summary>
        /// Marks the template as a single instance with MasterPage as its container; the build
        /// method reads this backing field directly rather than going through the property.
        /// </summary>
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_HeadContent {
            get {
                return this.__Template_HeadContent;
            }
            // When ContentTemplates is non-null, __BuildControlHeadContent replaces any value set
            // here with that collection's entry, and the entry may be null.
            set {
                this.__Template_HeadContent = value;
            }
        }
        
        [System.Web.UI.TemplateContainerAttribute(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_MainContent {
            get {
                return this.__Template_MainContent;
            }
            // The same rule applies as for the head template: __BuildControlMainContent overwrites
            // this value when ContentTemplates exists.
            set {
                this.__Template_MainContent = value;
            }
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlMeta __BuildControl__control2() {
            System.Web.UI.HtmlControls.HtmlMeta @__ctrl;

            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlMeta)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlMeta))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlMeta();
            }
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("http-equiv", "Content-Type");
            
            @__ctrl.Content = "text/html; charset=utf-8";
            
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the empty "metatags" placeholder, which becomes child 1 of the head. It has no
        /// children of its own here, so it renders nothing unless other code adds controls to it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.PlaceHolder __BuildControlmetatags() {
            System.Web.UI.WebControls.PlaceHolder @__ctrl;

            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.PlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.PlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.PlaceHolder();
            }
            // Keeps a reference in the metatags member so the page class can reach this
            // placeholder by name.
            this.metatags = @__ctrl;
            
            @__ctrl.ID = "metatags";
            
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the unnamed placeholder that emits every shared stylesheet and script tag. It
        /// becomes child 2 of the head.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.PlaceHolder __BuildControl__control3() {
            System.Web.UI.WebControls.PlaceHolder @__ctrl;

            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.PlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.PlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.PlaceHolder();
            }
            // The delegate makes the placeholder render by calling __Render__control3 instead of
            // rendering child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control3));
            
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the favicon, stylesheet and script tags in a fixed order, and later scripts can
        /// rely on earlier ones already being loaded. Every URL starts with
        /// LS.General.PathPrefix(). Most URLs end in "?" plus the HTML-encoded web version, and the
        /// themed stylesheets also append "dark". For example, with web version W and dark mode on,
        /// the style sheet URL becomes "css/style.aspx?Wdark", so changing the version or the theme
        /// changes the URL.
        /// </summary>
        private void __Render__control3(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n        <link rel=\"shortcut icon\" href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("favicon.ico\" type=\"image/x-icon\" />\r\n        <link rel=\"stylesheet\" type=\"text/css\" " +
                    "href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/style.aspx?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().DarkMode ? "dark" : ""));
            // The inline script carries the per-request Content Security Policy nonce, so a policy
            // that requires nonces still lets this block run.
            __w.Write("\" />\r\n        <script type=\"text/javascript\" nonce=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            __w.Write("\">\r\n            window.dateFormat = \"");
            // Publishes the user's date format to client script as window.dateFormat, ahead of the
            // date scripts loaded further down.
            __w.Write(LS.User.Current().DateFormat);
            __w.Write("\";\r\n        </script>\r\n\r\n        <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/miletra/jquery-ui-1.14.1.custom.css?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().DarkMode ? "dark" : ""));
            __w.Write("\" />\r\n        <link href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("cleditor/jquery.cleditor.css\" rel=\"stylesheet\" type=\"text/css\"/>\r\n        <link href=" +
                    "\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/tableMultiselect.css\" rel=\"stylesheet\" type=\"text/css\"/>\r\n        <link href=" +
                    "\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/jquery-ui-timepicker-addon-1.6.3.css\" rel=\"stylesheet\" type=\"text/css\"/>\r\n     " +
                    "   <link href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/slimselect.min-1.27.1.css\" rel=\"stylesheet\" type=\"text/css\"/>\r\n        <script s" +
                    "rc=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/enums.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/jquery.min.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/jquery.browser.min.js\" type=\"text/javascript\"></script> \r\n        <script type=\"te" +
                    "xt/javascript\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("cleditor/jquery.cleditor.min.js.aspx?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\"></script>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/DragUpload.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/jquery.MultiFile.js.aspx?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/visibility.fallback.js\" type=\"text/javascript\"></script>\r\n        <script src=\"" +
                    "");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/visibility.core.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/visibility.timers.js\" type=\"text/javascript\"></script>\r\n        \r\n        <script s" +
                    "rc=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/miletra.js.aspx?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().DarkMode ? "dark" : ""));
            __w.Write("&lang=");
            // The language enum is cast to int, so the query gets its numeric value rather than
            // its name; date format follows as a second parameter.
            __w.Write(System.Web.HttpUtility.HtmlEncode(((int)(LS.User.Current().Lang))));
            __w.Write("&dateformat=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().DateFormat));
            __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/eventHandlers.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/jquery-ui.min.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/dataTables-1.11.5.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/jquery.validate.js.aspx?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\" language=\"javascript\"></script>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/jquery.form.min.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/jquery-ui-timepicker-addon-1.6.3.js.aspx?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/jquery.numeric.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/TabsV.min.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/moment.min.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/dateFormat.js\" type=\"text/javascript\"></script>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/jquery.dateFormat.js\" type=\"text/javascript\"></script>\r\n        <script type=\"te" +
                    "xt/javascript\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/jquery.ui.datepicker-variable.js.aspx?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/slimselect.min-1.27.1.js\"></script>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/Validate-additional-methods-v6.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/constants.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n        <link rel=\"stylesheet\" type=\"text/css\" h" +
                    "ref=\"");
            __w.Write(LS.General.PathPrefix());
            // Unlike the other assets, this one passes the version as a named "webversion"
            // parameter.
            __w.Write("css/main.master.css.aspx?webversion=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\"/>\r\n        <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/MenuNotifications.js.aspx?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/Chart.min.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/chartjs-plugin-datalabels.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/chartjs-plugin-legend.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/chartjs-helpers.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\"></script>\r\n        <script type=\"text/javascript\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/chartjs-chart-treemap.min.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\"></script>\r\n    ");
        }
        
        /// <summary>
        /// Creates the HeadContent slot as child 3 of the head. If a content page provides a
        /// template, it is instantiated inside the slot; otherwise the slot stays empty.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlHeadContent() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;

            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }
            // Stores the slot in the HeadContent member before the template is instantiated, so
            // the member is set even when no template exists.
            this.HeadContent = @__ctrl;
            
            @__ctrl.ID = "HeadContent";
            
            if ((this.ContentTemplates != null)) {
                // A missing key yields null, which skips the instantiation below.
                this.__Template_HeadContent = ((System.Web.UI.ITemplate)(this.ContentTemplates["HeadContent"]));
            }
            if ((this.__Template_HeadContent != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_HeadContent);
            }
            
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the head element. The four children must be added in this order, meta then
        /// metatags then the asset list then HeadContent, because __Rendermaster_Head renders them
        /// by indexes 0 to 3.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlHead __BuildControlmaster_Head() {
            System.Web.UI.HtmlControls.HtmlHead @__ctrl = new System.Web.UI.HtmlControls.HtmlHead("head");
            this.master_Head = @__ctrl;
            
            @__ctrl.ID = "master_Head";

            System.Web.UI.HtmlControls.HtmlMeta __ctrl2 = this.__BuildControl__control2();

            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);

            System.Web.UI.HtmlControls.HtmlHead __parent1 = @__ctrl;

            System.Web.UI.WebControls.PlaceHolder __ctrl3 = this.__BuildControlmetatags();

            ((System.Web.UI.IParserAccessor)(__parent1)).AddParsedSubObject(__ctrl3);

            System.Web.UI.WebControls.PlaceHolder __ctrl4 = this.__BuildControl__control3();

            ((System.Web.UI.IParserAccessor)(__parent1)).AddParsedSubObject(__ctrl4);
            System.Web.UI.WebControls.ContentPlaceHolder __ctrl5;
            __ctrl5 = this.__BuildControlHeadContent();
            ((System.Web.UI.IParserAccessor)(__parent1)).AddParsedSubObject(__ctrl5);
            
            // After this delegate is set, the head's output is whatever __Rendermaster_Head
            // writes, including its child controls.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Rendermaster_Head));
            
            return @__ctrl;
        }
        
        /// <summary>
        /// Renders the four head children in order, then writes an inline script that copies server
        /// settings onto window properties, a second script tag for main.master.js.aspx with the
        /// user's flags in its query, and a final inline script with notificationsInit and, when
        /// enabled, keyboard shortcut handlers.
        /// </summary>
        private void __Rendermaster_Head(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            parameterContainer.Controls[0].RenderControl(__w);
            parameterContainer.Controls[1].RenderControl(__w);
            parameterContainer.Controls[2].RenderControl(__w);
            parameterContainer.Controls[3].RenderControl(__w);
            __w.Write("\r\n        <script type=\"text/javascript\" nonce=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            __w.Write("\">\r\n            //path prefix set globally for use through entire website\r\n     " +
                    "       window.pathPrefix = \'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("\';\r\n\r\n            window.bannershown = \'");
            // A C# bool prints as "True" or "False", and the script compares that text with
            // 'True'. It is true only when the session has no "bannershown" entry and the
            // application banner is not an empty string.
            __w.Write(((this.Session["bannershown"] == null) 
                            && ((string)(this.Application["banner"]) != "")));
            __w.Write("\' === \'True\';\r\n            window.banner = \'");
            // The banner text is first escaped for a JavaScript string and then HTML-encoded
            // before being placed inside single quotes.
            __w.Write(System.Web.HttpUtility.HtmlEncode(System.Web.HttpUtility.JavaScriptStringEncode(this.Application["banner"].ToString())));
            __w.Write("\';\r\n            window.updatecheck = \'");
            // These values are written as raw text and become booleans in the browser only if
            // their text is exactly "True".
            __w.Write(this.Updatecheck);
            __w.Write("\' === \'True\';\r\n            window.sendData = \'");
            __w.Write(this.sendData);
            __w.Write("\' === \'True\';\r\n            window.showrolechanges = \'");
            __w.Write(this.showrolechanges);
            __w.Write("\' === \'True\';\r\n            window.checkorder = \'");
            __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(this.license.UpdateCheckOrderReference));
            __w.Write("\';\r\n            window.assetstate = \'");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().AssetState));
            __w.Write("\';\r\n            window.maxFileSize = \'");
            // If reading the httpRuntime configuration section fails, the exception is swallowed
            // and window.maxFileSize stays an empty string.
            try {
                __w.Write(((System.Web.Configuration.HttpRuntimeSection)(System.Configuration.ConfigurationManager.GetSection("system.web/httpRuntime"))).MaxRequestLength);
            } catch {}
            __w.Write("\';\r\n            ");
            // The service versions JSON is emitted only for users who hold the
            // Dashboard_Set_Default_Dashboard permission. Even then, the browser sets it to an
            // empty string when window.updatecheck is false.
            if (LS.User.Current().IsInRole(LS.Enums.Permission.Dashboard_Set_Default_Dashboard)) {
            __w.Write("\r\n            window.serviceversions = !window.updatecheck ? \'\' : JSON.parse(\'");
            __w.Write(Newtonsoft.Json.JsonConvert.SerializeObject(this.serviceversions));
            __w.Write("\');\r\n            ");
            }
            __w.Write("\r\n            window.sqlv = \'");
            // The flags are inverted: "0" means the SQLServer or IISServer property is true, and
            // "1" means it is false.
            __w.Write(this.SQLServer ? "0" : "1");
            __w.Write("\';\r\n            window.wserver = \'");
            __w.Write(this.IISServer ? "0" : "1");
            __w.Write("\';\r\n            window.OS = \'");
            __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(this.OS));
            __w.Write("\';\r\n            window.DotNetVersion = \'");
            __w.Write(System.Web.HttpUtility.JavaScriptStringEncode(this.DotNetVersion));
            __w.Write("\';\r\n            window.LoginPopup = \'");
            // Writes an empty title when the user has no LoginPopup, so the title is read only
            // when the popup object exists.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().LoginPopup != null ? LS.User.Current().LoginPopup.Title : ""));
            __w.Write("\';\r\n        </script>\r\n        \r\n        <script type=\"text/javascript\" src=\"");
            __w.Write(LS.General.PathPrefix());
            // The query carries user flags as "1" or "0", the user id, the numeric language, the
            // URL-encoded date format, the scan-server row count, the language-update marker, the
            // web version and the dark-mode flag, so the script's URL changes with each of them.
            __w.Write("js/main.master.js.aspx?canconfigure=");
            __w.Write(LS.User.Current().IsInRole(LS.Enums.Permission.Dashboard_Set_Default_Dashboard) ? "1" : "0");
            __w.Write("&agent=");
            __w.Write(LS.User.Current().IsAgent() ? "1" : "0");
            __w.Write("&uid=");
            __w.Write(LS.User.Current().UserId);
            __w.Write("&lang=");
            __w.Write(((int)(LS.User.Current().Lang)));
            __w.Write("&dt=");
            __w.Write(System.Web.HttpUtility.UrlEncode(LS.User.Current().DateFormat));
            __w.Write("&servers=");
            __w.Write(this.ScanServers.Rows.Count);
            __w.Write("&langupdate=");
            // ToString is called directly on the "LanguageUpdate" application entry, so that entry
            // must be set before any page using this master renders.
            __w.Write(this.Application["LanguageUpdate"].ToString());
            __w.Write("&webversion=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(this.webversion));
            __w.Write("&isDark=");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().DarkMode ? "1" : ""));
            __w.Write("\"></script>\r\n        <script type=\"text/javascript\" nonce=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            __w.Write("\">\r\n\r\n            function notificationsInit() {\r\n                ");
            // Only agents get a body inside notificationsInit; for other users the function is
            // emitted empty.
            if (LS.User.Current().IsAgent()) {
             // Emits one block per tab in the cache's TabTicketCount. For a tab that is not
             // selected, the first pass appends the count as " (n)". Later passes compare the new
             // count with the count shown and append the difference. For example, with " (5)"
             // shown and a new value of 7, addage is 2 and " +2" is appended. A difference of zero
             // appends nothing.
             foreach (System.Collections.Generic.KeyValuePair<string, int> hdCacheFilter in this.hdcache.TabTicketCount) {
            __w.Write("\r\n                if($(\'#filtertab");
            __w.Write(hdCacheFilter.Key);
            __w.Write("\').length > 0) if(!$(\'#filtertab");
            __w.Write(hdCacheFilter.Key);
            __w.Write("\').parent().hasClass(\'selectedtab\')) {\r\n                    if ($(\'#filtertab");
            __w.Write(hdCacheFilter.Key);
            __w.Write(" .otherfilteramount\').length === 0) {\r\n                        $(\'#filtertab");
            __w.Write(hdCacheFilter.Key);
            __w.Write("\').append(\'<span class=\"otherfilteramount\"> (");
            __w.Write(hdCacheFilter.Value);
            __w.Write(")</span>\');\r\n                    }\r\n                    else {\r\n              " +
                    "          var total = parseInt($(\'#filtertab");
            __w.Write(hdCacheFilter.Key);
            __w.Write(" .otherfilteramount\').html().replace(\'(\', \'\').replace(\')\', \'\'));\r\n            " +
                    "            $(\'#filtertab");
            __w.Write(hdCacheFilter.Key);
            __w.Write(" .otherfilteramountchange\').remove();\r\n                        var addage = pars" +
                    "eInt(\'");
            __w.Write(hdCacheFilter.Value);
            __w.Write("\') - total;\r\n                        if (addage != 0) $(\'#filtertab");
            __w.Write(hdCacheFilter.Key);
            __w.Write("\').append(\'<span class=\"otherfilteramountchange\"> \' + (addage > 0 ? \'+\' : \'\') +" +
                    " addage + \'</span>\');\r\n                    }\r\n                }\r\n          " +
                    "      ");
            }
            }
            __w.Write("\r\n            }\r\n\r\n            ");
            // Both checks use bool.Parse, so the "shortcuts" cells must hold "True" or "False".
            // Agents also need the flag set in their session "agentconfig" table. Non-agents need
            // only the helpdesk-wide setting.
            if (bool.Parse(this.hdSettings.Rows[0]["shortcuts"].ToString())) {
                if ((!LS.User.Current().IsAgent() || (LS.User.Current().IsAgent() && bool.Parse(((System.Data.DataTable)(this.Session["agentconfig"])).Rows[0]["shortcuts"].ToString())))) {
            // On keydown, any modifier flag or any of the four listed key codes sets
            // shorcutignore. On keyup, shortcuts fire only when no input, textarea or select has
            // focus, no slim-select list is open, no #DialogLoader is present and shorcutignore is
            // false.
            __w.Write("\r\n            $(document).on(\'keydown\', \'body\', function(e) {\r\n                if (e.s" +
                    "hiftKey || e.ctrlKey || e.altKey || e.metaKey || e.which == 16 || e.which == 17 || " +
                    "e.which == 18 || e.which == 91) shorcutignore = true;\r\n            });\r\n            " +
                    "$(document).on(\'keyup\', \'body\', function(e) {\r\n                if(e.shiftKey || e.ctrlK" +
                    "ey || e.altKey || e.metaKey || e.which == 16 || e.which == 17 || e.which == 18 || e" +
                    ".which == 91) shorcutignore = true;\r\n                if (!$(\"input,textarea,select" +
                    "\").is(\":focus\") && $(\'.ss-single-selected.ss-open-below\').length == 0 && $(\'.ss-si" +
                    "ngle-selected.ss-open-above\').length == 0 && $(\'#DialogLoader\').length == 0 && !s" +
                    "horcutignore) {\r\n                    ");
             // Emits one key comparison for each configured shortcut. Because the branches are
             // emitted in sequence without else, more than one can run if two shortcuts share a
             // key code.
             foreach (LS.Models.Helpdesk.HDShortcut hdShortcut in this.hdshortcuts.Values) {
            __w.Write("\r\n                    if (e.which == \'");
            __w.Write(System.Web.HttpUtility.HtmlEncode(hdShortcut.Code));
            __w.Write("\') {\r\n                        ");
            // The ShortcutID picks the action. An id with no case here, or a case whose permission
            // check fails, produces an empty if-body.
            switch (hdShortcut.ShortcutID) {
                                case 1:
            __w.Write("window.location = \'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Default.aspx\';");
                                break;
                                case 2:
            __w.Write("window.location = \'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/Tickets.aspx?fid=");
            // Jumps to the ticket list for the first id returned by GetPrevTabs.
            __w.Write(LS.WS.HelpdeskActions2.GetPrevTabs()[0]);
            __w.Write("\';");
                                break;
                                case 3:
                                    // The calendar shortcut is emitted only for agents who hold
                                    // the Helpdesk_Calendar_Agent permission.
                                    if (LS.User.Current().IsAgent() && LS.User.Current().IsInRole(LS.Enums.Permission.Helpdesk_Calendar_Agent)) {
            __w.Write("\r\n                        window.location = \'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Calendar/Default.aspx\';\r\n                        ");
                                    }
                                break;
                                case 4:
                                    // The knowledgebase shortcut needs "kbenabled" true. If
                                    // "kbagentonly" is also true, the user must be an agent.
                                    if (bool.Parse(this.hdSettings.Rows[0]["kbenabled"].ToString())) {
                                        if (!bool.Parse(this.hdSettings.Rows[0]["kbagentonly"].ToString()) || LS.User.Current().IsAgent()) {
            __w.Write("\r\n                        window.location = \'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Knowledgebase/Default.aspx\';\r\n                        ");
                                        }
                                    }
                                break;
                                case 5:
            __w.Write("window.location = \'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/NewTicket.aspx?tid=");
            // Casts the "newticket" session object to int, so the user's SessionObjects must be a
            // string-to-object dictionary holding a boxed int under that key.
            __w.Write(((int)(((System.Collections.Generic.Dictionary<string, object>)(LS.User.Current().SessionObjects))["newticket"])));
            __w.Write("\';");
                                break;
                                case 6:
            __w.Write("StandardDialog(\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("GlobalActions.aspx?action=shortcutinfo\', \'");
            __w.Write(LS.Tr.Do("Helpdesk shortcuts info", LS.Tr.TranslationEncoding.JavaScript));
            __w.Write("\');");
                                break;
                                case 7:
                                    // Moves to the previous tab. With Helpdesk_Access_All_Filters,
                                    // the search looks in the previous sibling of the selected
                                    // tab's parent. Without it, the selected tab's own previous
                                    // sibling must have the notselectedtab class. Navigation uses
                                    // that tab's first link.
                                    if (LS.User.Current().IsInRole(LS.Enums.Permission.Helpdesk_Access_All_Filters)) {
            __w.Write("if($(\'.selectedtab\').parent().prev().find(\'.notselectedtab\').length > 0) { window.l" +
                    "ocation = $(\'.selectedtab\').parent().prev().find(\'a:first-child\').attr(\'href\'); } ");
                                    }
                                    else {
            __w.Write("if($(\'.selectedtab\').prev().hasClass(\'notselectedtab\')) { window.location = $(\'.se" +
                    "lectedtab\').prev().find(\'a:first-child\').attr(\'href\'); } ");
                                    }
                                break;
                                case 8:
                                    // Moves to the next tab, using the same two layouts as the
                                    // previous-tab shortcut.
                                    if (LS.User.Current().IsInRole(LS.Enums.Permission.Helpdesk_Access_All_Filters)) {
            __w.Write("if($(\'.selectedtab\').parent().next().find(\'.notselectedtab\').length > 0) { window." +
                    "location = $(\'.selectedtab\').parent().next().find(\'a:first-child\').attr(\'href\'); " +
                    "} ");
                                    }
                                    else {
            __w.Write("if($(\'.selectedtab\').next().hasClass(\'notselectedtab\')) { window.location = $(\'.s" +
                    "electedtab\').next().find(\'a:first-child\').attr(\'href\'); } ");
                                    }
                                break;
                                case 9:
            __w.Write("$(\'#closeticket2\').trigger(\'click\');");
                                break;
                                case 10:
            __w.Write("$(\'#editticketdetails\').trigger(\'click\');");
                                break;
                                case 11:
            // Opens the jump-to-ticket dialog. On success, the browser goes to the ticket whose
            // number comes back in Emsg. On error, Emsg is added to the dialog's button-pane error
            // area, which is created if it is missing, and the callback returns false.
            __w.Write("\r\n                        StandardDialog(\'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/HelpdeskActions.aspx?action=jumptoticket\', \'");
            __w.Write(LS.Tr.Do("Go to ticket nr", LS.Tr.TranslationEncoding.JavaScript));
            __w.Write("\', function (data) {\r\n                            var dat = JSON.parse(data);\r\n" +
                    "                            if (!dat.Error) {\r\n                             " +
                    "   window.location = \'");
            __w.Write(LS.General.PathPrefix());
            __w.Write("helpdesk/ticket.aspx?tid=\' + dat.Emsg;\r\n                            }  \r\n        " +
                    "                    else {\r\n                                $(\'.verror\').html(" +
                    "\'\');\r\n                                if ($(\'#DialogLoader\').parent().find(\'.ui" +
                    "-dialog-buttonpane .verror\').length > 0) $(\'#DialogLoader\').parent().find(\'.ui-dia" +
                    "log-buttonpane .verror\').html($(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonp" +
                    "ane .verror\').html() + \'<span class=\"rred\">\' + dat.Emsg + \'</span>\');\r\n           " +
                    "                     else $(\'#DialogLoader\').parent().find(\'.ui-dialog-buttonpane" +
                    "\').prepend(\'<div class=\"verror\" data-cy=\"errormessage\" style=\"float: left;\"><span " +
                    "class=\"rred\">\' + dat.Emsg + \'</span><br></div>\');\r\n                              " +
                    "  return false;\r\n                            }\r\n                        });\r\n    " +
                    "                    ");
                                break;
                            }
            __w.Write("\r\n                    }\r\n                    ");
            }
            // Clears shorcutignore one second after each keyup, so a modifier press blocks
            // shortcuts only for about that long.
            __w.Write("\r\n                }\r\n                setTimeout(function() { shorcutignore = fals" +
                    "e; }, 1000);\r\n            });\r\n            ");
                }
            }
            __w.Write("\r\n        </script>\r\n    ");
        }
        
        /// <summary>
        /// Creates the MainContent slot inside the form; it is filled from ContentTemplates in the
        /// same way as HeadContent.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlMainContent() {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;

            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }
            this.MainContent = @__ctrl;
            
            @__ctrl.ID = "MainContent";
            
            if ((this.ContentTemplates != null)) {
                this.__Template_MainContent = ((System.Web.UI.ITemplate)(this.ContentTemplates["MainContent"]));
            }
            if ((this.__Template_MainContent != null)) {
                this.InstantiateInContentPlaceHolder(@__ctrl, this.__Template_MainContent);
            }
            
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the server form with autocomplete off and the MainContent slot as its only child,
        /// which __Renderserverform renders as Controls[0].
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControlserverform() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;

            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
            this.serverform = @__ctrl;
            
            @__ctrl.ID = "serverform";
            
            @__ctrl.Name = "serverform";
            
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("autocomplete", "off");

            System.Web.UI.WebControls.ContentPlaceHolder __ctrl2 = this.__BuildControlMainContent();

            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(__ctrl2);
            
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderserverform));
            
            return @__ctrl;
        }
        
        /// <summary>
        /// Writes the CSRF markup first so that every post from this form carries it. It then runs
        /// the license, database-version and notification pages when their flags are set, wraps the
        /// content slot in the Maincontent div, and ends with the load indicator markup.
        /// </summary>
        private void __Renderserverform(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n            ");
            __w.Write(LS.General.GetCsrfHtml());
            __w.Write("\r\n            ");
             if (this.ShowLicenseWarning) { 
                // The feature number is the LiveFeature enum value cast to int, so
                // FeatureError.aspx receives the number and not the name.
                this.Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + ((int)LS.Enums.LiveFeature.MaxAssetsReached).ToString());
             } 
             if (this.ShowDatabaseCompatibilityWarning) { 
                this.Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + ((int)LS.Enums.LiveFeature.UnsupportedDatabaseVersion).ToString());
             } 
             if (this.HasNotifications) { 
                this.Server.Execute(LS.General.PathPrefix() + "Notification.aspx");
             } 
            __w.Write("\r\n            <div id=\"Maincontent\"");
            // The class is added only when the database-version warning is shown, matching the
            // condition that ran the FeatureError page above.
            __w.Write(this.ShowDatabaseCompatibilityWarning ? " class=\"hasFixedWarningBar\"" : "");
            __w.Write(">\r\n                ");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n            </div>\r\n              <div id=\"load\">\r\n            <div id=\"arrow\"" +
                    "></div>\r\n            <div id=\"ac\"></div>\r\n          </div>\r\n        ");
        }
        
        /// <summary>
        /// Builds the body element with the server form as its only child, which __Render__control4
        /// renders as Controls[0].
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.HtmlControls.HtmlGenericControl __BuildControl__control4() {
            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl = new System.Web.UI.HtmlControls.HtmlGenericControl("body");

            System.Web.UI.HtmlControls.HtmlForm __ctrl2 = this.__BuildControlserverform();

            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl2);
            
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control4));
            
            return __ctrl;
        }
        
        /// <summary>
        /// Runs TopBar.aspx, then renders the form inside the minwidth div. It follows with hidden
        /// info-balloon containers, a hidden snooze select, an optional inactive-agent notice and a
        /// script that focuses #q.
        /// </summary>
        private void __Render__control4(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n    <div id=\"minwidth\">\r\n        ");
            this.Server.Execute(LS.General.PathPrefix() + "MainMaster/TopBar.aspx");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n    </div>\r\n    <div id=\"infoBalloon\" style=\"display: none;\">\r\n        <div style=\"" +
                    "width: 16px; height: 16px; position: fixed\"></div>\r\n        <p style=\"padding: 0px" +
                    " 10px; font-family: Helvetica; float: left;\"></p>\r\n    </div>\r\n    <div id=\"infoBall" +
                    "oonImage\" style=\"max-width: 570px; position: fixed; display: none; z-index:1001; back" +
                    "ground-color: var(--surface-page); border: 1px solid #016799; ");
            // The box shadow on the image balloon is written only in light mode.
            if (LS.User.Current().DarkMode == false) 
            { 
            __w.Write("box-shadow: 0 4px 8px #888888;");
             } 
            // The snooze option values are minutes. The two negative values are offsets before
            // start, and the positive values are delays.
            __w.Write("\">\r\n        <div style=\"width: 16px; height: 16px; position: fixed\"></div>\r\n        <" +
                    "p style=\"padding: 0px 10px; font-family: Helvetica; float: left;\"></p>\r\n    </div>\r\n" +
                    "    <select id=\"snoozeselect\" style=\"display: none;\" class=\"stylish\">\r\n        <o" +
                    "ptgroup class=\"removableoptgroup\">\r\n            <option value=\"-5\">5 ");
            __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
            __w.Write(" ");
            __w.Write(LS.Tr.Do("before start", LS.Tr.TranslationEncoding.Html));
            __w.Write("</option>\r\n            <option value=\"-10\">10 ");
            __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
            __w.Write(" ");
            __w.Write(LS.Tr.Do("before start", LS.Tr.TranslationEncoding.Html));
            __w.Write("</option>\r\n        </optgroup>\r\n        <optgroup label=\"--------------------\">\r" +
                    "\n            <option value=\"5\">5 ");
            __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
            __w.Write("</option>\r\n            <option value=\"10\">10 ");
            __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
            __w.Write("</option>\r\n            <option value=\"15\">15 ");
            __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
            __w.Write("</option>\r\n            <option value=\"30\">30 ");
            __w.Write(LS.Tr.Do("minutes", LS.Tr.TranslationEncoding.Html).ToLower());
            __w.Write("</option>\r\n        </optgroup>\r\n        <optgroup label=\"--------------------\">\r" +
                    "\n            ");
             // The step doubles hours, so the loop emits 1, 2, 4 and 8 hours with values 60, 120,
             // 240 and 480; at 16 it stops. The fixed options after it continue at 720 (half a
             // day) up to 20160 (two weeks).
             for (int hours = 1; hours < 9; hours += hours) { 
            __w.Write("\r\n                <option value=\"");
            __w.Write(hours * 60);
            __w.Write("\">");
            __w.Write(hours);
            __w.Write(" ");
            __w.Write(LS.Tr.Do("hours", LS.Tr.TranslationEncoding.Html).ToLower());
            __w.Write("</option>    \r\n            ");
             } 
            __w.Write("\r\n            <option value=\"720\">0.5 ");
            __w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.Html).ToLower());
            __w.Write("</option>\r\n        </optgroup>\r\n        <optgroup label=\"--------------------\">\r" +
                    "\n            <option value=\"1440\">1 ");
            __w.Write(LS.Tr.Do("day", LS.Tr.TranslationEncoding.Html).ToLower());
            __w.Write("</option>\r\n            <option value=\"2880\">2 ");
            __w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.Html).ToLower());
            __w.Write("</option>\r\n            <option value=\"4320\">3 ");
            __w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.Html).ToLower());
            __w.Write("</option>\r\n            <option value=\"5760\">4 ");
            __w.Write(LS.Tr.Do("days", LS.Tr.TranslationEncoding.Html).ToLower());
            __w.Write("</option>\r\n        </optgroup>\r\n        <optgroup label=\"--------------------\">\r" +
                    "\n            <option value=\"10080\">1 ");
            __w.Write(LS.Tr.Do("week", LS.Tr.TranslationEncoding.Html).ToLower());
            __w.Write("</option>\r\n            <option value=\"20160\">2 ");
            __w.Write(LS.Tr.Do("weeks", LS.Tr.TranslationEncoding.Html).ToLower());
            __w.Write("</option>\r\n        </optgroup>\r\n    </select>\r\n    ");
             // The notice appears only when the helpdesk is not disabled, the current user is
             // inactive and the session has no "inactiveagenterror" entry. The cell is cast
             // straight to bool, so "disablehelpdesk" must be a boolean column in the "hdsetup"
             // table.
             if (!(bool)((System.Data.DataTable)this.Application["hdsetup"]).Rows[0]["disablehelpdesk"] && LS.User.Current().Inactive && this.Session["inactiveagenterror"] == null) { 
            __w.Write("\r\n        <div id=\"inactiveagenterror\" class=\"rred\" style=\"position: fixed; top" +
                    ": 40px; right:10px; padding: 10px; border-radius: 3px; background-color: var(--surf" +
                    "ace-secondary); cursor: pointer; border: 1px solid #b6b6b6; z-index: 1001;\">\r\n    " +
                    "        \r\n            <span style=\"float: left; margin-left: 4px;\">");
            __w.Write(LS.Tr.Do("You are currently an inactive helpdesk agent", LS.Tr.TranslationEncoding.Html));
            __w.Write(".</span><br class=\"clear\"/>\r\n            <table>\r\n                <tr>\r\n         " +
                    "           <td><img width=\"16\" height=\"16\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/evinformation.png\" alt=\"\" align=\"absbottom\" style=\"float: left; margin-top:" +
                    " 2px;\"></td>\r\n                    <td><span style=\"color: var(--text-primary); fl" +
                    "oat: left; margin-top: 2px;\"><a href=\"https://community.example/t5/billing" +
                    "-related-questions/you-are-currently-an-inactive-helpdesk-agent/ta-p/64416\" target" +
                    "=\"_blank\">");
            __w.Write(LS.Tr.Do("Click here", LS.Tr.TranslationEncoding.Html));
            __w.Write("</a> ");
            __w.Write(LS.Tr.Do("to resolve this notification", LS.Tr.TranslationEncoding.Html));
            __w.Write(".</span></td>\r\n                </tr>\r\n            </table>\r\n            <br c" +
                    "lass=\"clear\"/>\r\n            <a href=\"#\" class=\"btn\" style=\"margin-left: 3px;\">");
            __w.Write(LS.Tr.Do("OK", LS.Tr.TranslationEncoding.Html));
            __w.Write("</a>\r\n        </div>\r\n    ");
             } 
            // The nonce lets this focus script run under the same Content Security Policy as the
            // head scripts.
            __w.Write("\r\n<script type=\"text/javascript\" nonce=\"");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
            __w.Write("\">\r\n    $(\'#q\').trigger(\'focus\');\r\n</script>\r\n    ");
        }
        
        /// <summary>
        /// Turns view state off for the master, then adds the head as child 0 and the body as child
        /// 1. __Render__control1 depends on those indexes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.main_master __ctrl) {
            __ctrl.ViewStateMode = System.Web.UI.ViewStateMode.Disabled;
            
            __ctrl.EnableViewState = false;

            System.Web.UI.HtmlControls.HtmlHead __ctrl2 = this.__BuildControlmaster_Head();

            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(__ctrl2);

            global::ASP.main_master __parent1 = __ctrl;

            System.Web.UI.HtmlControls.HtmlGenericControl __ctrl3 = this.__BuildControl__control4();

            ((System.Web.UI.IParserAccessor)(__parent1)).AddParsedSubObject(__ctrl3);
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Render__control1));
        }
        
        /// <summary>
        /// Writes the doctype and the html element. data-theme is set to "dark" or "light" from the
        /// user's setting, and the head and body are rendered between them.
        /// </summary>
        private void __Render__control1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
            __w.Write("\r\n<!DOCTYPE html>\r\n<html data-theme=\"");
            __w.Write(LS.User.Current().DarkMode ? "dark" : "light");
            __w.Write("\">\r\n");
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write("\r\n    ");
            parameterContainer.Controls[1].RenderControl(__w);
            __w.Write("\r\n</html>\r\n");
        }

        /// <summary>
        /// Runs the base initialization first and then builds the control tree, so the slots exist
        /// before the content templates are instantiated into them.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
