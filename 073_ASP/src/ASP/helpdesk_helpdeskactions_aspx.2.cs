/*
 * Renders the HTML body of a popup for editing the user who sent a help desk ticket, and builds
 * the post form that hosts a note-history popup. The render method finds the ticket's sender by
 * joining htblticket to htblusers on the "tid" request value, then looks up that sender's username
 * and domain in tblADusers. Whether that second lookup returns a row decides several things: the
 * heading, required-field classes, which thumbnail URL is used and whether a second, read-only
 * column of tblADusers values appears beside the editable one. Most editable fields are paired
 * with a lock checkbox whose state comes from a matching boolean column. The builder method
 * creates an HtmlForm, stores it in the editnotehistoryfrm field, sets its post attributes and
 * hands its inner rendering to __Rendereditnotehistoryfrm.
 */
#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Web.Profile;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Script.Serialization;
    using System.ComponentModel.DataAnnotations;
    using System.Data;
    using ActiveQueryBuilder.Web.Server;
    using LS;
    using Miletra.FeatureToggles;


    public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, System.Web.IHttpHandler {
        
        #line default
        #line hidden
        /// <summary>
        /// Writes the user-edit markup straight to __w, in document order, with no server controls.
        /// Precondition: "tid" must name a ticket whose fromuserid matches a row in htblusers. If
        /// the join returns no rows, reading dt.Rows[0] for the second query throws
        /// IndexOutOfRangeException and nothing after the leading line break is written. Every
        /// value shown comes from the first row of dt or of adUser, so any further rows are
        /// ignored.
        /// </summary>
        private void __Renderfrmedittickclient(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {

            __w.Write("\r\n");

    // SELECT * over the join puts user columns (name, email, the lock flags, userid) and ticket
    // columns in one row, which the rest of the method reads by column name. Request["tid"] is the
    // indexer that searches query string, form, cookies and server variables, so the ticket id can
    // arrive by GET or POST. It is passed as a parameter rather than concatenated into the SQL
    // text.
    System.Data.DataTable dt = LS.DB.ExecuteDataset("SELECT * FROM htblusers INNER JOIN htblticket ON htblticket.fromuserid = htblusers.userid WHERE htblticket.ticketid = @p1",
        new System.Data.IDbDataParameter[] {
            LS.DB.NewDBParameter("@p1", Request["tid"])
    });

    // Matches on the sender's username and userdomain from the joined row. A zero-row result means
    // the sender has no tblADusers entry. In that case the heading below is skipped, name and
    // email get the "required" class, the thumbnail falls back to a URL carrying name and uid, and
    // the whole right-hand column is left out.
    System.Data.DataTable adUser = LS.DB.ExecuteDataset("SELECT * FROM tblADusers WHERE Username=@p1 AND Userdomain=@p2", new System.Data.IDbDataParameter[]{
        LS.DB.NewDBParameter("@p1", dt.Rows[0]["username"]),
        LS.DB.NewDBParameter("@p2", dt.Rows[0]["userdomain"])
    });

            __w.Write("\r\n<div style=\"float: left;\">\r\n    ");
 // Heading is written only when a tblADusers row exists; without one the table starts directly
 // under the float div.
 if (adUser.Rows.Count > 0) { 
            __w.Write("\r\n    <div style=\"font-weight: bold; width: 250px; height: 30px;\">\r\n        ");
            __w.Write(LS.Tr.Do("Helpdesk info", LS.Tr.TranslationEncoding.Html));
            __w.Write("\r\n    </div>\r\n    <br />\r\n    ");
 }
            // Left table holds the editable fields; the posted names (displayname, email,
            // description and so on) are the ones a submit handler would read.
            __w.Write("\r\n    <table cellpadding=\"2\" style=\"font-family: Arial, Helvetica, sans-serif; font-size: 12px\">\r\n        <tr>\r\n            ");

            // Computed once from the sender's domain and username and reused for two inputs. When
            // true, only the name input and the name lock checkbox are disabled; email and every
            // other field stay editable.
            var isBuiltinAdmin = LS.General.IsBuiltInAdmin(dt.Rows[0]["userdomain"].ToString(), dt.Rows[0]["username"].ToString());

            __w.Write("\r\n            <td valign=\"top\">\r\n                ");
            __w.Write(LS.Tr.Do("Name", LS.Tr.TranslationEncoding.Html));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" value=\"");
            // HTML-encoded so a stored name containing quotes or angle brackets cannot end the
            // value attribute early.
            __w.Write(HttpUtility.HtmlEncode(dt.Rows[0]["name"]));
            __w.Write("\" ");
 // Class and width are written together only in the no-AD case, so with a tblADusers row the name
 // input has no class and no inline width at all.
 if (adUser.Rows.Count == 0) { 
            __w.Write("class=\"required\" style=\"width: 240px;\"");
 } 
            __w.Write(" \r\n                    id=\"displayname\" name=\"displayname\" ");
 // Disabled inputs are not submitted with an HTML form, so for the built-in admin no displayname
 // value is posted.
 if (isBuiltinAdmin) { 
            __w.Write("disabled=\"disabled\"");
 } 
            __w.Write("/>\r\n            </td>\r\n            <td valign=\"top\">\r\n                <div style=\"width: 50px;\">\r\n                    <input name=\"namelock\" id=\"namelock\" type=\"checkbox\" style=\"float: left;\" ");
 // Casting DBNull to bool throws InvalidCastException, and a missing nameLock column throws when
 // indexed; the empty catch turns either case into an unchecked box instead of an aborted render.
 // The same guard wraps every lock checkbox below.
 try { 
 if ((bool)dt.Rows[0]["nameLock"]) { 
            __w.Write(" checked=\"checked\" ");
 } 
 } catch (Exception ex) { } 

    // Sits outside the try, so the disabled attribute is written even when reading nameLock
    // failed.
    if(isBuiltinAdmin) {  
            __w.Write("disabled=\"disabled\"");
 } 
            __w.Write("/>\r\n                    <img src=\"");
            // The PathPrefix result is prepended to each relative image and thumbnail path on this
            // page.
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/lockedit.png\" title=\"");
            __w.Write(LS.Tr.Do("Lock against scanning", LS.Tr.TranslationEncoding.Html));
            __w.Write("\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
            __w.Write(LS.Tr.Do("E-mail", LS.Tr.TranslationEncoding.Html));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(dt.Rows[0]["email"]));
            // The class attribute becomes "required email" without a tblADusers row and plain
            // "email" with one; the trailing space written in the branch keeps the two words
            // apart.
            __w.Write("\" class=\"");
 if (adUser.Rows.Count == 0) { 
            __w.Write("required ");
 } 
            __w.Write("email\" style=\"width: 240px;\" id=\"email\" name=\"email\" />\r\n            </td>\r\n            <td valign=\"top\">\r\n                <div style=\"width: 50px;\">\r\n                    <input name=\"emaillock\" id=\"emaillock\" type=\"checkbox\" style=\"float: left;\" ");
 try { 
 // Unlike the name lock, the email lock checkbox has no built-in-admin check and stays enabled for
 // every user.
 if ((bool)dt.Rows[0]["emailLock"]) { 
            __w.Write(" checked=\"checked\" ");
 } 
 } catch (Exception ex) { } 
            __w.Write("  />\r\n                    <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/lockedit.png\" title=\"");
            __w.Write(LS.Tr.Do("Lock against scanning", LS.Tr.TranslationEncoding.Html));
            __w.Write("\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">");
            __w.Write(LS.Tr.Do("Username", LS.Tr.TranslationEncoding.Html));
            __w.Write(":</td>\r\n            <td><input type=\"text\" disabled=\"disabled\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(dt.Rows[0]["userdomain"]));
            __w.Write("\\");
            __w.Write(HttpUtility.HtmlEncode(dt.Rows[0]["username"]));
            __w.Write("\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
            __w.Write(LS.Tr.Do("Picture", LS.Tr.TranslationEncoding.Html));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <div style=\"width: 255px; float: left;\">\r\n                    ");
 // Both branches give the img the same id, size, class and data-oldsrc (with adforce=1). They
 // differ only in src: with a tblADusers row, src repeats data-oldsrc without adforce. Otherwise,
 // src adds name and uid and separates parameters with a raw & instead of &amp;.
 if (adUser.Rows.Count > 0) { 
            __w.Write("\r\n                        <img id=\"picture\" style=\"float: left;\" width=\"100\" height=\"100\" data-oldsrc=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Thumbnail.aspx?adforce=1&user=");
            // Username and domain are URL-encoded here, so a value containing & or = cannot split
            // into extra query parameters.
            __w.Write(HttpUtility.UrlEncode(dt.Rows[0]["username"].ToString()));
            __w.Write("&amp;domain=");
            __w.Write(HttpUtility.UrlEncode(dt.Rows[0]["userdomain"].ToString()));
            __w.Write("&amp;size=100");
            // Whatever string GetUserImageVersion returns is concatenated straight after
            // "size=100" with no separator written by this page.
            __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion(dt.Rows[0]["userid"].ToString(), dt.Rows[0]["userdomain"].ToString(), dt.Rows[0]["username"].ToString()));
            __w.Write("\" class=\"avatar\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Thumbnail.aspx?user=");
            __w.Write(HttpUtility.UrlEncode(dt.Rows[0]["username"].ToString()));
            __w.Write("&amp;domain=");
            __w.Write(HttpUtility.UrlEncode(dt.Rows[0]["userdomain"].ToString()));
            __w.Write("&amp;size=100");
            __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion(dt.Rows[0]["userid"].ToString(), dt.Rows[0]["userdomain"].ToString(), dt.Rows[0]["username"].ToString()));
            __w.Write("\"/>\r\n                    ");
 } else { 
            __w.Write("\r\n                        <img id=\"picture\" style=\"float: left;\" width=\"100\" height=\"100\" data-oldsrc=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Thumbnail.aspx?adforce=1&user=");
            __w.Write(HttpUtility.UrlEncode(dt.Rows[0]["username"].ToString()));
            __w.Write("&amp;domain=");
            __w.Write(HttpUtility.UrlEncode(dt.Rows[0]["userdomain"].ToString()));
            __w.Write("&amp;size=100");
            __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion(dt.Rows[0]["userid"].ToString(), dt.Rows[0]["userdomain"].ToString(), dt.Rows[0]["username"].ToString()));
            __w.Write("\" class=\"avatar\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Thumbnail.aspx?user=");
            __w.Write(HttpUtility.UrlEncode(dt.Rows[0]["username"].ToString()));
            __w.Write("&domain=");
            __w.Write(HttpUtility.UrlEncode(dt.Rows[0]["userdomain"].ToString()));
            __w.Write("&name=");
            __w.Write(HttpUtility.UrlEncode(dt.Rows[0]["name"].ToString()));
            __w.Write("&size=100&uid=");
            // The userid is HTML-encoded here rather than URL-encoded, unlike the name, username
            // and domain parameters beside it.
            __w.Write(HttpUtility.HtmlEncode(dt.Rows[0]["userid"]));
            __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion(dt.Rows[0]["userid"].ToString(), dt.Rows[0]["userdomain"].ToString(), dt.Rows[0]["username"].ToString()));
            __w.Write("\"/>\r\n                    ");
 } 
            // The hidden text input posts under the name "picture" and starts empty, so a submit
            // without any change to it sends an empty picture value. The "New picture" link points
            // to "#" and carries no server-side action of its own.
            __w.Write("\r\n                    <input type=\"text\" id=\"pictureHidden\" name=\"picture\" value=\"\" style=\"display: none;\"/>\r\n                    <table style=\"float: left;\">\r\n                        <tr>\r\n                            <td align=\"top\"></td>\r\n                            <td align=\"top\"><a class=\"btn\" id=\"newuserpic\" href=\"#\"><img width=\"16\" height=\"16\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/108.png\" border=\"0\" style=\"margin-left: -3px;\" align=\"absbottom\"/>&nbsp;New picture</a></td>\r\n                        </tr>\r\n                    </table>\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
            __w.Write(LS.Tr.Do("Description", LS.Tr.TranslationEncoding.Html));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <textarea id=\"description\" name=\"description\" rows=\"3\" cols=\"40\">");
            // Description, address, department and info use textareas, so their values are written
            // as element content (encoded) rather than into an attribute.
            __w.Write(HttpUtility.HtmlEncode(dt.Rows[0]["description"]));
            __w.Write("</textarea>\r\n            </td>\r\n            <td valign=\"top\">\r\n                <div style=\"width: 50px;\">\r\n                    <input name=\"descriptionlock\" id=\"descriptionlock\" type=\"checkbox\" style=\"float: left;\" ");
 try { 
 // The same cast-and-catch pattern applies for descriptionLock, addressLock, telephoneLock,
 // mobileLock, faxLock, companyLock and departmentLock. A NULL or absent column always renders
 // unchecked.
 if ((bool)dt.Rows[0]["descriptionLock"]) { 
            __w.Write(" checked=\"checked\" ");
 } 
 } catch (Exception ex) { } 
            __w.Write("  />\r\n                    <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/lockedit.png\" title=\"");
            __w.Write(LS.Tr.Do("Lock against scanning", LS.Tr.TranslationEncoding.Html));
            __w.Write("\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
            __w.Write(LS.Tr.Do("Address", LS.Tr.TranslationEncoding.Html));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <textarea id=\"address\" name=\"address\" rows=\"3\" cols=\"40\">");
            // Address is a single free-text column in htblusers, while the tblADusers column below
            // assembles it from three fields.
            __w.Write(HttpUtility.HtmlEncode(dt.Rows[0]["address"]));
            __w.Write("</textarea>\r\n            </td>\r\n            <td valign=\"top\">\r\n                <div style=\"width: 50px;\">\r\n                    <input name=\"addresslock\" id=\"addresslock\" type=\"checkbox\" style=\"float: left;\" ");
 try { 
 if ((bool)dt.Rows[0]["addressLock"]) { 
            __w.Write(" checked=\"checked\" ");
 } 
 } catch (Exception ex) { } 
            __w.Write("  />\r\n                    <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/lockedit.png\" title=\"");
            __w.Write(LS.Tr.Do("Lock against scanning", LS.Tr.TranslationEncoding.Html));
            __w.Write("\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                ");
            __w.Write(LS.Tr.Do("Telephone", LS.Tr.TranslationEncoding.Html));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" id=\"telephone\" name=\"telephone\" value=\"");
            // Telephone, mobile and fax inputs carry no class and no fixed width, unlike name,
            // email and company.
            __w.Write(HttpUtility.HtmlEncode(dt.Rows[0]["telephone"]));
            __w.Write("\" />\r\n            </td>\r\n            <td valign=\"top\">\r\n                <div style=\"width: 50px;\">\r\n                    <input name=\"telephonelock\" id=\"telephonelock\" type=\"checkbox\" style=\"float: left;\" ");
 try { 
 if ((bool)dt.Rows[0]["telephoneLock"]) { 
            __w.Write(" checked=\"checked\" ");
 } 
 } catch (Exception ex) { } 
            __w.Write("  />\r\n                    <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/lockedit.png\" title=\"");
            __w.Write(LS.Tr.Do("Lock against scanning", LS.Tr.TranslationEncoding.Html));
            __w.Write("\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                ");
            __w.Write(LS.Tr.Do("Mobile", LS.Tr.TranslationEncoding.Html));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" id=\"mobile\" name=\"mobile\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(dt.Rows[0]["mobile"]));
            __w.Write("\" />\r\n            </td>\r\n            <td valign=\"top\">\r\n                <div style=\"width: 50px;\">\r\n                    <input name=\"mobilelock\" id=\"mobilelock\" type=\"checkbox\" style=\"float: left;\" ");
 try { 
 if ((bool)dt.Rows[0]["mobileLock"]) { 
            __w.Write(" checked=\"checked\" ");
 } 
 } catch (Exception ex) { } 
            __w.Write("  />\r\n                    <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/lockedit.png\" title=\"");
            __w.Write(LS.Tr.Do("Lock against scanning", LS.Tr.TranslationEncoding.Html));
            __w.Write("\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                ");
            __w.Write(LS.Tr.Do("Fax", LS.Tr.TranslationEncoding.Html));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" id=\"fax\" name=\"fax\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(dt.Rows[0]["fax"]));
            __w.Write("\" />\r\n            </td>\r\n            <td valign=\"top\">\r\n                <div style=\"width: 50px;\">\r\n                    <input name=\"faxlock\" id=\"faxlock\" type=\"checkbox\" style=\"float: left;\" ");
 try { 
 if ((bool)dt.Rows[0]["faxLock"]) { 
            __w.Write(" checked=\"checked\" ");
 } 
 } catch (Exception ex) { } 
            __w.Write("  />\r\n                    <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/lockedit.png\" title=\"");
            __w.Write(LS.Tr.Do("Lock against scanning", LS.Tr.TranslationEncoding.Html));
            __w.Write("\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                ");
            __w.Write(LS.Tr.Do("Company", LS.Tr.TranslationEncoding.Html));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" id=\"company\" name=\"company\" value=\"");
            // Company is the only field after email to set an explicit 240px width, matching the
            // name and email inputs.
            __w.Write(HttpUtility.HtmlEncode(dt.Rows[0]["company"]));
            __w.Write("\" style=\"width: 240px;\"/>\r\n            </td>\r\n            <td valign=\"top\">\r\n                <div style=\"width: 50px;\">\r\n                    <input name=\"companylock\" id=\"companylock\" type=\"checkbox\" style=\"float: left;\" ");
 try { 
 if ((bool)dt.Rows[0]["companyLock"]) { 
            __w.Write(" checked=\"checked\" ");
 } 
 } catch (Exception ex) { } 
            __w.Write("  />\r\n                    <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/lockedit.png\" title=\"");
            __w.Write(LS.Tr.Do("Lock against scanning", LS.Tr.TranslationEncoding.Html));
            __w.Write("\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
            __w.Write(LS.Tr.Do("Department", LS.Tr.TranslationEncoding.Html));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <textarea id=\"department\" name=\"department\" rows=\"2\" cols=\"40\">");
            // Department uses a two-row textarea, one row fewer than description and address.
            __w.Write(HttpUtility.HtmlEncode(dt.Rows[0]["department"]));
            __w.Write("</textarea>\r\n            </td>\r\n            <td valign=\"top\">\r\n                <div style=\"width: 50px;\">\r\n                    <input name=\"departmentlock\" id=\"departmentlock\" type=\"checkbox\" style=\"float: left;\" ");
 try { 
 if ((bool)dt.Rows[0]["departmentLock"]) { 
            __w.Write(" checked=\"checked\" ");
 } 
 } catch (Exception ex) { } 
            __w.Write("  />\r\n                    <img src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("images/lockedit.png\" title=\"");
            __w.Write(LS.Tr.Do("Lock against scanning", LS.Tr.TranslationEncoding.Html));
            __w.Write("\" width=\"16\" height=\"16\" style=\"float: left;\" />\r\n                </div>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
            __w.Write(LS.Tr.Do("Info", LS.Tr.TranslationEncoding.Html));
            // Info is the one editable field in the left table with no lock checkbox.
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <textarea id=\"info\" name=\"info\" rows=\"4\" cols=\"40\">");
            __w.Write(HttpUtility.HtmlEncode(dt.Rows[0]["info"]));
            __w.Write("</textarea>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n</div>\r\n");
 // The right-hand column is written only when tblADusers returned a row. None of its inputs or
 // textareas has a name attribute, so nothing in it is submitted with the form. It is display
 // only, reading each value from adUser.Rows[0].
 if (adUser.Rows.Count > 0) { 
            __w.Write("\r\n<div style=\"float: left; margin-left: 5px; padding-left: 5px; border-left: dashed 1px #ccc;\" id=\"addata\">\r\n    <div style=\"font-weight: bold; width: 250px; height: 30px;\">\r\n        ");
            __w.Write(LS.Tr.Do("Active directory info", LS.Tr.TranslationEncoding.Html));
            __w.Write("\r\n    </div>\r\n    <br />\r\n    <table id=\"edituseradtable\" cellpadding=\"2\" style=\"font-family: Arial, Helvetica, sans-serif;\r\n                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                       font-size: 12px;\">\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
            __w.Write(LS.Tr.Do("Name", LS.Tr.TranslationEncoding.Html));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" value=\"");
            // Displayname is read with its tblADusers casing; DataRow column lookup ignores case
            // when no exact match exists, so "Displayname" and "displayname" resolve the same way.
            __w.Write(HttpUtility.HtmlEncode(adUser.Rows[0]["Displayname"]));
            __w.Write("\" />\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
            __w.Write(LS.Tr.Do("E-mail", LS.Tr.TranslationEncoding.Html));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(adUser.Rows[0]["email"]));
            __w.Write("\" />\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">");
            __w.Write(LS.Tr.Do("Username", LS.Tr.TranslationEncoding.Html));
            __w.Write(":</td>\r\n            <td><input type=\"text\" disabled=\"disabled\" value=\"");
            // Username and domain here come from the htblusers row, not from adUser, so both
            // columns show the same account name.
            __w.Write(HttpUtility.HtmlEncode(dt.Rows[0]["userdomain"]));
            __w.Write("\\");
            __w.Write(HttpUtility.HtmlEncode(dt.Rows[0]["username"]));
            __w.Write("\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
            __w.Write(LS.Tr.Do("Picture", LS.Tr.TranslationEncoding.Html));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <img width=\"100\" height=\"100\" class=\"picbox\" alt=\"\" src=\"");
            __w.Write(LS.General.PathPrefix());
            __w.Write("Thumbnail.aspx?adforce=1&user=");
            // Here username and domain are HTML-encoded instead of URL-encoded, and
            // GetUserImageVersion receives an empty string in place of the userid column used in
            // the left-hand picture.
            __w.Write(HttpUtility.HtmlEncode(dt.Rows[0]["username"]));
            __w.Write("&domain=");
            __w.Write(HttpUtility.HtmlEncode(dt.Rows[0]["userdomain"]));
            __w.Write("&size=100");
            __w.Write(LS.WS.HelpdeskActions.GetUserImageVersion("", dt.Rows[0]["userdomain"].ToString(), dt.Rows[0]["username"].ToString()));
            __w.Write("\" />\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                <div style=\"float: left; height: 26px;\">\r\n                </div>\r\n            </td>\r\n            <td>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
            __w.Write(LS.Tr.Do("Description", LS.Tr.TranslationEncoding.Html));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <textarea rows=\"3\" cols=\"40\">");
            __w.Write(HttpUtility.HtmlEncode(adUser.Rows[0]["Description"]));
            __w.Write("</textarea>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
            __w.Write(LS.Tr.Do("Address", LS.Tr.TranslationEncoding.Html));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <textarea rows=\"3\" cols=\"40\">");
            // Street, Zip and City are joined with single spaces. For example, "Main St 1", "1000"
            // and "Town" become "Main St 1 1000 Town", and empty parts still leave their
            // separating spaces.
            __w.Write(HttpUtility.HtmlEncode(adUser.Rows[0]["Street"]));
            __w.Write(" ");
            __w.Write(HttpUtility.HtmlEncode(adUser.Rows[0]["Zip"]));
            __w.Write(" ");
            __w.Write(HttpUtility.HtmlEncode(adUser.Rows[0]["City"]));
            __w.Write("</textarea>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                ");
            __w.Write(LS.Tr.Do("Telephone", LS.Tr.TranslationEncoding.Html));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" value=\"");
            // Telephone, Mobile, Fax, Company and Department are shown as read-only copies beside
            // the matching editable fields in the left table.
            __w.Write(HttpUtility.HtmlEncode(adUser.Rows[0]["Telephone"]));
            __w.Write("\" />\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                ");
            __w.Write(LS.Tr.Do("Mobile", LS.Tr.TranslationEncoding.Html));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(adUser.Rows[0]["Mobile"]));
            __w.Write("\" />\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                ");
            __w.Write(LS.Tr.Do("Fax", LS.Tr.TranslationEncoding.Html));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(adUser.Rows[0]["Fax"]));
            __w.Write("\" />\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                ");
            __w.Write(LS.Tr.Do("Company", LS.Tr.TranslationEncoding.Html));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <input type=\"text\" value=\"");
            __w.Write(HttpUtility.HtmlEncode(adUser.Rows[0]["Company"]));
            __w.Write("\" />\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td valign=\"top\">\r\n                ");
            __w.Write(LS.Tr.Do("Department", LS.Tr.TranslationEncoding.Html));
            __w.Write(":\r\n            </td>\r\n            <td>\r\n                <textarea rows=\"2\" cols=\"40\">");
            __w.Write(HttpUtility.HtmlEncode(adUser.Rows[0]["Department"]));
            __w.Write("</textarea>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n</div>\r\n");
 } 
            __w.Write("\r\n<input type=\"hidden\" id=\"id\" name=\"id\" value=\"");
            // The hidden id carries the sender's userid from the joined row, so a post identifies
            // the user directly rather than through the ticket.
            __w.Write(dt.Rows[0]["userid"]);
            __w.Write("\" />\r\n<input type=\"hidden\" id=\"tid\" name=\"tid\" value=\"");
            // The ticket id is echoed back HTML-encoded from the request. delimg starts at "0", so
            // a post with no further change sends "0".
            __w.Write(HttpUtility.HtmlEncode(Request["tid"]));
            __w.Write("\" />\r\n<input type=\"hidden\" id=\"delimg\" name=\"delimg\" value=\"0\"/>\r\n");

        }
        
        #line default
        #line hidden
        /// <summary>
        /// Creates the editnotehistoryfrm form each time it is called and returns it for the caller
        /// to place in the control tree. Its contents come from a render delegate, not from child
        /// controls added here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        private System.Web.UI.HtmlControls.HtmlForm __BuildControleditnotehistoryfrm() {
            System.Web.UI.HtmlControls.HtmlForm @__ctrl;
#line 160 "..\..\helpdesk\helpdeskactions.aspx"

        
            if (false) { // Mono has no HttpRuntime.WebObjectActivator
                @__ctrl = ((System.Web.UI.HtmlControls.HtmlForm)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.HtmlControls.HtmlForm))));
            }
            else {
                @__ctrl = new System.Web.UI.HtmlControls.HtmlForm();
            }
      
#line default
#line hidden
#line 160 "..\..\helpdesk\helpdeskactions.aspx"
// Assigned to the page field before its properties are set; the field and the returned value are
// the same HtmlForm instance.
editnotehistoryfrm = @__ctrl;
      
#line default
#line hidden
#line 160 "..\..\helpdesk\helpdeskactions.aspx"
// The fixed ID is what the form is referenced by through the editnotehistoryfrm field and in the
// rendered markup.
@__ctrl.ID = "editnotehistoryfrm";

#line default
#line hidden
#line 160 "..\..\helpdesk\helpdeskactions.aspx"
// A post form keeps field values out of the URL and sends them in the request body.
@__ctrl.Method = "post";

#line default
#line hidden
#line 160 "..\..\helpdesk\helpdeskactions.aspx"
((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "frmConfigPopup");

#line default
#line hidden
#line 160 "..\..\helpdesk\helpdeskactions.aspx"
// multipart/form-data sends each field as its own part, which file inputs need for their contents
// to reach the server.
@__ctrl.Enctype = "multipart/form-data";

#line default
#line hidden
#line 161 "..\..\helpdesk\helpdeskactions.aspx"
((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "max-width:1165px; min-width:102%;");

#line default
#line hidden
#line 161 "..\..\helpdesk\helpdeskactions.aspx"
            // SetRenderMethodDelegate makes the form call __Rendereditnotehistoryfrm with the
            // writer when it renders, so that method writes everything between the form's opening
            // and closing tags.
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Rendereditnotehistoryfrm));

#line default
#line hidden
#line 267 "..\..\helpdesk\helpdeskactions.aspx"
        
#line default
#line hidden
            // The caller receives the configured form; nothing here adds it to a parent control.
            return @__ctrl;
        }
        


        #line default
        #line hidden
    }
}

#pragma warning restore 1591
