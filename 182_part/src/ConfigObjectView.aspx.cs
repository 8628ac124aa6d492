/*
 * Renders one Chrome OS configuration object as label/value rows inside a caller's table. If the
 * licence lacks feature access, it embeds FeatureError.aspx and stops. If Data is set, it reflects
 * over Properties, skips names in ExcludedColumns and values that are null or print as empty, and
 * writes one row per remaining property. Formatting is chosen first by property name (status,
 * osversion, orgunitpath, annotateduser become links) and then by type (dates, booleans, longs,
 * anything else). When Data is null, a single "No information found." row is written instead.
 */
using System;
using System.Reflection;
using System.Web;
using System.Web.UI;
using LS;
using Enums = LS.Enums;
using LS.Models.ChromeOs;

public partial class Asset_ChromeOs_ConfigDataTableRowView // its other half (ConfigDataTableRowView.aspx.cs) names the base class
{
    protected override void Render(HtmlTextWriter writer)
    {
        // features
        if (!Licence.HasAccessToFeatures())
        {
            // The error content is wrapped in a full tr/td so it still fits inside the caller's
            // table.
            Response.Write("\r\n    <tr>\r\n        <td>\r\n            <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                <tr>\r\n                    <td>\r\n                        ");
            // The feature is passed to the error page as the integer value of the enum member, not
            // its name.
            Server.Execute(General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + ((int)Enums.Features.ChromeOsManagement).ToString());
            Response.Write("\r\n                    </td>\r\n                </tr>\r\n            </table>\r\n        </td>\r\n    </tr>\r\n");
            // Returning here means nothing from Data is rendered without the licence.
            return;
        }

        // data has been set?
        if (Data != null)
        {
            // Opens the nested table that holds one tr per shown property; it is closed after the
            // loop.
            Response.Write("\r\n    <tr>\r\n        <td>\r\n            <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n                ");

            // all rows of current row
            int row = 1;
            // row starts at 1 and advances only when a row is actually written. So the 2nd, 4th, …
            // written rows get class "ne", however many properties were skipped in between.
            foreach (PropertyInfo info in Properties)
            {
                // check column to be excluded
                if (!ExcludedColumns.Contains(info.Name.ToLowerInvariant()))
                {
                    // The exclusion lookup above uses the lowercased property name, so OsVersion
                    // is checked as "osversion". The value is read once here and reused by every
                    // branch except the last.
                    object value = info.GetValue(Data, null);
                    // A property whose ToString() is empty is skipped like a null. A false bool
                    // still prints "False", so it is not skipped and ends up as "no".
                    if ((value != null) &&
                        (!string.IsNullOrEmpty(value.ToString())))
                    {
                        Response.Write("\r\n                            <tr ");

                        // alternating rows
                        if (row % 2 == 0)
                        {
                            Response.Write("class=\"ne\"");
                        }

                        Response.Write(">\r\n                                <td align=\"right\" valign=\"top\" class=\"stippel\" style=\"white-space: nowrap; padding-left: 24px;\"><b>");
                        // The label comes from the property name split by CamelCaseSplit and is
                        // HTML-encoded, followed by a colon.
                        Response.Write(HttpUtility.HtmlEncode(Strings.CamelCaseSplit(info.Name)));
                        Response.Write(":&nbsp;</b></td>\r\n                                <td valign=\"top\" class=\"stippel\" style=\"white-space: nowrap\">\r\n                                    ");

                        // status
                        if (info.Name.ToLowerInvariant() == "status")
                        {
                            // The value is used three times: in the report title, as the @status
                            // parameter and as the link text, each HTML-encoded.
                            Response.Write("\r\n                                        <a href=\"");
                            Response.Write(General.PathPrefix());
                            Response.Write("Report/report.aspx?det=web50getbychromeosstatus&title=All%20Chrome%20OS%20assets%20with%20the%20status%20");
                            Response.Write(HttpUtility.HtmlEncode(value));
                            Response.Write("&@status=");
                            Response.Write(HttpUtility.HtmlEncode(value));
                            Response.Write("\">");
                            Response.Write(HttpUtility.HtmlEncode(value));
                            Response.Write("</a>\r\n                                    ");
                        }
                        // os version
                        else if (info.Name.ToLowerInvariant() == "osversion")
                        {
                            // Same link pattern as status, but with the OS-version report and an
                            // @version parameter.
                            Response.Write("\r\n                                        <a href=\"");
                            Response.Write(General.PathPrefix());
                            Response.Write("Report/report.aspx?det=web50getbychromeososversion&title=All%20Chrome%20OS%20assets%20with%20OS%20version%20");
                            Response.Write(HttpUtility.HtmlEncode(value));
                            Response.Write("&@version=");
                            Response.Write(HttpUtility.HtmlEncode(value));
                            Response.Write("\">");
                            Response.Write(HttpUtility.HtmlEncode(value));
                            Response.Write("</a>\r\n                                    ");
                        }
                        // ou path
                        else if (info.Name.ToLowerInvariant() == "orgunitpath")
                        {
                            // Unlike the two links above, the report title here is the org unit
                            // path itself, with no fixed prefix.
                            Response.Write("\r\n                                        <a href=\"");
                            Response.Write(General.PathPrefix());
                            Response.Write("Report/report.aspx?det=web50getbychromeosou&title=");
                            Response.Write(HttpUtility.HtmlEncode(value));
                            Response.Write("&@ou=");
                            Response.Write(HttpUtility.HtmlEncode(value));
                            Response.Write("\">");
                            Response.Write(HttpUtility.HtmlEncode(value));
                            Response.Write("</a>\r\n                                    ");
                        }
                        // user
                        else if (info.Name.ToLowerInvariant() == "annotateduser")
                        {
                            // username and domain available
                            ChromeOsEntity chromeOsEntity = (ChromeOsEntity)Data;
                            // The cast requires Data to be a ChromeOsEntity whenever a property
                            // named annotateduser is shown; any other type throws
                            // InvalidCastException.
                            string username = chromeOsEntity.Username;
                            string userDomain = chromeOsEntity.Userdomain;
                            string displayName = chromeOsEntity.Displayname;
                            // A user link needs both domain and username; if either is empty, the
                            // raw annotateduser value is printed instead.
                            if ((!string.IsNullOrEmpty(userDomain)) &&
                                (!string.IsNullOrEmpty(username)))
                            {
                                Response.Write("\r\n                                            <a href=\"");
                                Response.Write(General.PathPrefix());
                                Response.Write("user.aspx?username=");
                                // Query values are URL-encoded here, whereas the link text below
                                // is HTML-encoded.
                                Response.Write(HttpUtility.UrlEncode(username));
                                Response.Write("&amp;userdomain=");
                                Response.Write(HttpUtility.UrlEncode(userDomain));
                                // The rel attribute carries domain, then username, joined by "||",
                                // which is the reverse of their order in the query string.
                                Response.Write("\" class=\"popup\" rel=\"u||");
                                Response.Write(HttpUtility.UrlEncode(userDomain));
                                Response.Write("||");
                                Response.Write(HttpUtility.UrlEncode(username));
                                Response.Write("\" style=\"color: var(--text-link);\">\r\n                                                ");

                                // display name available -> display it
                                if (!string.IsNullOrEmpty(displayName))
                                {
                                    Response.Write(HttpUtility.HtmlEncode(displayName));
                                    Response.Write("\r\n                                                ");
                                }
                                // display name not available -> process user id string
                                else
                                {
                                    Response.Write(HttpUtility.HtmlEncode(userDomain));
                                    Response.Write("\\");
                                    Response.Write(HttpUtility.HtmlEncode(username));
                                    Response.Write("\r\n                                                ");
                                }

                                Response.Write("\r\n                                            </a>\r\n                                            ");
                            }
                            // username or domain not available
                            else
                            {
                                // Shown without a link because the user can't be identified by
                                // both parts.
                                Response.Write(HttpUtility.HtmlEncode(value));
                                Response.Write("\r\n                                            ");
                            }
                        }
                        // date
                        else if ((info.PropertyType == typeof(DateTime)) ||
                                (info.PropertyType == typeof(DateTime?)))
                        {
                            // Both DateTime and DateTime? land here; value is already known to be
                            // non-null, so the unboxing cast succeeds. The current user's
                            // DateTimeFormat sets the output.
                            Response.Write(HttpUtility.HtmlEncode(((DateTime)value).ToString(LS.User.Current().DateTimeFormat)));
                            Response.Write("\r\n                                    ");
                        }
                        // boolean
                        else if ((info.PropertyType == typeof(bool)) ||
                                (info.PropertyType == typeof(bool?)))
                        {
                            // Booleans, nullable or not, print as "yes" or "no".
                            Response.Write(HttpUtility.HtmlEncode((bool)value ? "yes" : "no"));
                            Response.Write("\r\n                                    ");
                        }
                        // long
                        else if ((info.PropertyType == typeof(long)) ||
                                (info.PropertyType == typeof(long?)))
                        {
                            // Longs whose lowercased name is in MemoryColumns are passed as
                            // strings to ConvertSizeToHumanReadableFormat; other longs print as
                            // plain numbers.
                            if (MemoryColumns.Contains(info.Name.ToLowerInvariant()))
                            {
                                Response.Write(HttpUtility.HtmlEncode(General.ConvertSizeToHumanReadableFormat(value.ToString(), true)));
                                Response.Write("\r\n                                                ");
                            }
                            else
                            {
                                Response.Write(HttpUtility.HtmlEncode(value.ToString()));
                                Response.Write("\r\n                                            ");
                            }
                        }
                        else
                        {
                            // Any other type re-reads the property and uses the HtmlEncode(object)
                            // overload.
                            Response.Write(HttpUtility.HtmlEncode(info.GetValue(Data, null)));
                            Response.Write("\r\n                                    ");
                        }

                        // Closes the value cell and adds a 100%-wide empty cell, which keeps the
                        // label and value columns only as wide as their contents.
                        Response.Write("\r\n                                </td>\r\n                                <td valign=\"top\" class=\"stippel\" width=\"100%\">&nbsp;</td>\r\n                            </tr>\r\n                            ");

                        // Counted only here, after a row has been written, which drives the
                        // alternating style above.
                        row++;
                    }
                }
            }

            // Closes the nested table opened before the loop.
            Response.Write("\r\n            </table>\r\n        </td>\r\n    </tr>\r\n");
            // Returning here keeps the "No information found." row from being written after real
            // data.
            return;
        }

        // data not set -> warning
        Response.Write("\r\n    <tr>\r\n        <td>\r\n            <br />\r\n            &nbsp;No information found.<br />\r\n            <br />\r\n        </td>\r\n    </tr>\r\n");
    }
}
