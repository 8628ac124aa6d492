/*
 * Builds the configuration area's nested master page. It sits inside ~/main.master and fills that
 * master's HeadContent and MainContent with its own markup, while offering placeholders of the
 * same names to configuration pages. FrameworkInitialize calls __BuildControlTree, which registers
 * two compiled templates with the outer master. When those templates are instantiated, each
 * builder creates the inner placeholder, fills it from the content page's template and installs a
 * render delegate. The head renderer sets no-cache headers, runs the Config role check and writes
 * styles and scripts. The main renderer writes the left navigation, optional per-server popups and
 * then the page's content. Each renderer expects its builder's placeholder to be the container's
 * first child.
 */
namespace ASP
{
    using System;

    /// <summary>
    /// The class is not partial, so HeadContent, MainContent and CloudConfig, which it uses but
    /// does not declare, come from configuration_Config.
    /// </summary>
    public class configuration_config_master : configuration_Config
    {
        /// <summary>
        /// Holds the HeadContent template of the content page. __BuildControlHeadContent overwrites
        /// it from ContentTemplates whenever that collection exists, so a value set through the
        /// property only survives when ContentTemplates is null.
        /// </summary>
        private System.Web.UI.ITemplate __Template_HeadContent;
        /// <summary>
        /// Same role as the head template field, for MainContent, and it is overwritten in the same
        /// way by __BuildControlMainContent.
        /// </summary>
        private System.Web.UI.ITemplate __Template_MainContent;

        /// <summary>
        /// Static, so one value is shared by every instance of this master across requests; the
        /// first constructor call sets it to true.
        /// </summary>
        private static bool __initialized;

        [System.Diagnostics.DebuggerNonUserCode()]
        public configuration_config_master()
        {
            // Records the app-relative path of the markup this class stands for; the page
            // framework derives this control's template directory from it when resolving relative
            // URLs.
            this.AppRelativeVirtualPath = "~/configuration/Config.master";
            if ((configuration_config_master.__initialized == false))
            {
                configuration_config_master.__initialized = true;
            }
            // Registers, in lowercase, the two placeholder names that content pages may target.
            // The placeholders built below carry the mixed-case IDs "HeadContent" and
            // "MainContent", which are also the keys read from ContentTemplates.
            ContentPlaceHolders.Add("headcontent");
            ContentPlaceHolders.Add("maincontent");
        }

        /// <summary>
        /// TemplateInstance.Single declares that this template is instantiated only once per page,
        /// so controls inside it can be reached directly instead of per repeated instance. The
        /// declared container type is MasterPage.
        /// </summary>
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_HeadContent
        {
            get
            {
                return this.__Template_HeadContent;
            }
            set
            {
                this.__Template_HeadContent = value;
            }
        }

        /// <summary>
        /// Same contract as Template_HeadContent. The difference shows in the builder: when no
        /// MainContent template exists, the placeholder is left with no children at all.
        /// </summary>
        [System.Web.UI.TemplateContainer(typeof(System.Web.UI.MasterPage))]
        [System.Web.UI.TemplateInstanceAttribute(System.Web.UI.TemplateInstance.Single)]
        public virtual System.Web.UI.ITemplate Template_MainContent
        {
            get
            {
                return this.__Template_MainContent;
            }
            set
            {
                this.__Template_MainContent = value;
            }
        }

        /// <summary>
        /// Creates the inner HeadContent placeholder that configuration pages fill. It fills the
        /// placeholder with the page's template, or with a whitespace literal when the page
        /// supplies none. It is called only from __BuildControlContent1.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlHeadContent()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            // The condition is the constant false, so the activator branch never runs and the
            // placeholder is always created with new in the else branch.
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else
            {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }
            // Publishes the new placeholder through the inherited HeadContent member, so other
            // code on this master can reach it after the build.
            this.HeadContent = @__ctrl;
            // Setting TemplateControl to this master makes relative URLs inside the placeholder
            // resolve against ~/configuration rather than against the outer master that hosts it.
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "HeadContent";
            // ContentTemplates is only present when a content page supplied templates. A page that
            // omits HeadContent makes the lookup yield null, which falls through to the default
            // literal in the else branch.
            if ((this.ContentTemplates != null))
            {
                this.__Template_HeadContent = ((System.Web.UI.ITemplate)(this.ContentTemplates["HeadContent"]));
            }
            if ((this.__Template_HeadContent != null))
            {
                // Instantiates the content page's template inside the placeholder, so the page's
                // head markup becomes the placeholder's children.
                InstantiateInContentPlaceHolder(@__ctrl, this.__Template_HeadContent);
            }
            else
            {
                ((System.Web.UI.IParserAccessor)@__ctrl).AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n    "));
            }
            // The caller adds the returned placeholder as the first child of the outer template
            // container, which __RenderContent1 relies on.
            return @__ctrl;
        }

        /// <summary>
        /// Build callback for the outer master's HeadContent template, registered in
        /// __BuildControlTree. It receives the container created by the framework and must leave
        /// the inner placeholder at Controls[0] before the render delegate runs.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent1(System.Web.UI.Control __ctrl)
        {
            // The placeholder is added before the delegate is set. Because it is the only child
            // added here, it ends up as Controls[0], the index the renderer reads.
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1 = this.__BuildControlHeadContent();
            ((System.Web.UI.IParserAccessor)__ctrl).AddParsedSubObject(@__ctrl1);
            // Once a render delegate is set, the container no longer renders its children by
            // itself. __RenderContent1 must render Controls[0] explicitly, or the page's head
            // content would be lost.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent1));
        }

        /// <summary>
        /// Renders the head section. It first sets response headers and runs the permission check,
        /// and only then writes the stylesheet, inline styles, scripts and finally the content
        /// page's head placeholder.
        /// </summary>
        private void __RenderContent1(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            __w.Write(" \r\n    ");
            
Response.CacheControl = "no-cache";
Response.AddHeader("Pragma", "no-cache");
Response.Expires = -1;
// Checks the current user against Permission.Config while the head renders. What happens for a
// user without that permission is decided inside CheckRoleRedirect.
LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Config);

            // The stylesheet URL is the path prefix, the css path, "?", the encoded web version
            // and "dark" when the user has dark mode on. With a version string v, dark users get
            // "?vdark" and others "?v", so browsers treat the two modes and each version as
            // different URLs.
            __w.Write(" \r\n \r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("css/Navigation.css.aspx?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.User.Current().DarkMode ? "dark" : ""));
            // These inline styles size the page. body has a 1000px minimum width, and
            // #contentSite's left margin is computed next so content starts past the left
            // navigation. The remaining rules style configuration tables, spinner widgets and
            // checkbox hints.
            __w.Write("\" /> \r\n \r\n    <style type=\"text/css\"> \r\n \r\n        body { \r\n              \r\n        font-family: Arial, sans-serif; \r\n        font-size: 12px; \r\n        margin: 1px 0px 20px 0px; \r\n        min-width: 1000px; \r\n        padding: 0; \r\n        margin: 0; \r\n        } \r\n        html { \r\n             padding: 0; \r\n             margin: 0; \r\n        } \r\n         \r\n        /* SITE CONTENT */ \r\n        #contentSite { \r\n            position: static; \r\n            left: auto; \r\n            top: auto; \r\n            padding: 0px; \r\n            margin: 0px; \r\n                   \r\n            margin-left: ");
            // The margin is the navigation width plus 10. For example, a width of 200 writes
            // "210px". The extra 10 matches the 10px padding-left given to #contentSite just
            // after.
            __w.Write(System.Web.HttpUtility.HtmlEncode((LS.General.GetNavigationLeftWidth() + 10)));
            // Each script tag uses the same "?version" query as the stylesheet. Every script
            // include therefore changes URL together when the web version changes.
            __w.Write("px; \r\n            margin-bottom: 10px; \r\n            border-top: none; \r\n            min-height: 575px; \r\n                         /*EDITTED*/ \r\n            padding-left: 10px; \r\n            padding-bottom: 10px; \r\n            float: none; \r\n            width: auto; \r\n        } \r\n \r\n       h3{  \r\n            color: var(--text-primary);           \r\n            font-size: 12px; \r\n            font-weight: bold; \r\n            margin-left: -10px;  \r\n\t\t\tpadding-left: 10px;      \r\n            text-align: left; \r\n            width: 100%; \r\n        } \r\n        \r\n \r\n         \r\n        /* PAGE TEST */ \r\n        .content  \r\n        { \r\n             float: left; \r\n            width: 100%; \r\n        } \r\n \r\n        .yourlicensetable { \r\n            float: left; \r\n        } \r\n \r\n         \r\n        .configcell { \r\n            background-color: white; \r\n           border-bottom: 1px dotted #E1E1E1; \r\n        } \r\n        .configblock { \r\n                width: 100%; \r\n            float: left; \r\n            padding: 0px; \r\n            margin-top: -13px; \r\n            padding-bottom: 10px; \r\n         \r\n} \r\n \r\n.btn img { \r\n    float: left; \r\n} \r\n.showdetails img { \r\n    float: left; \r\n} \r\na.scannow { \r\n    width: 75px; \r\n} \r\n#navigationLeft { \r\n    overflow-y: auto; \r\n     \r\n}\r\n \r\n/* UI SPINNER TIME */ \r\n \r\n \r\n \r\n.ui-spinner { \r\n    display: inline-block; \r\n    overflow: hidden; \r\n    padding: 0; \r\n    position: relative; \r\n    vertical-align: middle;  \r\n} \r\n \r\n.ui-spinner-input { \r\n    background: none repeat scroll 0 0 transparent; \r\n    border: medium none; \r\n    margin: 0.2em 22px 0.2em 0.4em; \r\n    padding: 0; \r\n    vertical-align: middle; \r\n} \r\n.ui-spinner-button { \r\n    cursor: default; \r\n    display: block; \r\n    font-size: 0.5em; \r\n    height: 50%; \r\n    margin: 0; \r\n    overflow: hidden; \r\n    padding: 0; \r\n    position: absolute; \r\n    right: 0; \r\n    text-align: center; \r\n    width: 16px; \r\n    z-index: 100; \r\n} \r\n.ui-spinner a.ui-spinner-button { \r\n    border-bottom: medium none; \r\n    border-right: medium none; \r\n    border-top: medium none; \r\n} \r\n.ui-spinner .ui-icon { \r\n    left: 0; \r\n    margin-top: -8px; \r\n    position: absolute; \r\n    top: 50%; \r\n} \r\n.ui-spinner-up { \r\n    top: 0; \r\n} \r\n.ui-spinner-down { \r\n    bottom: 0; \r\n} \r\nspan.ui-spinner { \r\n    background: none repeat scroll 0 0 transparent; \r\n} \r\n.ui-spinner .ui-icon-triangle-1-s { \r\n    background-position: -65px -16px; \r\n}     \r\n \r\n#actworkscan h5 \r\n{ \r\n    margin-top: 5px;     \r\n} \r\n \r\n.dottedCheckbox { \r\n    border-bottom: dotted 2px #FF6600; \r\n    cursor: help; \r\n} \r\n \r\n#categoriesBlock { \r\n    margin: 24px 0 0 0; \r\n} \r\n \r\n#categoryTitle { \r\n    margin: 0 0 12px 0; \r\n} \r\n \r\n    </style> \r\n    <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/globalize.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script> \r\n    <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/jquery.jeditable.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script> \r\n    <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/ConfigTable.js.aspx?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script> \r\n    <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/jquery.dataTables.Tomextensions.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            __w.Write("\" type=\"text/javascript\"></script> \r\n    <script src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("js/JSON2.js?");
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetWebversion(false)));
            // On document ready, the script turns off AJAX caching and keeps .configheader aligned
            // with horizontal scrolling by subtracting scrollLeft from its original left. A left
            // of 220 with a scroll of 30 gives 190. If #contentSite minus 50 is narrower than
            // .configtable, the content area floats left. Triggering resize sizes the navigation
            // at once.
            __w.Write("\" type=\"text/javascript\"></script> \r\n    <script type=\"text/javascript\"> \r\n \r\n        $(document).ready(function () { \r\n            $.ajaxSetup({ cache: false }); \r\n            var confhleft = parseInt($('.configheader').css('left')); \r\n \r\n            $(window).scroll(function () { \r\n                $('.configheader').css({ 'left': confhleft - $(this).scrollLeft() }); \r\n            }); \r\n \r\n            var w = $(\"#contentSite\").width() - 50; \r\n            var w2 = Math.max($(\".configtable\").width()); \r\n            if (w < w2) $(\"#contentSite\").css(\"float\", \"left\"); //panic! let's float...\r\n\r\n            $(window).trigger('resize'); \r\n        }); \r\n \r\n        $(document).on('click', '.alteritemlanguages, .altertextlanguages', function (e) { \r\n            e.preventDefault(); \r\n            var element = $(this); \r\n            StandardDialog('");
            __w.Write(LS.General.PathPrefix());
            // Clicking a language link opens a dialog on HdConfigActions.aspx, with the link's
            // full class attribute as action plus its data-type and data-id. On error, the
            // dialog's button pane shows Emsg. Otherwise, unless data-type is autoclosemessage,
            // the first row cell without an image, select or "dummy" class gets AddedRows[0][0]. A
            // non-empty AddedRows[0][1] goes to the next non-dummy cell.
            __w.Write("configuration/HdConfigActions.aspx?action=' + $(this).attr('class') + '&type=' + $(this).attr('data-type') + '&id=' + $(this).attr('data-id'), 'Alter language data', function (data) { \r\n                var data = JSON.parse(data); \r\n                    if (data.Error) { \r\n                        $(\".ui-dialog-buttonpane .verror\").remove(); \r\n                        $(\".ui-dialog-buttonpane\").prepend(\"<div style='float: left;' class='verror' data-cy='errormessage'>  <span class='rred'>\" + data.Emsg + \"</span><br></div>\"); \r\n \r\n                        return false; \r\n                    } \r\n                else { \r\n                    if (element.attr('data-type') != 'autoclosemessage') { \r\n                        var first = element.closest('tr').find('> td:first-child'); \r\n                        while (first.find('img').length > 0 || first.hasClass('dummy') || first.find('select').length > 0) { \r\n                            first = first.next(); \r\n                        } \r\n                        first.html(data.AddedRows[0][0]); \r\n                        if (data.AddedRows[0][1] != '') { \r\n                            first = first.next(); \r\n                            while (first.hasClass('dummy')) first = first.next(); \r\n                            first.html(data.AddedRows[0][1]); \r\n                        } \r\n                    } \r\n                } \r\n            }); \r\n        });\r\n\r\n        $(window).resize(function () { \r\n            $('#navigationLeft').css('height', parseInt($(window).height()) - parseInt('");
            // The navigation height is the window height minus the menu height minus 16 pixels. A
            // 900px window with a menu height of 60 gives 824px. The menu height is written as
            // text and parsed back with parseInt in the browser.
            __w.Write(System.Web.HttpUtility.HtmlEncode(LS.General.GetMenuHeight()));
            __w.Write("') - 16 + 'px'); \r\n        }); \r\n    </script> \r\n    ");
            // Controls[0] is the HeadContent placeholder added by __BuildControlContent1.
            // Rendering it here puts the content page's head markup after this master's own
            // scripts.
            parameterContainer.Controls[0].RenderControl(__w);
            __w.Write(" \r\n     \r\n \r\n     \r\n \r\n");
        }

        /// <summary>
        /// Creates the inner MainContent placeholder the same way as the head builder. When the
        /// content page supplies no MainContent template, the placeholder is returned empty, with
        /// no default literal.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.WebControls.ContentPlaceHolder __BuildControlMainContent()
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl;
            // As in the head builder, the constant false condition means the placeholder is always
            // constructed directly.
            if (false) // Mono has no HttpRuntime.WebObjectActivator
            {
                @__ctrl = ((System.Web.UI.WebControls.ContentPlaceHolder)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.ContentPlaceHolder))));
            }
            else
            {
                @__ctrl = new System.Web.UI.WebControls.ContentPlaceHolder();
            }
            // Publishes the placeholder through the inherited MainContent member before it is
            // filled.
            this.MainContent = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "MainContent";
            // A missing MainContent key in ContentTemplates yields null, which skips instantiation
            // and leaves the placeholder empty.
            if ((this.ContentTemplates != null))
            {
                this.__Template_MainContent = ((System.Web.UI.ITemplate)(this.ContentTemplates["MainContent"]));
            }
            if ((this.__Template_MainContent != null))
            {
                InstantiateInContentPlaceHolder(@__ctrl, this.__Template_MainContent);
            }
            return @__ctrl;
        }

        /// <summary>
        /// Build callback for the outer master's MainContent template. It mirrors
        /// __BuildControlContent1: it adds the inner placeholder as the only child, then hands
        /// rendering to __RenderContent2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl)
        {
            System.Web.UI.WebControls.ContentPlaceHolder @__ctrl1 = this.__BuildControlMainContent();
            ((System.Web.UI.IParserAccessor)__ctrl).AddParsedSubObject(@__ctrl1);
            // With this delegate set, __RenderContent2 decides where the placeholder appears:
            // inside #contentSite, after the navigation.
            __ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderContent2));
        }

        /// <summary>
        /// Renders the body of the configuration area. It writes the #navigationLeft menu as a
        /// sequence of navigation frames and, when there are several scan servers, three
        /// server-choice popups. It then renders the content page's MainContent inside
        /// #contentSite.
        /// </summary>
        private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer)
        {
            __w.Write(" \r\n    <div id=\"navigationLeft\"> \r\n        ");
            // HtmlTextWriter.Write(object) emits the object's ToString(), so each frame's markup
            // comes from NavigationFrameControl's string form. This frame's auto-update link
            // carries ShowAutoUpdate() as its requirement. The update link opens in a new window
            // through the target attribute and sends GetLowestServiceVersion() and
            // GetWebversion(false) in its query.
            __w.Write(new LS.CustomControls.NavigationFrameControl()
            {
                Text = "Installation settings",
                Permission = LS.Enums.Permission.Config,
                Links = new LS.CustomControls.NavigationLinkControl[] {
                        new LS.CustomControls.NavigationLinkControl() {
                            ID = "license",
                            Image = "license_key.png",
                            Text = "Your Miletra license",
                            Link = LS.General.PathPrefix() + "Configuration/"
                        },
                        new LS.CustomControls.NavigationLinkControl() {
                            ID = "inventoryHost",
                            Image = "Cloud-Scanning-Icon-48x48.png",
                            Text = "Link with Cloud site",
                            Link = LS.General.PathPrefix() + "Configuration/LinkWithCloudSite"
                        },
                        new LS.CustomControls.NavigationLinkControl() {
                            ID = "getLatestSoftware",
                            Image = "update.png",
                            Text = "Get latest software",
                            Link = "https://www.software-updates.example/update.aspx?s=" + LS.General.GetLowestServiceVersion() +
                                "&ws=" + LS.General.GetWebversion(false),
                            ExtraAttributes = new System.Collections.Generic.Dictionary<string, string>() {
                                { "target", "_blank" }
                            }
                        },
                        new LS.CustomControls.NavigationLinkControl() {
                            ID = "autoUpdate",
                            Image = "refresh.png",
                            Text = "Auto-update",
                            Link = LS.General.PathPrefix() + "Configuration/AutoUpdate/Default.aspx",
                            SpecialRequirements = LS.General.ShowAutoUpdate()
                        }
                    }
                        
            }
);

            __w.Write(" \r\n \r\n        ");
            // In the security frame, the SSO and MFA links are cloud links. Their Rel is the
            // CloudInfoType id and their URL is built from CloudConfig's client name, or from "#"
            // when CloudConfig is null. Both carry the cloud-awareness toggle as their
            // requirement.
            __w.Write(new LS.CustomControls.NavigationFrameControl()
            {
                Text = "Security settings",
                Permission = LS.Enums.Permission.Config,
                Links = new LS.CustomControls.NavigationLinkControl[] {
					new LS.CustomControls.NavigationLinkControl() {
						ID = "hdusers",
						Image = "user2.png",
						Text = "User access & roles",
						Link = LS.General.PathPrefix() + "Configuration/HelpdeskUsers"
					},
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "webaccess",
                        Image = "page_white_world.png",
                        Text = "Website settings",
                        Link = LS.General.PathPrefix() + "Configuration/WebUsers"
                    },
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "privacyoptions",
                        Image = "shield.png",
                        Text = "Privacy settings",
                        Link = LS.General.PathPrefix() + "Configuration/PrivacyOptions"
                    },
					new LS.CustomControls.NavigationLinkControl() {
						Text = "SSO settings",
						Image = "lock_login.png",
                        ImageClass = "dark-invert",
						IsCloud = true,
						Rel = LS.Models.Cloud.CloudInfoType.Sso.Id.ToString(),
						CssClass = "cloudInfo",
						Link = LS.Models.Cloud.CloudInfoType.Sso.GetCloudUrl(CloudConfig == null ? "#" : CloudConfig.ClientName),
                        SpecialRequirements = Miletra.FeatureToggles.FeatureTogglesProvider.IsCloudAwarenessEnabled
					},
					new LS.CustomControls.NavigationLinkControl() {
						Text = "MFA settings",
						Image = "lock_login.png",
                        ImageClass = "dark-invert",
						IsCloud = true,
						Rel = LS.Models.Cloud.CloudInfoType.Mfa.Id.ToString(),
						CssClass = "cloudInfo",
						Link = LS.Models.Cloud.CloudInfoType.Mfa.GetCloudUrl(CloudConfig == null ? "#" : CloudConfig.ClientName),
						SpecialRequirements = Miletra.FeatureToggles.FeatureTogglesProvider.IsCloudAwarenessEnabled
					}
                }
            }
);

            __w.Write(" \r\n \r\n        ");
            // Here the cloud-awareness toggle is set on the whole frame, not on single links as in
            // the security frame.
            __w.Write(new LS.CustomControls.NavigationFrameControl()
            {
                Text = "Integrations & API",
                Permission = LS.Enums.Permission.Config,
                SpecialRequirements = Miletra.FeatureToggles.FeatureTogglesProvider.IsCloudAwarenessEnabled,
                Links = new LS.CustomControls.NavigationLinkControl[] {
                    new LS.CustomControls.NavigationLinkControl() {
                        // With no CloudConfig, the integrations link gets the extra class "
                        // LocalInfo" and GetIntegrationUrl receives null instead of a client name.
                        // With CloudConfig, it receives CloudConfig.ClientName.
                        Text = "Integrations",
                        ID = "integrations",
                        Image = "cloudcomp16_orange.png",
                        Rel = LS.Models.Cloud.CloudInfoType.Integrations.Id.ToString(),
                        CssClass = "cloudInfo" + (CloudConfig == null ? " LocalInfo" : string.Empty),
                        Link = LS.General.GetIntegrationUrl(CloudConfig == null ? null : CloudConfig.ClientName)
                    },
					new LS.CustomControls.NavigationLinkControl() {
						Text = "Public API",
						Image = "cloudcomp16_orange.png",
						IsCloud = true,
						Rel = LS.Models.Cloud.CloudInfoType.PublicApi.Id.ToString(),
						CssClass = "cloudInfo",
						Link = LS.Models.Cloud.CloudInfoType.PublicApi.GetCloudUrl(CloudConfig == null ? "#" : CloudConfig.ClientName)
                    }
                }
            }
);

            __w.Write(" \r\n \r\n        ");
            // In the scanning frame, the server options and server log links get a PopupId only
            // when the outer master lists more than one scan server. These IDs must match the
            // popups written at the end of this method, under the same condition. The database
            // tables link adds its own Permission on top of the frame's Config permission.
            __w.Write(new LS.CustomControls.NavigationFrameControl()
            {
                Text = "Scanning setup",
                Permission = LS.Enums.Permission.Config,
                Links = new LS.CustomControls.NavigationLinkControl[] {
                    new LS.CustomControls.NavigationLinkControl() {
                        // The general scanning link is tied to the productivity-displays toggle,
                        // and the hub links entry at the end of this list to the OT-data sync
                        // toggle.
                        ID = "ScanningSetupGeneral",
                        CssClass = "scanningsetupgeneralmenuleft",
                        Image = "setup.png",
                        Text = "General",
                        Link = LS.General.PathPrefix() + "Configuration/ScanningSetupGeneral",
                        SpecialRequirements = Miletra.FeatureToggles.FeatureTogglesProvider.IsProductivityDisplaysEnabled
                    },
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "serveroptions",
                        Image = "server.png",
                        Text = "Server options",
                        Link = LS.General.PathPrefix() + "Configuration/ServerOptions",
                        PopupId = ((global::main)(this.Master)).ScanServers.Rows.Count > 1 ? "serveroptionstblleft" : string.Empty
                    },
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "serverlog",
                        Image = "serverlog.png",
                        Text = "Server log",
                        Link = LS.General.PathPrefix() + "Configuration/ServerLog",
                        PopupId = ((global::main)(this.Master)).ScanServers.Rows.Count > 1 ? "serverlogstblleft" : string.Empty,
                        CypressAttribute = "configuration-serverlog"
                    },
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "scripts",
                        Image = "database.png",
                        Text = "Database tables",
                        Link = LS.General.PathPrefix() + "Configuration/DatabaseOptions",
                        Permission = LS.Enums.Permission.SantaExecutor,
                        CypressAttribute = "configuration-databasetables"
                    },
					new LS.CustomControls.NavigationLinkControl() {
						ID = "hubLinksOverview",
						Image = "link16.png",
						Text = "Discovery Hub Links",
						Link = LS.General.PathPrefix() + "Configuration/HubLinkOverview",
						SpecialRequirements = Miletra.FeatureToggles.FeatureTogglesProvider.IsSyncOtDataToClassicEnabled
					}
					
				}
            }
);

            __w.Write(" \r\n \r\n        ");
            // The asset management frame holds plain links under the Config permission, with no
            // toggles, popups or per-link permissions.
            __w.Write(new LS.CustomControls.NavigationFrameControl()
            {
                Text = "Asset management",
                Permission = LS.Enums.Permission.Config,
                Links = new LS.CustomControls.NavigationLinkControl[] {
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "assetgroups",
                        Image = "tag_green.png",
                        Text = "Asset groups",
                        Link = LS.General.PathPrefix() + "Configuration/AssetGroups"
                    },
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "assetpages",
                        Image = "page_white_wrench.png",
                        Text = "Asset pages",
                        Link = LS.General.PathPrefix() + "Configuration/AssetPages"
                    },
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "userpages",
                        Image = "user.png",
                        Text = "User pages",
                        Link = LS.General.PathPrefix() + "Configuration/UserPages"
                    },
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "assetmap",
                        Image = "mapping.png",
                        Text = "Asset mapping",
                        Link = LS.General.PathPrefix() + "Configuration/AssetMapping"
                    },
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "relationalmap",
                        Image = "relationalmapping.png",
                        Text = "Relational mapping",
                        Link = LS.General.PathPrefix() + "Configuration/RelationalMapping"
                    },
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "widgets",
                        Image = "widget.png",
                        Text = "Widgets",
                        Link = LS.General.PathPrefix() + "Configuration/Widgets"
                    }
                }
            }
);

            __w.Write(" \r\n \r\n        ");
            // In the reports frame, the e-mail alerts link uses the same scan-server count rule as
            // the scanning frame. Its PopupId "Emailalertstblleft" pairs with the third popup
            // below.
            __w.Write(new LS.CustomControls.NavigationFrameControl()
            {
                Text = "Reports & alerts",
                Permission = LS.Enums.Permission.Config,
                Links = new LS.CustomControls.NavigationLinkControl[] {
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "dashboardrep",
                        Image = "alertreport.png",
                        Text = "Report options",
                        Link = LS.General.PathPrefix() + "Configuration/Reports"
                    },
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "emailalerts",
                        Image = "email_error.png",
                        Text = "E-mail alerts",
                        Link = LS.General.PathPrefix() + "Configuration/Emailalerts",
                        PopupId = ((global::main)(this.Master)).ScanServers.Rows.Count > 1 ? "Emailalertstblleft" : string.Empty
                    },
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "notifications",
                        Image = "bell_bright.png",
                        Text = "In-app notifications",
                        Link = LS.General.PathPrefix() + "Configuration/Notifications"
                    }
                }
            }
);

            __w.Write(" \r\n \r\n        ");
            // The helpdesk frame holds plain links under the Config permission. The translations
            // link also carries an attribute used to locate it in automated browser tests.
            __w.Write(new LS.CustomControls.NavigationFrameControl()
            {
                Text = "Helpdesk settings",
                Permission = LS.Enums.Permission.Config,
                Links = new LS.CustomControls.NavigationLinkControl[] {
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "hdmainpage",
                        Image = "bank--pencil.png",
                        Text = "News page",
                        Link = LS.General.PathPrefix() + "configuration/MainPage"
                    },
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "hdsetup",
                        Image = "setup.png",
                        Text = "General settings",
                        Link = LS.General.PathPrefix() + "configuration/HelpdeskSetup"
                    },
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "hdemail",
                        Image = "email_edit.png",
                        Text = "E-mail settings",
                        Link = LS.General.PathPrefix() + "configuration/HelpdeskEmail"
                    },
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "hdcontent",
                        Image = "layout.png",
                        Text = "Ticket content",
                        Link = LS.General.PathPrefix() + "configuration/TicketContent"
                    },
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "hdlook",
                        Image = "palette.png",
                        Text = "Look & feel",
                        Link = LS.General.PathPrefix() + "configuration/HelpdeskLook"
                    },
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "hdapi",
                        Image = "multigear.png",
                        Text = "Ticket API",
                        Link = LS.General.PathPrefix() + "configuration/Api/HelpdeskApi.aspx"
                    },
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "tickettransfer",
                        Image = "link-comp.png",
                        Text = "Import tickets",
                        Link = LS.General.PathPrefix() + "configuration/TicketTransfer/TicketTransfer.aspx"
                    },
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "translations",
                        Image = "translate.png",
                        Text = "Translations",
                        Link = LS.General.PathPrefix() + "configuration/Translations/Translations.aspx",
                        CypressAttribute = "configuration-translations"
                    }
                }
            }
);

            __w.Write("\n\n        ");
            // Unlike every other frame in this method, the debugging frame sets no Permission.
            __w.Write(new LS.CustomControls.NavigationFrameControl()
            {
                Text = "Debugging",
                Links = new LS.CustomControls.NavigationLinkControl[] {
                    new LS.CustomControls.NavigationLinkControl() {
                        ID = "websiteCache",
                        Text = "Website cache",
                        Link = LS.General.PathPrefix() + "Configuration/Cache/Default.aspx",
                        Image = "database_link.png"
                    }
                }
            }
);

            // Closes #navigationLeft. Any popups are written after the menu div, not inside it.
            __w.Write(" \r\n    </div>     \r\n         \r\n        ");
            // This condition must stay identical to the PopupId tests above. A link pointing at a
            // popup that is not rendered, or a popup with no link, would fall out of step.
            if ((((global::main)(this.Master)).ScanServers.Rows.Count > 1))
            {
                // Maps each scan server's Servername to a URL-encoded server log link. A server
                // named "scan 01" gives "...ServerLog/Default.aspx?server=scan+01". ToDictionary
                // throws on a duplicate Servername and on a null one, since both become dictionary
                // keys.
                __w.Write(new LS.CustomControls.NavigationPopupControl()
                {
                    ID = "serverlogstblleft",
                    Image = "serverlog.png",
                    Links = ((System.Collections.Generic.Dictionary<string, string>)(System.Linq.Enumerable.ToDictionary<System.Data.DataRow, string, string>(System.Data.DataTableExtensions.AsEnumerable(((global::main)(this.Master)).ScanServers), ((System.Func<System.Data.DataRow, string>)((x) => System.Data.DataRowExtensions.Field<string>(x, "Servername"))), ((System.Func<System.Data.DataRow, string>)((x) => (LS.General.PathPrefix() + ("Configuration/ServerLog/Default.aspx?server=" + System.Web.HttpUtility.UrlEncode((string)(System.Data.DataRowExtensions.Field<string>(x, "Servername"))))))))))
                }
);
                __w.Write(" \r\n \r\n            ");
                // Same mapping as the server log popup, targeting ServerOptions. Its ID pairs with
                // the server options link's PopupId.
                __w.Write(new LS.CustomControls.NavigationPopupControl()
                {
                    ID = "serveroptionstblleft",
                    Image = "server.png",
                    Links = ((System.Collections.Generic.Dictionary<string, string>)(System.Linq.Enumerable.ToDictionary<System.Data.DataRow, string, string>(System.Data.DataTableExtensions.AsEnumerable(((global::main)(this.Master)).ScanServers), ((System.Func<System.Data.DataRow, string>)((x) => System.Data.DataRowExtensions.Field<string>(x, "Servername"))), ((System.Func<System.Data.DataRow, string>)((x) => (LS.General.PathPrefix() + ("Configuration/ServerOptions/Default.aspx?server=" + System.Web.HttpUtility.UrlEncode((string)(System.Data.DataRowExtensions.Field<string>(x, "Servername"))))))))))
                }
);
                __w.Write(" \r\n \r\n            ");
                // Same mapping again for Emailalerts. Its ID is matched case-sensitively by the
                // PopupId set on the e-mail alerts link.
                __w.Write(new LS.CustomControls.NavigationPopupControl()
                {
                    ID = "Emailalertstblleft",
                    Image = "email_error.png",
                    Links = ((System.Collections.Generic.Dictionary<string, string>)(System.Linq.Enumerable.ToDictionary<System.Data.DataRow, string, string>(System.Data.DataTableExtensions.AsEnumerable(((global::main)(this.Master)).ScanServers), ((System.Func<System.Data.DataRow, string>)((x) => System.Data.DataRowExtensions.Field<string>(x, "Servername"))), ((System.Func<System.Data.DataRow, string>)((x) => (LS.General.PathPrefix() + ("Configuration/Emailalerts/Default.aspx?server=" + System.Web.HttpUtility.UrlEncode((string)(System.Data.DataRowExtensions.Field<string>(x, "Servername"))))))))))
                }
);
                __w.Write(" \r\n        ");
            }
            __w.Write(" \r\n         \r\n              \r\n         \r\n        <div id=\"contentSite\"> \r\n           \r\n            ");
            // Controls[0] is the MainContent placeholder from __BuildControlContent2. The page's
            // content is placed inside #contentSite, whose left margin clears the navigation.
            parameterContainer.Controls[0].RenderControl(__w);
            // The "clear" div after the content is there to clear floats, so #contentSite wraps
            // floated children such as .content and .configblock.
            __w.Write(" \r\n         <div class=\"clear\"></div>     \r\n         </div> \r\n     \r\n");
        }

        /// <summary>
        /// Builds this master's own control tree. It names the outer master and registers the two
        /// templates that supply content for that master's placeholders.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(configuration_config_master __ctrl)
        {
            // Makes this a nested master inside ~/main.master. The casts of this.Master to
            // global::main in __RenderContent2 rely on it.
            __ctrl.MasterPageFile = "~/main.master";
            // The keys "HeadContent" and "MainContent" name the outer master's placeholders. The
            // compiled builders defer the work to __BuildControlContent1 and
            // __BuildControlContent2 until the outer master instantiates them.
            this.AddContentTemplate("HeadContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
            this.AddContentTemplate("MainContent", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            // Only whitespace literals are added directly to this master. All visible output comes
            // through the two content templates.
            __ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n"));
            __ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n \r\n"));
        }

        /// <summary>
        /// Runs when the page framework initializes this control. The templates must be registered
        /// here, before the framework applies the master pages, or the outer placeholders would get
        /// nothing.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            // The base initialization runs first, so the control tree is built onto an already
            // initialized master.
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
