/*
 * Writes the HTML for the top bar of the main master page straight to the output, through a render
 * delegate installed during FrameworkInitialize instead of a control tree. RenderTopBar writes the
 * outer markup and calls the helper methods in the order their fragments appear in the page, so
 * moving a call moves that fragment. Other pages (notifications, the network discovery info block
 * and the navigation bar) are run inline with Server.Execute, so their output lands in the
 * response at that point in the sequence. The current user and the inherited ViewModel decide the
 * theme assets, the license notice, the cloud link variant and the avatar, and the page keeps no
 * view state.
 */
using System.Web;
using System.Web.UI;
using LS;
using LS.Enums;
using LS.Models.InfoBlocks;
using LS.Models.Licensing;
using LS.Utility;
using LS.WS;
using Miletra.FeatureToggles;

namespace ASP
{
    /// <summary>
    /// Page class for ~/MainMaster/TopBar.aspx; it also implements IHttpHandler, so it can serve a
    /// request on its own.
    /// </summary>
    public class mainmaster_topbar_aspx : global::MainMaster_TopBar, IHttpHandler
    {
        public mainmaster_topbar_aspx()
        {
            // Ties this class to its virtual path so the framework resolves the page and any
            // relative paths against the MainMaster folder.
            AppRelativeVirtualPath = "~/MainMaster/TopBar.aspx";
        }

        /// <summary>
        /// Sets up the page before any rendering: the base setup runs first, then view state is
        /// turned off, culture is set and the custom renderer is installed.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            EnableViewState = false;
            InitializeCulture();
            // From here on, rendering the page calls RenderTopBar, so every piece of markup must
            // come from that method or the pages it executes.
            SetRenderMethodDelegate(new RenderMethod(RenderTopBar));
            // Marks request input (form, query string, cookies) for ASP.NET request validation
            // when that input is read later.
            Request.ValidateInput();
        }

        /// <summary>
        /// Builds the whole bar. The stylesheets come first, then the header (logo, version,
        /// license notice, search, cloud link, notifications, user avatar), an optional info block,
        /// and finally the navigation bar. Dynamic text is HTML-encoded as it is written.
        /// </summary>
        private void RenderTopBar(HtmlTextWriter writer, Control container)
        {
            RenderStyleSheets(writer);

            writer.Write("\r\n\r\n<div id=\"TopBar\" style=\"height: ");
            // The bar height comes from General.GetMenuHeight and is written as a pixel value in
            // the inline style.
            writer.Write(HttpUtility.HtmlEncode((object)General.GetMenuHeight()));
            writer.Write("px;\">\r\n    <div id=\"Frame463\">\r\n        <div id=\"Header\">\r\n            <div id=\"Frame1\">\r\n                <div id=\"Logo\">\r\n                    <a href=\"");
            writer.Write(General.PathPrefix());
            writer.Write("Default.aspx\"><img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/logo");
            // The file suffix is inverted relative to the flag: with DarkMode false the logo is
            // images/logo-dark.png, and with DarkMode true it is images/logo.png.
            writer.Write(HttpUtility.HtmlEncode(!LS.User.Current().DarkMode ? "-dark" : ""));
            writer.Write(".png\" alt=\"\" width=\"165\" height=\"38\" border=\"0\"></a>\r\n                </div>\r\n                <div id=\"MenuVersion\">v. ");
            // The version label is read from application state under "webversion" on every render.
            writer.Write(HttpUtility.HtmlEncode(Application["webversion"].ToString()));
            writer.Write("</div>\r\n                <div id=\"TrialMessage\">\r\n                    ");

            RenderLicenseMessage(writer);

            writer.Write("\r\n                </div>\r\n");

            RenderSearchForm(writer);

            writer.Write("\r\n            </div>\r\n            <div id=\"Frame9\">\r\n                <div id=\"CloudLinkInfo\">\r\n                    ");

            // Only users in the Configuration role get the cloud link markup. Everyone else gets
            // an empty CloudLinkInfo div.
            if (LS.User.Current().IsInRole(Permission.Configuration))
            {
                RenderCloudLink(writer);
            }

            writer.Write("\r\n                </div>\r\n                <div id=\"Frame8\">\r\n                    <div id=\"BarTool\">\r\n                        ");
            // Executes the notifications page inside the BarTool div. It resolves through the same
            // PathPrefix as the other links.
            Server.Execute(General.PathPrefix() + "MainMaster/MenuNotifications.aspx");
            writer.Write("\r\n                    </div>\r\n");

            RenderUserDetails(writer);

            writer.Write("\r\n                </div>\r\n            </div>\r\n            ");

            // This adds an extra full-width row under the header only when the view model asks for
            // the network discovery migration notice.
            if (ViewModel.MigrateToNetworkDiscovery)
            {
                writer.Write("\r\n                <div style=\"margin-top: 10px; width: 100%;\">\r\n                    ");
                // The info block page receives display=1, type=0 and the id of the static
                // MigratingToNetworkDiscovery block in its query string.
                Server.Execute(General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + 0.ToString() + "&static=" + StaticInfoBlock.MigratingToNetworkDiscovery.InfoBlockId.ToString());
                writer.Write("\r\n                </div>\r\n            ");
            }

            writer.Write("\r\n        </div>\r\n        <div id=\"NavBar\">\r\n            ");
            // The navigation bar is executed last, inside NavBar, after the header markup is
            // closed.
            Server.Execute(General.PathPrefix() + "MainMaster/NavBar.aspx");
            writer.Write("\r\n        </div>\r\n    </div>\r\n    <div id=\"Horizontal-devider\"></div>\r\n</div>\r\n");
        }

        /// <summary>
        /// Emits two stylesheet links. The query string of each is the web version from
        /// GetWebversion(false), so the URL changes whenever the version changes.
        /// </summary>
        private void RenderStyleSheets(HtmlTextWriter writer)
        {
            writer.Write("\r\n<link rel=\"stylesheet\" type=\"text/css\" href=\"");
            writer.Write(General.PathPrefix());
            writer.Write("css/design-tokens.css.aspx?");
            writer.Write(HttpUtility.HtmlEncode(General.GetWebversion(false)));
            writer.Write("\" />\r\n<link rel=\"stylesheet\" type=\"text/css\" href=\"");
            writer.Write(General.PathPrefix());
            writer.Write("css/TopBar.css.aspx?");
            writer.Write(HttpUtility.HtmlEncode(General.GetWebversion(false)));
            // Only the TopBar stylesheet adds "dark" after the version in dark mode, giving it a
            // different URL per theme. The design tokens URL depends on the version alone.
            writer.Write(HttpUtility.HtmlEncode(LS.User.Current().DarkMode ? "dark" : ""));
            writer.Write("\" />");
        }

        /// <summary>
        /// Writes the license notice and its popup into TrialMessage. When LicenseText is null or
        /// empty it writes nothing, and the div stays empty.
        /// </summary>
        private void RenderLicenseMessage(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(ViewModel.LicenseText))
            {
                return;
            }

            // The popup button falls back to the action link when no separate button link is set.
            // If LicenseButtonLink is empty, both anchors point at LicenseActionLink.
            string buttonLink = string.IsNullOrEmpty(ViewModel.LicenseButtonLink)
                ? ViewModel.LicenseActionLink
                : ViewModel.LicenseButtonLink;
            // The button text falls back in the same way. For example, with LicenseButtonText
            // empty and LicenseActionText "Renew", the button reads "Renew your license".
            string buttonText = string.IsNullOrEmpty(ViewModel.LicenseButtonText)
                ? ViewModel.LicenseActionText + " your license"
                : ViewModel.LicenseButtonText;

            writer.Write("\r\n                        <table>\r\n                            <tbody>\r\n                                <tr>\r\n                                    <td>&nbsp;&nbsp;");
            writer.Write(HttpUtility.HtmlEncode(ViewModel.LicenseText));
            writer.Write("</td>\r\n                                    <td><img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("images/");
            // The icon file name comes from ViewModel.Icon and is placed under the images folder.
            writer.Write(HttpUtility.HtmlEncode(ViewModel.Icon));
            writer.Write("\" alt=\"\" width=\"12\" height=\"12\" align=\"absbottom\"/></td>\r\n                                    <td><a href=\"");
            writer.Write(HttpUtility.HtmlEncode(ViewModel.LicenseActionLink));
            writer.Write("\" target=\"_blank\">");
            writer.Write(HttpUtility.HtmlEncode(ViewModel.LicenseActionText));
            // The popup holds LicenseMessage and the button, while the inline row shows the short
            // text, the icon and the action link.
            writer.Write("</a></td>\r\n                                </tr>\r\n                            </tbody>\r\n                        </table>\r\n                        <div id=\"LicensePopup\">\r\n                            <div>");
            writer.Write(HttpUtility.HtmlEncode(ViewModel.LicenseMessage));
            writer.Write("</div>\r\n                            <br class=\"clear\"/>\r\n                            <a href=\"");
            writer.Write(HttpUtility.HtmlEncode(buttonLink));
            writer.Write("\" target=\"_blank\">\r\n                                ");
            writer.Write(HttpUtility.HtmlEncode(buttonText));
            writer.Write("\r\n                            </a>\r\n                        </div>\r\n                    ");
        }

        /// <summary>
        /// Emits the quick search form. It submits by GET to goto.aspx and wires an autosuggest
        /// list to the q input.
        /// </summary>
        private void RenderSearchForm(HtmlTextWriter writer)
        {
            // Submission goes through allowpost(), whose return value decides whether the form is
            // sent.
            writer.Write("                <form name=\"formc\" id=\"formc\" method=\"get\" action=\"");
            writer.Write(General.PathPrefix());
            writer.Write("goto.aspx\" onsubmit=\"return allowpost();\" style=\"margin: 0px;\">\r\n"
                + "                    <div class=\"hidem\">\r\n"
                + "                        <div>     \r\n"
                + "                            <input type=\"search\" id=\"q\" name=\"q\" autocomplete=\"off\" placeholder=\"Search...\"/>\r\n"
                + "                            <script type=\"text/javascript\">\r\n"
                + "                                var param = {\r\n"
                + "                                    script: function (input) {\r\n"
                + "                    \r\n"
                + "                                        return \"");
            // The suggestion URL is autosuggest.aspx with the current value of q appended as the q
            // parameter. It is rebuilt from the input on each lookup.
            writer.Write(General.PathPrefix());
            // When a suggestion is picked, the callback copies its t, i, s, l and e fields into
            // the matching hidden inputs. A null selection clears all five, so a stale pick is
            // never submitted with new text. Clearing the box hides the #as_q element, and the
            // hidden item field always sends "quicksearch".
            writer.Write("autosuggest.aspx?q=\" + document.getElementById('q').value;\r\n"
                + "                                    },\r\n"
                + "                                    callback: function (sel) {\r\n"
                + "                                        if (sel != null) {\r\n"
                + "                                            $(\"input[name=t]\").val(sel.t);\r\n"
                + "                                            $(\"input[name=i]\").val(sel.i);\r\n"
                + "                                            $(\"input[name=s]\").val(sel.s);\r\n"
                + "                                            $(\"input[name=l]\").val(sel.l);\r\n"
                + "                                            $(\"input[name=e]\").val(sel.e);\r\n"
                + "                                        }\r\n"
                + "                                        else {\r\n"
                + "                                            $(\"input[name=t]\").val('');\r\n"
                + "                                            $(\"input[name=i]\").val('');\r\n"
                + "                                            $(\"input[name=s]\").val('');\r\n"
                + "                                            $(\"input[name=l]\").val('');\r\n"
                + "                                            $(\"input[name=e]\").val('');\r\n"
                + "                                        }\r\n"
                + "                                    },\r\n"
                + "                                    imageBase: \"\"\r\n"
                + "                                };\r\n"
                + "                                var as_xml = new hainraja.ajlist('q', param);\r\n"
                + "                                $(document).on('input', '#q', function () {\r\n"
                + "                                    if ($(this).val() === '') {\r\n"
                + "                                        $('#as_q').hide();\r\n"
                + "                                    }\r\n"
                + "                                });\r\n"
                + "                            </script>\r\n"
                + "                            <input name=\"item\" type=\"hidden\" value=\"quicksearch\" />\r\n"
                + "                            <input type=\"hidden\" name=\"t\" />\r\n"
                + "                            <input type=\"hidden\" name=\"i\" />\r\n"
                + "                            <input type=\"hidden\" name=\"s\" />\r\n"
                + "                            <input type=\"hidden\" name=\"l\" />\r\n"
                + "                            <input type=\"hidden\" name=\"e\" />\r\n"
                + "                        </div>\r\n"
                + "                    </div>\r\n"
                + "                </form>");
        }

        /// <summary>
        /// Writes the cloud link button. A site that already has a cloud configuration gets the
        /// linked variant with an overview popup; any other site gets the link prompt, which is
        /// styled differently when the installation is ready to sync.
        /// </summary>
        private void RenderCloudLink(HtmlTextWriter writer)
        {
            writer.Write("\r\n                        <div id=\"CloudLinkButton\">\r\n                            ");

            // In the linked variant, the anchor carries the --linked modifier and the overview
            // item label. Its info icon points at CloudOverview.aspx through the cup|| rel value.
            if (ViewModel.HasCloudConfig)
            {
                writer.Write("\r\n                                <a class=\"menu__linktocloud menu__linktocloud--linked\" href=\"");
                writer.Write(General.PathPrefix());
                writer.Write("Configuration/");
                writer.Write(HttpUtility.HtmlEncode("LinkWithCloudSite"));
                writer.Write("?link=1\">\r\n                                    <img alt=\"\" src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/sync-cloud.png\" width=\"16\" height=\"16\"/>\r\n                                    <span>");
                writer.Write(HttpUtility.HtmlEncode(Constants.CloudPlatformMenuOverviewItem));
                writer.Write("</span>\r\n                                </a>\r\n                                <div class=\"menu__infoicon popup\" rel=\"cup||");
                writer.Write(General.PathPrefix());
                writer.Write("configuration/LinkWithCloudSite/CloudOverview.aspx\">\r\n                                    <img style=\"cursor: help;\" src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/unkown16-white.png\" width=\"16\" height=\"16\" class=\"white-invert\">\r\n                                </div>\r\n                            ");
            }
            else
            {
                // ReadyToCloudSync is read once so that the class, icon, hover text and info icon
                // value below all follow the same value.
                bool readyToSync = ViewModel.ReadyToCloudSync;

                writer.Write("\r\n                                <a class=\"menu__linktocloud");
                if (readyToSync)
                {
                    // With readyToSync true, the anchor class becomes "menu__linktocloud
                    // readyToSync" and the icon becomes sync-cloud-black.png. With it false, they
                    // stay "menu__linktocloud" and sync-cloud.png.
                    writer.Write(" readyToSync");
                }
                writer.Write("\" href=\"");
                writer.Write(General.PathPrefix());
                writer.Write("Configuration/");
                writer.Write(HttpUtility.HtmlEncode("LinkWithCloudSite"));
                writer.Write("?link=1\">\r\n                                    <img alt=\"\" src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/sync-cloud");
                if (readyToSync)
                {
                    writer.Write("-black");
                }
                writer.Write(".png\" width=\"16\" height=\"16\"/>\r\n                                    <span>");
                writer.Write(HttpUtility.HtmlEncode(Constants.CloudPlatformMenuItem));
                writer.Write("</span>\r\n                                </a>\r\n                                ");
                // The "Good news!" hover panel is written only in the ready case.
                if (readyToSync)
                {
                    writer.Write("\r\n                                    <div class=\"readyToSyncHover\">\r\n                                        <span></span>\r\n                                        <div>\r\n                                            <b>Good news!</b> Your installation meets all the requirements to link with ");
                    writer.Write(HttpUtility.HtmlEncode("Cloud"));
                    writer.Write(".\r\n                                        </div>\r\n                                    </div>\r\n                                ");
                }
                writer.Write("\r\n                                <div class=\"menu__infoicon popup forceToBottom\" rel=\"hpt||");
                // The hpt|| rel value is 10 when ready to sync and 9 otherwise.
                writer.Write(HttpUtility.HtmlEncode((object)(readyToSync ? 10 : 9)));
                writer.Write("\">\r\n                                    <img style=\"cursor: help;\" src=\"");
                writer.Write(General.PathPrefix());
                writer.Write("images/unkown16-white.png\" width=\"16\" height=\"16\" class=\"white-invert\">\r\n                                </div>\r\n                            ");
            }

            writer.Write("\r\n                        </div>\r\n                    ");
        }

        /// <summary>
        /// Writes the avatar link and an initially hidden details container placed 55px from the
        /// top.
        /// </summary>
        private void RenderUserDetails(HtmlTextWriter writer)
        {
            writer.Write("                    <a id=\"userdetails\" href=\"#\" data-cy=\"userdetails\">\r\n                        <img src=\"");
            writer.Write(General.PathPrefix());
            writer.Write("Thumbnail.aspx?user=");
            // User name and domain are URL-encoded because they go into the thumbnail query
            // string. The ampersands are written as &amp; because the URL sits inside an HTML
            // attribute.
            writer.Write(HttpUtility.UrlEncode(LS.User.Current().UserName));
            writer.Write("&amp;domain=");
            writer.Write(HttpUtility.UrlEncode(LS.User.Current().UserDomain));
            writer.Write("&amp;size=22&amp;");
            // The string from GetUserImageVersion, built from the user id, domain and name, is
            // written unencoded as the last part of the query after size=22.
            writer.Write(HelpdeskActions.GetUserImageVersion(LS.User.Current().UserId.ToString(), LS.User.Current().UserDomain, LS.User.Current().UserName));
            writer.Write("\" width=\"22\" height=\"22\" class=\"avatar\" style=\"float: left;\"/>\r\n                    </a>\r\n                    <div id=\"userdetailsdiv\" style=\"display: none; top: 55px;\"></div>");
        }
    }
}
