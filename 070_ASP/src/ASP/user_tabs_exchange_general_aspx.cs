/*
 * Renders a user's Exchange tab as raw HTML written straight to the response, with no child
 * controls. The constructor records the page's file dependencies once per type.
 * FrameworkInitialize makes __Render__control1 the render delegate, and that method reads
 * UserExchangeData, which the base class's Page_Load fills from the userId request value. After a
 * header with the last scan time, the method writes one of three things: the feature-error page
 * when the cached license lacks feature access, a "missing" message when no data was loaded, or
 * four sections (user properties, Exchange server, mailboxes and groups). Data and request values
 * go through HtmlEncode, or UrlEncode inside group link query strings, and dates use the current
 * user's DateTimeFormat.
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Web;
    using System.Web.DynamicData;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using LS;
    using LS.Controllers.Exchange;
    using LS.DAL;
    using LS.Enums;
    using LS.Models.Exchange;
    
    
    public class user_tabs_exchange_general_aspx : global::User_Tabs_Exchange_General, System.Web.IHttpHandler {
        
        /// <summary>
        /// Set by the first constructor call, so the dependency list is built once per type and
        /// reused by later instances of the page.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list for the markup file and its code-behind;
        /// FrameworkInitialize attaches this same object to every instance.
        /// </summary>
        private static object @__fileDependencies;

        [System.Diagnostics.DebuggerNonUserCode()]
        public user_tabs_exchange_general_aspx() {
            // This app-relative path ties the instance to its markup file, and the dependency list
            // below starts with the same path.
            this.AppRelativeVirtualPath = "~/User/Tabs/Exchange/General.aspx";
            // Only a construction that finds the flag unset builds the list; later constructions
            // reuse the stored static value.
            if ((global::ASP.user_tabs_exchange_general_aspx.@__initialized == false)) {
                string[] dependencies;
                dependencies = new string[2];
                dependencies[0] = "~/User/Tabs/Exchange/General.aspx";
                dependencies[1] = "~/User/Tabs/Exchange/General.aspx.cs";
                global::ASP.user_tabs_exchange_general_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.user_tabs_exchange_general_aspx.@__initialized = true;
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.user_tabs_exchange_general_aspx @__ctrl) {
            // View state is off for the whole page, so nothing from the rendered tab is carried
            // back in a hidden field on postback.
            @__ctrl.EnableViewState = false;
            // Culture is initialised while the tree is built, which is before any rendering runs.
            this.InitializeCulture();
            // Registers the render method as the page's whole output; with no child controls
            // added, everything the user sees comes from that one method.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__Render__control1));
        }

        /// <summary>
        /// Writes the tab in one pass, and the order of writes is the HTML order. Each optional
        /// block opens and closes its own tags inside its own if, so skipping a branch leaves the
        /// surrounding markup balanced.
        /// </summary>
        private void @__Render__control1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            @__w.Write("\r\n\r\n<div data-parent-id=\"");
            // The parent id is a fixed 4 and the userId request value joined by a dash, so userId
            // 12 gives "4-12". The tab id is the integer value of TabDetail.Exchange.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(4));
            @__w.Write("-");
            // The raw request value is HTML-encoded because it lands inside an attribute;
            // Page_Load converts the same value to an int to load the data.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(Request["userId"]));
            @__w.Write("\" data-id=\"");
            @__w.Write(System.Web.HttpUtility.HtmlEncode((int) TabDetail.Exchange));
            @__w.Write("\" class=\"userdataTab\">\r\n    <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px; margin-top" +
                    ": -1px;\">\r\n        <img src=\"");
            // Image paths are built from the site path prefix plus the images folder, and the same
            // pattern is used for every icon on the tab.
            @__w.Write(General.PathPrefix());
            @__w.Write("images/");
            // The header icon's file name comes from the ExchangeUserDataType.User value through
            // GetIcon.
            @__w.Write(System.Web.HttpUtility.HtmlEncode(ExchangeUserDataType.User.GetIcon()));
            @__w.Write("\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;\r\n        Ex" +
                    "change Information\r\n        <span id=\"lastuserscan\" class=\"lastuserscan\">\r\n    " +
                    "        ");
            // The scan time needs both the user record and its linked server; if either is
            // missing, the span stays empty but is still written.
            if (UserExchangeData != null && UserExchangeData.Server != null) {
                @__w.Write("\r\n                &nbsp;-&nbsp;\r\n                Last scan attempt:&nbsp;");
                // The format string comes from the signed-in user's settings, so the same scan
                // time can look different to different viewers.
                @__w.Write(System.Web.HttpUtility.HtmlEncode(UserExchangeData.Server.LastScanned.ToString(LS.User.Current().DateTimeFormat)));
                @__w.Write("\r\n            ");
            }
            @__w.Write("\r\n        </span>\r\n    </div>\r\n    ");
            // This is the same cached-license test as in Page_Load. When it fails, Page_Load never
            // loaded data, so this test runs before the null check to show the feature error
            // instead of "data missing".
            if (!((License)LS.Controllers.CacheController.GetFromCache(CacheItem.LA)).HasAccessToFeatures()) {
                // Server.Execute runs FeatureError.aspx within the current request, passing
                // assetpage=1 and the ExchangeScanning feature as its integer value.
                Server.Execute(General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int)LS.Enums.Feature.ExchangeScanning).ToString()); 
            }
            else if (UserExchangeData != null) { 
                // Opens the User Information block; the outer table below lays property cells out
                // in side-by-side columns.
                @__w.Write("\r\n        <div class=\"cbar\" style=\"margin: -1px 0px 0px 0px;\"><img src=\"");
                @__w.Write(General.PathPrefix());
                @__w.Write("images/user.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;User Information</div>\r\n        ");
                // row counts the cells already placed in the current column. Licenses are written
                // first, so they count toward the 16-cell column limit applied in the property
                // loop.
                int row = UserExchangeData.Licenses.Count;
                // Sorting by name makes the rows appear alphabetically, whatever order reflection
                // returns. The list holds every public property of the loaded object, including
                // collections that the loop below filters out.
                List<PropertyInfo> props = UserExchangeData.GetType().GetProperties().OrderBy(x => x.Name).ToList(); 
                @__w.Write("\r\n        <table class=\"wrapa\" border=\"0\" cellspacing=\"0\" cellpadding=\"2" +
                        "\">\r\n            <tr>\r\n                <td valign=\"top\">\r\n                " +
                        "    <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n  " +
                        "                      ");
                // Each license writes a bold label cell and a link cell; it is not a property, so
                // it comes before the sorted property rows.
                foreach (ExchangeLicense oLicense in UserExchangeData.Licenses) {
                    { 
                        @__w.Write("\r\n                            <td width=\"95\" align=\"right\" valign=\"top\" s" +
                                "tyle=\"white-space: nowrap;\">\r\n                                <strong>License" +
                                ":</strong>&nbsp;\r\n                            </td>\r\n                            " +
                                "<td align=\"left\" class=\"stippel\" style=\"white-space: normal; max-width: 300" +
                                "px; word-wrap: break-word;\"> \r\n                                <a href=\"");
                        @__w.Write(General.PathPrefix());
                        // The link opens the web50ExchangeLicense report, with the license name in
                        // the title parameter and the license id as @id.
                        @__w.Write("Report/report.aspx?det=web50ExchangeLicense&title=Exchange%20License:%20");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(oLicense.LicenseName));
                        @__w.Write("&@id=");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(oLicense.LicenseId));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(oLicense.LicenseName));
                        @__w.Write("</a>\r\n                            </td>\r\n                        ");
                    }
                } 

                // Each property that passes the filter becomes a label/value row, and a new column
                // starts whenever the running row count reaches a multiple of 16.
                foreach (PropertyInfo prop in props) {
                    string _name;
                    object _value = prop.GetValue(UserExchangeData, null);
                    _name = prop.Name;
                    // AccountDisabled is shown inverted as AccountEnabled. True becomes false,
                    // false becomes true, and null also becomes false, so a missing value still
                    // shows as "no" rather than being skipped by the null filter below.
                    if (_name == "AccountDisabled") {
                        _name = "AccountEnabled";
                        _value = _value != null && !string.IsNullOrEmpty(_value.ToString()) && !(bool)_value;
                    }

                    // Skips null values, values whose text is empty, and seven names. Groups,
                    // Mailboxes, Server and Licenses get their own sections, while UserId, Domain
                    // and ServerId are not shown.
                    if (_value != null && !string.IsNullOrEmpty(_value.ToString()) && !(_name == "UserId" || _name == "Groups" || _name == "Licenses" || _name == "Domain" || _name == "Mailboxes" || _name == "Server" || _name == "ServerId")) {
                        // The post-increment tests the count before this row is added. With 3
                        // licenses, row starts at 3, so properties at counts 3 to 15 (13 of them)
                        // fit, and the 14th sees 16 and opens a new column. With no licenses, row
                        // is 0, so the very first property closes the empty first column and opens
                        // a new one.
                        if (row++ % 16 == 0) { 
                            // Closing the inner table and cell, then opening a new cell with its
                            // own table, is what forms the next column.
                            @__w.Write("\r\n                    </table>\r\n                </td>\r\n                <" +
                                    "td valign=\"top\" class=\"stipleft\">\r\n                    <table width=\"100" +
                                    "%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >   \r\n                  " +
                                    "          ");
                        }
                        @__w.Write("\r\n                            <tr>\r\n                                <td w" +
                                "idth=\"95\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\">\r\n     " +
                                "                               <strong>");
                        // The label is the property name, or the remapped AccountEnabled, passed
                        // through CamelCaseSplit and then encoded.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(_name.CamelCaseSplit()));
                        @__w.Write(":</strong>&nbsp;\r\n                                </td>\r\n                  " +
                                "              <td align=\"left\" class=\"stippel\" style=\"white-space: normal; " +
                                "max-width: 300px; word-wrap: break-word;\">  \r\n                               " +
                                "     ");
                        // The check icon comes before the yes/no text only for an enabled account.
                        // The cast holds because the remap above makes _value a bool for this
                        // name.
                        if (_name == "AccountEnabled" && (bool)_value) {
                            { 
                                @__w.Write("\r\n                                        <img alt=\"\" src=\"");
                                @__w.Write(General.PathPrefix());
                                @__w.Write("images/check-circle.png\" width=\"16\" height=\"16\" align=\"absbottom\"/>&nbsp;\r\n" +
                                        "                                    ");
                            }
                        } 
                        // The type test uses the declared property type. Nullable properties reach
                        // here only with a value, since nulls were filtered out, so the casts
                        // unbox the underlying bool or DateTime.
                        if (prop.PropertyType == typeof(bool?) || prop.PropertyType == typeof(bool)) { 
                            @__w.Write(System.Web.HttpUtility.HtmlEncode((bool)_value ? "yes" : "no"));
                            @__w.Write("\r\n                                    ");
                        } else if (prop.PropertyType == typeof(DateTime?) || prop.PropertyType == typeof(DateTime)) { 
                            // DateTime properties use the viewer's format string, the same one as
                            // the header scan time.
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)_value).ToString(LS.User.Current().DateTimeFormat)));
                            @__w.Write("\r\n                                    ");
                        } else if (_name == "WindowsEmailAddress") { 
                            @__w.Write("\r\n                                        <a href=\"mailto:");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(_value));
                            @__w.Write("\">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(_value));
                            @__w.Write("</a>\r\n                                    ");
                        } else { 
                            // Every other value goes through HtmlEncode(object), which encodes the
                            // value's string form.
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(_value));
                            @__w.Write("    \r\n                                    ");
                        } 
                        @__w.Write("\r\n                                </td>\r\n                            </t" +
                                "r>\r\n                        ");
                    }
                } 
                // Closes the last property column and the outer layout table, then opens the row
                // that holds the server table, so that row is written even with no server.
                @__w.Write("\r\n                    </table>\r\n                </td>\r\n            </tr" +
                        ">\r\n        </table>\r\n        <br/>\r\n\r\n        <table width=\"100%\" border=" +
                        "\"0\" cellspacing=\"0\" cellpadding=\"0\">\r\n            <tr>\r\n              " +
                        "  ");
                // Server details need the linked server record; without it the row is closed with
                // no cells.
                if (UserExchangeData.Server != null) { 
                    @__w.Write("\r\n                    <td valign=\"top\">\r\n                        <div class=" +
                            "\"cbar\" style=\"margin: -1px 0px 0px 0px;\"><img src=\"");
                    @__w.Write(General.PathPrefix());
                    @__w.Write("images/exchange16.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom\" />&nbsp;Exchange Server</div>\r\n" +
                            "                        <table class=\"wrapa\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\" >\r\n" +
                            "                            <tr>\r\n" +
                            "                                <td width=\"95\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\">\r\n" +
                            "                                    <strong>Name:</strong>&nbsp;\r\n" +
                            "                                </td>\r\n" +
                            "                                <td align=\"left\" class=\"stippel\" style=\"white-space: normal; max-width: 300px; word-wrap: break-word;\"> \r\n" +
                            "                                    <a href=\"");
                    @__w.Write(General.PathPrefix());
                    // The server name links to the asset's Exchange page with subdet=server. The
                    // popup class and the rel value carrying the same asset id go on the anchor.
                    @__w.Write("AssetExchange.aspx?assetid=");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(UserExchangeData.Server.AssetId));
                    @__w.Write("&subdet=server\" class=\"popup\" rel=\"");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(UserExchangeData.Server.AssetId));
                    @__w.Write("\">");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(UserExchangeData.Server.Name));
                    @__w.Write("</a>\r\n                                </td>\r\n                            </" +
                            "tr>\r\n                            <tr>\r\n                                <td w" +
                            "idth=\"95\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\">\r\n     " +
                            "                               <strong>Admin Display Version:</strong>&nbsp;\r\n" +
                            "                                </td>\r\n                                <td al" +
                            "ign=\"left\" class=\"stippel\" style=\"white-space: normal; max-width: 300px; word" +
                            "-wrap: break-word;\"> \r\n                                    ");
                    // Each server field is written as its own label/value row, encoded, with no
                    // check for null or empty text.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(UserExchangeData.Server.AdminDisplayVersion));
                    @__w.Write("\r\n                                </td>\r\n                            </tr>" +
                            "\r\n                            <tr>\r\n                                <td wid" +
                            "th=\"95\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\">\r\n        " +
                            "                            <strong>Version:</strong>&nbsp;\r\n                 " +
                            "               </td>\r\n                                <td align=\"left\" class" +
                            "=\"stippel\" style=\"white-space: normal; max-width: 300px; word-wrap: break-word" +
                            ";\"> \r\n                                    ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(UserExchangeData.Server.ExchangeVersion));
                    @__w.Write("\r\n                                </td>\r\n                            </tr>" +
                            "\r\n                            <tr>\r\n                                <td wid" +
                            "th=\"95\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\">\r\n        " +
                            "                            <strong>Edition:</strong>&nbsp;\r\n                   " +
                            "             </td>\r\n                                <td align=\"left\" class=" +
                            "\"stippel\" style=\"white-space: normal; max-width: 300px; word-wrap: break-word;" +
                            "\"> \r\n                                    ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(UserExchangeData.Server.Edition));
                    @__w.Write("\r\n                                </td>\r\n                            </tr>" +
                            "\r\n                            <tr>\r\n                                <td wid" +
                            "th=\"95\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\">\r\n        " +
                            "                            <strong>Server Role:</strong>&nbsp;\r\n               " +
                            "                 </td>\r\n                                <td align=\"left\" cla" +
                            "ss=\"stippel\" style=\"white-space: normal; max-width: 300px; word-wrap: break-wor" +
                            "d;\"> \r\n                                    ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(UserExchangeData.Server.ServerRole));
                    @__w.Write("\r\n                                </td>\r\n                            </tr>" +
                            "\r\n                            <tr>\r\n                                <td wid" +
                            "th=\"95\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\">\r\n        " +
                            "                            <strong>Product ID:</strong>&nbsp;\r\n                  " +
                            "              </td>\r\n                                <td align=\"left\" class=\"sti" +
                            "ppel\" style=\"white-space: normal; max-width: 300px; word-wrap: break-word;\"> \r\n" +
                            "                                    ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(UserExchangeData.Server.ProductId));
                    @__w.Write("\r\n                                </td>\r\n                            </tr>" +
                            "\r\n                            <tr>\r\n                                <td wid" +
                            "th=\"95\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\">\r\n        " +
                            "                            <strong>Data Path:</strong>&nbsp;\r\n                  " +
                            "              </td>\r\n                                <td align=\"left\" class=\"sti" +
                            "ppel\" style=\"white-space: normal; max-width: 300px; word-wrap: break-word;\"> \r\n" +
                            "                                    ");
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(UserExchangeData.Server.DataPath));
                    @__w.Write("\r\n                                </td>\r\n                            </tr>" +
                            "\r\n                            <tr>\r\n                                <td wid" +
                            "th=\"95\" align=\"right\" valign=\"top\" style=\"white-space: nowrap;\">\r\n        " +
                            "                            <strong>Created:</strong>&nbsp;\r\n                    " +
                            "            </td>\r\n                                <td align=\"left\" class=\"stipp" +
                            "el\" style=\"white-space: normal; max-width: 300px; word-wrap: break-word;\"> \r\n  " +
                            "                                  ");
                    // The creation time is formatted with the viewer's DateTimeFormat, like the
                    // other dates on the tab.
                    @__w.Write(System.Web.HttpUtility.HtmlEncode(UserExchangeData.Server.WhenCreatedUTC.ToString(LS.User.Current().DateTimeFormat)));
                    @__w.Write("\r\n                                </td>\r\n                            </tr>" +
                            "\r\n                        </table>\r\n                    </td>\r\n            " +
                            "    ");
                } 
                @__w.Write("\r\n            </tr>\r\n        </table>\r\n        <br/>\r\n\r\n        ");
                // The mailbox table appears only when there is at least one mailbox. Licenses,
                // Mailboxes and Groups are read without null checks, so a loaded user is expected
                // to carry non-null lists.
                if (UserExchangeData.Mailboxes.Count > 0) { 
                    row = 0;
                    @__w.Write("\r\n            <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px" +
                            ";\"><img src=\"");
                    @__w.Write(General.PathPrefix());
                    @__w.Write("images/mail.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom" +
                            "\" />&nbsp;Mailbox");
                    // The heading reads "Mailbox" for one mailbox and "Mailboxes" for more than
                    // one.
                    if (UserExchangeData.Mailboxes.Count > 1) { 
                        @__w.Write("es");
                    }
                    @__w.Write("</div>\r\n            <div>\r\n                <table width=\"100%\" cellspacin" +
                            "g=\"0\" cellpadding=\"2\" border=\"0\">\r\n                    <thead>\r\n         " +
                            "               <th class=\"tblcell\" valign=\"middle\" align=\"left\" style=\"width" +
                            ": 10px;\">&nbsp;</th>\r\n                        <th class=\"tblcell\" valign=\"midd" +
                            "le\" align=\"left\">DisplayName</th>\r\n                        <th class=\"tblce" +
                            "ll\" valign=\"middle\" align=\"left\">Alias</th>\r\n                        <th cl" +
                            "ass=\"tblcell\" valign=\"middle\" align=\"left\">Email Addresses</th>\r\n          " +
                            "              <th class=\"tblcell\" valign=\"middle\" align=\"left\" white-space" +
                            ": nowrap >Recipient Type</th>\r\n                        <th class=\"tblcell\" va" +
                            "lign=\"middle\" align=\"left\" white-space: nowrap >Recipient Type Details</th>\r" +
                            "\n                        <th class=\"tblcell\" valign=\"middle\" align=\"left\">" +
                            "Enabled</th>\r\n                        <th class=\"tblcell\" valign=\"middle\" a" +
                            "lign=\"left\" white-space: nowrap >Unified Messaging Enabled</th>\r\n               " +
                            "         <th class=\"tblcell\" valign=\"middle\" align=\"left\" white-space: nowra" +
                            "p >OWA Enabled</th>\r\n                        <th class=\"tblcell\" valign=\"midd" +
                            "le\" align=\"left\" white-space: nowrap >Active Sync Enabled</th>\r\n                 " +
                            "       <th class=\"tblcell\" valign=\"middle\" align=\"left\">Created</th>\r\n      " +
                            "                  <th width=\"100%\" class=\"tblcell\">&nbsp;</th>\r\n              " +
                            "      </thead>\r\n                    <tbody>\r\n                        ");
                    // This counter drives row striping. The pre-increment makes the first row 1,
                    // so rows 1, 3, 5 and so on get class "ne".
                    int _mailboxRow = 0;
                    foreach(ExchangeMailbox oMail in UserExchangeData.Mailboxes) { 
                        @__w.Write("\r\n                            <tr ");
                        if ((++_mailboxRow) % 2 != 0) { 
                            @__w.Write("class=\"ne\"");
                        }
                        @__w.Write(">\r\n                                <td class=\"lef\" style=\"white-space: nowr" +
                                "ap;\"><img alt=\"\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/globe-green.png\" width=\"10\" height=\"10\"/></td>\r\n" +
                                "                                <td class=\"lef\" style=\"white-space: nowrap;\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(oMail.DisplayName));
                        @__w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space: n" +
                                "owrap;\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(oMail.Alias));
                        @__w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space: n" +
                                "owrap;\">\r\n                                    ");
                        // Addresses are joined with ",&nbsp;". The check adds a separator after
                        // each address except the last, and an empty list leaves the cell blank.
                        for (int i = 0; i < oMail.Addresses.Count; i++) { 
                            @__w.Write("\r\n                                            <a href=\"mailto:");
                            // Each address appears both as the mailto target and as the visible
                            // link text, encoded in both places.
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(oMail.Addresses[i]));
                            @__w.Write("\">");
                            @__w.Write(System.Web.HttpUtility.HtmlEncode(oMail.Addresses[i]));
                            @__w.Write("</a>\r\n                                            ");
                            if (i + 1 < oMail.Addresses.Count) {
                                @__w.Write(",&nbsp;");
                            }
                        } 
                        @__w.Write("\r\n                                </td>\r\n                                <td " +
                                "class=\"lef\" style=\"white-space: nowrap;\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(oMail.RecipientType));
                        @__w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space: " +
                                "nowrap;\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(oMail.RecipientTypeDetails));
                        @__w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space: " +
                                "nowrap;\">");
                        // An unknown flag shows as an empty cell, and a known one as yes or no;
                        // the three flag columns after this one follow the same rule.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(oMail.IsMailboxEnabled == null ? "" : oMail.IsMailboxEnabled.Value ? "yes" : "no"));
                        @__w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space: " +
                                "nowrap;\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(oMail.UMEnabled == null ? "" : oMail.UMEnabled.Value ? "yes" : "no"));
                        @__w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space: " +
                                "nowrap;\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(oMail.OWAEnabled == null ? "" : oMail.OWAEnabled.Value ? "yes" : "no"));
                        @__w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space: " +
                                "nowrap;\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(oMail.ActiveSyncEnabled == null ? "" : oMail.ActiveSyncEnabled.Value ? "yes" : "no"));
                        @__w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space: " +
                                "nowrap;\">");
                        // A missing creation date gives an empty cell rather than a formatted
                        // default date.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(oMail.WhenMailboxCreated.HasValue ? oMail.WhenMailboxCreated.Value.ToString(LS.User.Current().DateTimeFormat) : ""));
                        @__w.Write("</td>\r\n" +
                                "                                <td width=\"100%\" class=\"lef\">&nbsp;</td>\r\n" +
                                "                            </tr>\r\n" +
                                "                        ");
                    } 
                    @__w.Write("\r\n                    </tbody>\r\n                </table>\r\n            </d" +
                            "iv>\r\n            <br/>\r\n        ");
                } 
                // The groups table, like the mailbox table, is skipped entirely when the list is
                // empty.
                if (UserExchangeData.Groups.Count > 0) { 
                    @__w.Write("\r\n            <div class=\"cbar\" style=\"margin-left: 0px; margin-bottom: 0px" +
                            ";\"><img src=\"");
                    @__w.Write(General.PathPrefix());
                    @__w.Write("images/group.png\" alt=\"\" width=\"16\" height=\"16\" hspace=\"1\" align=\"absbottom" +
                            "\" />&nbsp;Groups</div>\r\n            <div>\r\n                <table width=\"1" +
                            "00%\" cellspacing=\"0\" cellpadding=\"2\" border=\"0\">\r\n                    <th" +
                            "ead>\r\n                        <th class=\"tblcell\" valign=\"middle\" align=\"le" +
                            "ft\" style=\"width: 10px;\">&nbsp;</th>\r\n                        <th class=\"tblc" +
                            "ell\" valign=\"middle\" align=\"left\">Name</th>\r\n                        <th clas" +
                            "s=\"tblcell\" valign=\"middle\" align=\"left\">Type</th>\r\n                     " +
                            "   <th class=\"tblcell\" valign=\"middle\" align=\"left\">Recipient Type Details<" +
                            "/th>\r\n                        <th class=\"tblcell\" valign=\"middle\" align=\"l" +
                            "eft\">Organizational Unit</th>\r\n                        <th class=\"tblcell\" v" +
                            "align=\"middle\" align=\"left\">Distinguished Name</th>\r\n                      " +
                            "  <th class=\"tblcell\" valign=\"middle\" align=\"left\">Is Dir Synced</th>\r\n   " +
                            "                     <th class=\"tblcell\" valign=\"middle\" align=\"left\">Create" +
                            "d</th>\r\n                        <th class=\"tblcell\" valign=\"middle\" align=" +
                            "\"left\">Changed</th>\r\n                        <th width=\"100%\" class=\"tblc" +
                            "ell\">&nbsp;</th>\r\n                    </thead>\r\n                    <tbody>\r" +
                            "\n                        ");
                    // This counter restarts the striping for the groups table, so its first row is
                    // odd and gets class "ne".
                    int _groupRow = 0;
                    foreach(ExchangeGroup oGroup in UserExchangeData.Groups) { 
                        @__w.Write("\r\n                            <tr ");
                        if ((++_groupRow) % 2 != 0) { 
                            @__w.Write("class=\"ne\"");
                        }
                        @__w.Write(">\r\n                                <td class=\"lef\" style=\"white-space: nowr" +
                                "ap;\"><img alt=\"\" src=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("images/adgroup.png\" width=\"10\" height=\"10\"/></td>\r\n" +
                                "                                <td class=\"lef\" style=\"white-space: nowrap;\">\r\n" +
                                "                                    ");
                        // The display name is used when it has text, otherwise the plain name; the
                        // result is the link target's title and the visible text.
                        String _title = String.IsNullOrEmpty(oGroup.DisplayName) ? oGroup.Name : oGroup.DisplayName; 
                        @__w.Write("\r\n                                    <a href=\"");
                        @__w.Write(General.PathPrefix());
                        @__w.Write("Report/report.aspx?det=web50ExchangeGroup&title=Exchange%20Group:%20");
                        // Inside the link's query string the title and group id are URL-encoded,
                        // while the same title in the title attribute and the link text is
                        // HTML-encoded.
                        @__w.Write(HttpUtility.UrlEncode(_title));
                        @__w.Write("&@groupid=");
                        @__w.Write(HttpUtility.UrlEncode(oGroup.GroupId.ToString()));
                        @__w.Write("\" title=\"");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(_title));
                        @__w.Write("\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(_title));
                        @__w.Write("</a>\r\n                                </td>\r\n                             " +
                                "   <td class=\"lef\" style=\"white-space: nowrap;\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(oGroup.GroupType));
                        @__w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space: " +
                                "nowrap;\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(oGroup.RecipientTypeDetails));
                        @__w.Write("</a></td>\r\n                                <td class=\"lef\" style=\"white-sp" +
                                "ace: nowrap;\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(oGroup.OrganizationalUnit));
                        @__w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space:" +
                                " nowrap;\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(oGroup.DistinguishedName));
                        @__w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space:" +
                                " nowrap;\">");
                        // IsDirSynced goes through HtmlEncode(object), so its string form is
                        // written as is.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(oGroup.IsDirSynced));
                        @__w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space:" +
                                " nowrap;\">");
                        // The created and changed times are each empty when null, otherwise
                        // formatted with the viewer's DateTimeFormat.
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(oGroup.WhenCreatedUTC == null ? "" : oGroup.WhenCreatedUTC.Value.ToString(LS.User.Current().DateTimeFormat)));
                        @__w.Write("</td>\r\n                                <td class=\"lef\" style=\"white-space:" +
                                " nowrap;\">");
                        @__w.Write(System.Web.HttpUtility.HtmlEncode(oGroup.WhenChangedUTC == null ? "" : oGroup.WhenChangedUTC.Value.ToString(LS.User.Current().DateTimeFormat)));
                        @__w.Write("</td>\r\n" +
                                "                                <td width=\"100%\" class=\"lef\">&nbsp;</td>\r\n" +
                                "                            </tr>\r\n" +
                                "                        ");
                    } 
                    @__w.Write("\r\n                    </tbody>\r\n                </table>\r\n            </d" +
                            "iv>\r\n            <br/>\r\n        ");
                } 
            } else { 
                // Shown when the license check passed but no Exchange user was loaded for the
                // requested id.
                @__w.Write("\r\n        Exchange user data missing.\r\n    ");
            } 
            // Written on every branch, including the feature-error one, so the outer tab div
            // opened at the top is closed.
            @__w.Write("\r\n</div>\r\n");
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.user_tabs_exchange_general_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return -1398663629;
        }
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}
