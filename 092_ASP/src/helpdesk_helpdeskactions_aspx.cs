/*
 * Builds and renders the popup forms a helpdesk page uses for ticket actions: adding a reply
 * template, adding a client, changing a ticket's team with optional self-subscription, editing a
 * ticket's subject and description, showing a ticket's subject change history, and setting time
 * worked. Each __BuildControl method creates an HtmlForm, stores it in the matching form field,
 * sets its ID and attributes, and hands its rendering to a private __Render method. Those render
 * methods write HTML straight to the HtmlTextWriter, so their database queries run each time the
 * form renders, not when it is built. They read ticket ids from the Request ("id" or "tid"),
 * translate labels through LS.Tr.Do and check permissions against LS.User.Current().
 */
namespace ASP
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Diagnostics;
	using System.Drawing;
	using System.Linq;
	using System.Resources;
	using System.Text.RegularExpressions;
	using System.Web;
	using System.Web.Caching;
	using System.Web.SessionState;
	using System.Web.Security;
	using System.Web.Profile;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using System.Web.UI.HtmlControls;
	using System.Xml.XPath;
	using System.Drawing.Imaging;
	using LS;
	using LS.Cache;
	using LS.Controllers;
	using LS.Controllers.Assets;
	using LS.Controllers.Helpdesk;
	using LS.Controllers.PrimaryObjects;
	using LS.Cryptography;
	using LS.Models;
	using LS.Models.Assets;
	using LS.Models.Cache;
	using LS.Models.Discovery;
	using LS.Models.Generic;
	using LS.Models.Helpdesk;
	using LS.Models.Miletra;
	using LS.Models.Live;
	using LS.Models.PrimaryObject;
	using LS.Models.Reporting;
	using LS.Models.Threading;
	using LS.Monitoring;
	using LS.Monitoring.Diagnostics;
	using LS.Nmap;
	using LS.Repositories.Mssql;
	using LS.Repositories.Mysql;
	using LS.Snmp.Rfc1213;
	using LS.Web;
	using LS.Web.Discovery.SnmpDiscovery;
	using LS.Web.Models;
	using LS.WS;
	using LS.WS.Discovery.WindowsDiscovery;
	using LS.WS.PrimaryObjects;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;

  public partial class helpdesk_helpdeskactions_aspx : global::helpdesk_HelpdeskActions, global::System.Web.IHttpHandler {
    /// <summary>
    /// Writes the add-template form: a name field, a template text area, a category drop-down and a
    /// file attachment input, followed by the CSRF markup and two hidden fields.
    /// </summary>
    private void __Renderaddtemplatefrm(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {

__w.Write(@"
");
// Every row of htbltemplatecategories becomes one option in the category drop-down below, so an
// empty table gives an empty select.
global::System.Data.DataTable dc = LS.DB.ExecuteDataset("SELECT * FROM htbltemplatecategories");
__w.Write(@"
<table cellpadding=""2"" style=""font-family: Arial, Helvetica, sans-serif; font-size: 12px"">
    <tr>
        <td>
            ");
// LS.Tr.Do is called with Html encoding, so translated labels can be written straight into the
// markup.
__w.Write(  LS.Tr.Do("Name", LS.Tr.TranslationEncoding.Html));
__w.Write(@":
        </td>
        <td>
            <input type=""text"" id=""name"" name=""name"" style=""width: 300px;"" class=""required"" />
        </td>
    </tr>
    <tr>
        <td valign=""top"">
            ");
__w.Write(  LS.Tr.Do("Text", LS.Tr.TranslationEncoding.Html));
__w.Write(@":
        </td>
        <td>
            <textarea rows=""10"" cols=""170"" style=""resize: none;"" id=""templatetext"" name=""text"" class=""text required"" data-encode=""1""></textarea>
        </td>
    </tr>
    <tr><td></td><td><img src=""");
__w.Write(  LS.General.PathPrefix());
__w.Write(@"images/lightbulb.png""/><span class=""blueText""> &nbsp;");
__w.Write(  LS.Tr.Do("Hint: You can add following variables to automatically insert user and/or agent information", LS.Tr.TranslationEncoding.Html));
// The placeholder names are written as literal text in the hint, for the user to type into the
// template body.
__w.Write(@" : <br/><br/>&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;%USERNAME% , %USERCOMPANY% , %USEREMAIL% , %AGENTNAME% , %AGENTEMAIL%</span></td></tr>
    <tr>
        <td>
            <label for=""category"">
                ");
                __w.Write(LS.Tr.Do("Category", LS.Tr.TranslationEncoding.Html));
__w.Write(@":</label>
        </td>
        <td>
            <select id=""category"" data-testid=""select-category"" name=""category"">
                ");
            // Each category row gives one option whose value and data-testid are both its
            // categoryid, and whose visible label is its name.
            foreach (global::System.Data.DataRow td in dc.Rows) {
__w.Write(@"
                <option data-testid=""");
                __w.Write(td["categoryid"]);
__w.Write(@""" value=""");
                __w.Write(td["categoryid"]);
__w.Write(@""">
                    ");
                // The category name is HTML-encoded, so markup stored in a name is shown as text
                // rather than parsed into the option list.
                __w.Write(global::System.Web.HttpUtility.HtmlEncode(td["name"]));
__w.Write(@"</option>
                ");
            }
__w.Write(@"
            </select>
        </td>
    </tr>
</table>
<table>
    <tbody>
        <tr>
            <td valign=""top"">
                <label for=""templatefiles"" style=""width: 55px;"">
                    ");
                __w.Write(LS.Tr.Do("Files", LS.Tr.TranslationEncoding.Html));
__w.Write(@":</label>
            </td>
            <td>
                <a id=""ButtonBrowseOverlap"" title=""");
                __w.Write(LS.Tr.Do("Drag & drop documents on the text area above to add multiple attachments at once", LS.Tr.TranslationEncoding.Html));
__w.Write(@"."" class=""btn infoIcon"" style=""min-width: 105px;margin-left:0px;margin-bottom: 5px;""><img alt="""" src=""");
                __w.Write(LS.General.PathPrefix());
__w.Write(@"images/icon-paperclip.png"" align=""absbottom"" width=""16"" height=""16""/>&nbsp;");
                __w.Write(LS.Tr.Do("Add attachment", LS.Tr.TranslationEncoding.Html));
__w.Write(@"</a>
                <input type=""file"" name=""templatefiles"" id=""templatefiles"" />
            </td>
            <td>
                &nbsp;
            </td>
        </tr>
    </tbody>
</table>
");
// LS.General.GetCsrfHtml adds the anti-forgery markup inside this form, so it is posted along with
// the template fields.
__w.Write(  LS.General.GetCsrfHtml());
// The text area has data-encode="1" and a matching hidden textEncoded field is posted with it. The
// inlineattachments field starts at 0.
__w.Write(@"
<input type=""hidden"" id=""templatetextEncoded"" name=""textEncoded""/>
<input type=""hidden"" id=""inlineattachmentsadded"" name=""inlineattachments"" value=""0"" />
");
}

    /// <summary>
    /// Creates the add-client form. When an HttpRuntime.WebObjectActivator is registered it
    /// supplies the HtmlForm instance; otherwise a new one is constructed.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private global::System.Web.UI.HtmlControls.HtmlForm __BuildControladdclientfrm() {
        global::System.Web.UI.HtmlControls.HtmlForm ctrl;
        // WebObjectActivator is the ASP.NET hook for dependency injection. Checking it for null
        // keeps plain construction as the fallback.
        if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
            ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
        }
        else {
            ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
        }
    this.addclientfrm = ctrl;
    ctrl.ID = "addclientfrm";
    ctrl.Method = "post";
    // The multipart/form-data encoding lets a form post files as well as text fields.
    ctrl.Enctype = "multipart/form-data";
    ((System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("class", "frmConfigPopup");
    // With a render delegate set, the form's inner HTML comes from __Renderaddclientfrm and not
    // from child controls.
    ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Renderaddclientfrm));
    return ctrl;
}

    /// <summary>
    /// Writes the add-client fields: name, e-mail, picture, description, address, phone numbers,
    /// company and department. It reads no database or request data. Only translations and the path
    /// prefix vary.
    /// </summary>
    private void __Renderaddclientfrm(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
__w.Write(@"
<table cellpadding=""2"" style=""font-family: Arial, Helvetica, sans-serif; font-size: 12px"">
    <tr>
        <td>
            ");
__w.Write(  LS.Tr.Do("Name", LS.Tr.TranslationEncoding.Html));
__w.Write(@":
        </td>
        <td>
            <input type=""text"" id=""name"" name=""name"" class=""required nospecialsigns"" />
        </td>
    </tr>
    <tr>
        <td>
            ");
__w.Write(  LS.Tr.Do("E-mail", LS.Tr.TranslationEncoding.Html));
__w.Write(@":
        </td>
        <td>
            <input type=""text"" id=""email"" name=""email"" class=""required email nospecialsigns"" style=""width: 240px;"" />
        </td>
    </tr>
    <tr>
        <td>
            ");
__w.Write(  LS.Tr.Do("Picture", LS.Tr.TranslationEncoding.Html));
__w.Write(@":
        </td>
        <td>
            <img width=""100"" height=""100"" class=""picbox"" alt="""" src=""");
// The thumbnail is requested with empty user, domain and name at size 100, giving the starting
// picture. The picture text input stays hidden.
__w.Write(  LS.General.PathPrefix());
__w.Write(@"Thumbnail.aspx?user=&domain=&name=&size=100"" />
            <input type=""text"" id=""picture"" name=""picture"" style=""display: none;"" />
        </td>
    </tr>
    <tr>
        <td>
        </td>
        <td>
            <a class=""btn"" id=""newuserpic"" href=""#"">
                <img width=""16"" height=""16"" src=""");
__w.Write(  LS.General.PathPrefix());
__w.Write(@"images/108.png"" border=""0"" style=""margin-left: -3px;"" align=""absbottom""/>&nbsp;");
__w.Write(  LS.Tr.Do("New picture", LS.Tr.TranslationEncoding.Html));
__w.Write(@"</a>
        </td>
    </tr>
    <tr>
        <td valign=""top"">
            ");
__w.Write(  LS.Tr.Do("Description", LS.Tr.TranslationEncoding.Html));
__w.Write(@":
        </td>
        <td>
            <textarea id=""description"" name=""description"" rows=""3"" cols=""40"" class=""nospecialsigns""></textarea>
        </td>
    </tr>
    <tr>
        <td valign=""top"">
            ");
__w.Write(  LS.Tr.Do("Address", LS.Tr.TranslationEncoding.Html));
__w.Write(@":
        </td>
        <td>
            <textarea id=""address"" name=""address"" rows=""3"" cols=""40"" class=""nospecialsigns""></textarea>
        </td>
    </tr>
    <tr>
        <td>
            ");
__w.Write(  LS.Tr.Do("Telephone", LS.Tr.TranslationEncoding.Html));
__w.Write(@":
        </td>
        <td>
            <input type=""text"" id=""telephone"" name=""telephone"" class=""nospecialsigns""/>
        </td>
    </tr>
    <tr>
        <td>
            ");
__w.Write(  LS.Tr.Do("Mobile", LS.Tr.TranslationEncoding.Html));
__w.Write(@":
        </td>
        <td>
            <input type=""text"" id=""mobile"" name=""mobile"" class=""nospecialsigns""/>
        </td>
    </tr>
    <tr>
        <td>
            ");
__w.Write(  LS.Tr.Do("Fax", LS.Tr.TranslationEncoding.Html));
__w.Write(@":
        </td>
        <td>
            <input type=""text"" id=""fax"" name=""fax"" class=""nospecialsigns"" />
        </td>
    </tr>
    <tr>
        <td>
            ");
__w.Write(  LS.Tr.Do("Company", LS.Tr.TranslationEncoding.Html));
__w.Write(@":
        </td>
        <td>
            <input type=""text"" id=""company"" name=""company"" class=""nospecialsigns""/>
        </td>
    </tr>
    <tr>
        <td valign=""top"">
            ");
__w.Write(  LS.Tr.Do("Department", LS.Tr.TranslationEncoding.Html));
__w.Write(@":
        </td>
        <td>
            <textarea id=""department"" name=""department"" rows=""2"" cols=""40"" class=""nospecialsigns""></textarea>
        </td>
    </tr>
</table>
");
}

    /// <summary>
    /// Creates the change-team form. No Method is set here, so HtmlForm's default of post applies,
    /// and no multipart encoding is set.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmChangeteams() {
        global::System.Web.UI.HtmlControls.HtmlForm ctrl;
        if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
            ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
        }
        else {
            ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
        }
    this.frmChangeteams = ctrl;
    ctrl.ID = "frmChangeteams";
    ((System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("class", "frmConfigPopup");
    ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderfrmChangeteams));
    return ctrl;
}

    /// <summary>
    /// Writes the team picker as a list of coloured items, one per cached team, marks the ticket's
    /// current team, and adds subscription choices for users who may assign tickets.
    /// </summary>
    private void __RenderfrmChangeteams(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
__w.Write(@"
<p style=""margin-top: -10px; font-weight: bold; margin-bottom: 5px;"">");
__w.Write(  LS.Tr.Do("Select new ticket team", LS.Tr.TranslationEncoding.Html));
__w.Write(@"</p>
");
    // selectedTeam stays 0 when no "tid" is in the request, so no item is marked unless a team has
    // TeamID 0.
    int selectedTeam = 0;
    if (Request["tid"] != null) {
        // The empty catch means any failure in the lookup or the int.Parse leaves selectedTeam at
        // 0, and the list still renders.
        try {
            selectedTeam = int.Parse(LS.DB.ExecuteScalar("SELECT teamid FROM htblticketteam WHERE ticketid = @p1", LS.DB.NewDBParameter("@p1", Request["tid"])).ToString());
        } catch {
        }
    }
__w.Write(@"
<ul id=""selectteam"">
    ");
    // Teams are sorted by their name translation for the current user's language, falling back to
    // Name when that language has no entry, and the values are read back from the dictionary built
    // from that order.
    foreach (global::LS.Models.Helpdesk.Team t in LS.Controllers.Helpdesk.TeamController.GetClonedCachedTeams()
        .OrderBy(kvp => 
            kvp.Value.NameTranslations.ContainsKey(LS.User.Current().Lang) 
                ? kvp.Value.NameTranslations[LS.User.Current().Lang] 
                : kvp.Value.Name)
        .ToDictionary(x => x.Key, x => x.Value)
        .Values) {
__w.Write(@"
        <li data-tid=""");
        __w.Write(t.TeamID);
__w.Write(@""" style=""color: ");
        __w.Write(global::System.Web.HttpUtility.HtmlEncode(t.Color));
__w.Write(@""" ");
// Only the team whose TeamID equals the ticket's current team gets the selectedteam class.
if(selectedTeam == t.TeamID) {
__w.Write(@"class=""selectedteam""");
}
__w.Write(@">
            <span>");
            __w.Write(global::System.Web.HttpUtility.HtmlEncode(LS.Strings.UCaseFirst(t.GetNameTranslation(LS.User.Current().Lang))));
__w.Write(@"</span>
        </li>
    ");
    }
__w.Write(@"
</ul>
<br class=""clear""/>
");
// The subscription-type choices are written only for users holding Helpdesk_AssignTicket. Each
// cell carries a data-type of 1, 2, 3 or 0.
if (LS.User.Current().IsInRole(LS.Enums.Permission.Helpdesk_AssignTicket)) {
__w.Write(@"
<div style="" margin-top: 7px; margin-bottom: 3px;"">
    <p style=""margin-bottom: 5px; margin-top: 0px; font-weight: bold; padding-right: 5px;"">
       ");
        __w.Write(LS.Tr.Do("Set self as subscriber type", LS.Tr.TranslationEncoding.Html));
__w.Write(@"</p>
    <table style=""white-space: nowrap; margin-left: 10px; background-color: var(--surface-overlay);"">
        <tr>
            <td title=""");
            __w.Write(LS.Tr.Do("Secondary agent", LS.Tr.TranslationEncoding.Html));
__w.Write(@""" data-type=""1""  class=""subscriptionitempop"" style=""color: var(--global-white-100); background-color: #39F;"">
                <img align=""absbottom"" alt="""" src=""");
                __w.Write(LS.General.PathPrefix());
__w.Write(@"images/agent.png"" width=""16"" height=""16"" />&nbsp;");
                __w.Write(LS.Tr.Do("Secondary agent", LS.Tr.TranslationEncoding.Html));
__w.Write(@"
            </td>
        </tr>
        <tr>
            <td title=""");
            __w.Write(LS.Tr.Do("Limited to internal notes", LS.Tr.TranslationEncoding.Html));
__w.Write(@""" style=""color: var(--text-primary);"" data-type=""2"" class=""subscriptionitempop"">
                <img align=""absbottom"" alt="""" src=""");
                __w.Write(LS.General.PathPrefix());
__w.Write(@"images/note.gif"" width=""16"" height=""16"" />&nbsp;");
                __w.Write(LS.Tr.Do("Limited to internal notes", LS.Tr.TranslationEncoding.Html));
__w.Write(@"
            </td>
        </tr>
        <tr>
            <td title=""");
            __w.Write(LS.Tr.Do("Can only view ticket", LS.Tr.TranslationEncoding.Html));
__w.Write(@""" style=""color: var(--text-primary);"" data-type=""3"" class=""subscriptionitempop"">
                <img align=""absbottom"" alt="""" src=""");
                __w.Write(LS.General.PathPrefix());
__w.Write(@"images/eye.png"" width=""16"" height=""16"" />&nbsp;");
                __w.Write(LS.Tr.Do("Can only view ticket", LS.Tr.TranslationEncoding.Html));
__w.Write(@"
            </td>
        </tr>
        <tr>
            <td title=""");
            __w.Write(LS.Tr.Do("Don't subscribe", LS.Tr.TranslationEncoding.Html));
__w.Write(@""" style=""color: var(--text-primary);"" data-type=""0"" class=""subscriptionitempop"">
                <img align=""absbottom"" alt="""" src=""");
                __w.Write(LS.General.PathPrefix());
__w.Write(@"images/delete16.png"" width=""16"" height=""16"" />&nbsp;");
                __w.Write(LS.Tr.Do("Don't subscribe", LS.Tr.TranslationEncoding.Html));
__w.Write(@"
            </td>
        </tr>
    </table>
</div>

");
}
// The subscr hidden field starts at 1, the same data-type as the "Secondary agent" cell. The
// teamid field starts empty.
__w.Write(@"
<input type=""hidden"" id=""teamid"" name=""teamid"" />
<input type=""hidden"" id=""subscr"" name=""subscr"" value=""1"" />
");
}

    /// <summary>
    /// Creates the edit-description form, posting as multipart/form-data.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlfrmEditDescription() {
        global::System.Web.UI.HtmlControls.HtmlForm ctrl;
        if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
            ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
        }
        else {
            ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
        }
    this.frmEditDescription = ctrl;
    ctrl.ID = "frmEditDescription";
    ctrl.Method = "post";
    ((System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("class", "frmConfigPopup");
    ctrl.Enctype = "multipart/form-data";
    ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__RenderfrmEditDescription));
    return ctrl;
}

    /// <summary>
    /// Writes a subject field holding the ticket's current subject and, unless the condition below
    /// drops it, a rich-text description editor holding strdata. It ends with the ticket id in a
    /// hidden field.
    /// </summary>
    private void __RenderfrmEditDescription(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
__w.Write(@"
");
    // The subject is read by the "id" request value and written into the input's value attribute
    // HTML-encoded.
    string ticketSubject = LS.DB.ExecuteScalar("SELECT subject FROM htblticket WHERE ticketid = @p1", LS.DB.NewDBParameter("@p1", Request["id"])).ToString();
    // allowrichtextinput holds the ticket type's initialdescription as a string. It is compared
    // with "3" below to decide whether the editor row appears.
    string allowrichtextinput =  LS.DB.ExecuteScalar("SELECT htbltickettypes.initialdescription FROM htbltickettypes LEFT JOIN htblticket ON htbltickettypes.tickettypeid = htblticket.tickettypeid WHERE htblticket.ticketid = @p1", LS.DB.NewDBParameter("@p1", Request["id"])).ToString();
__w.Write(@"
<table>
    <tr>
        <td><label>");
__w.Write(  LS.Tr.Do("Subject", LS.Tr.TranslationEncoding.Html));
__w.Write(@":</label></td>
        <td>
            <input type=""text"" value=""");
__w.Write(  System.Web.HttpUtility.HtmlEncode(ticketSubject));
__w.Write(@""" id=""subject"" name=""subject"" class=""required"" style=""width: 894px;""/>
        </td>
    </tr>
    ");
            // The description editor row is left out only when the ticket type's
            // initialdescription is "3" and strdata is blank. Blank means nothing is left after
            // the regex strips tags and entities such as &nbsp; and the result is trimmed, and
            // there is no <img tag. A description holding only an image still counts as content
            // and keeps the editor.
            if (allowrichtextinput != "3" || !string.IsNullOrEmpty(Regex.Replace(strdata, "<.*?>|&.*?;", String.Empty).Trim()) || strdata.ToLowerInvariant().Contains("<img")) { 
// The inline script carries the page's Content Security Policy nonce so the browser will run it.
// It sizes the editor to 890 wide and 210 less than the window height, so a 900-pixel window gives
// 690.
__w.Write(@"
    <script nonce=""");
    __w.Write(System.Web.HttpUtility.HtmlEncode(LS.WS.SecurityHeaders.ContentSecurityPolicyNonce()));
__w.Write(@""" type=""text/javascript"">
    $(document).ready(function () {
        createCLeditor('text', '', '', 890, parseInt($(window).height()) - 210);
        });
    </script>
    <tr>
        <td valign=""top"">
            <label for=""text"">");
__w.Write(  LS.Tr.Do("Description", LS.Tr.TranslationEncoding.Html));
__w.Write(@":</label>
        </td>
        <td>
            <textarea id=""text"" data-testid=""input-text"" name=""text"" cols=""110"" rows=""10"" data-encode=""1"">");
// strdata is HTML-encoded inside the textarea, so its markup appears as editable text and cannot
// end the textarea early.
__w.Write(  System.Web.HttpUtility.HtmlEncode(strdata));
__w.Write(@"</textarea>
        </td>
    </tr>
    ");
            }
__w.Write(@"
    
</table>
<input type=""hidden"" id=""textEncoded"" name=""textEncoded"" />
<input type=""hidden"" id=""id"" name=""id"" value=""");
// The ticket id from the request is posted back with the form, HTML-encoded for the attribute.
__w.Write(  System.Web.HttpUtility.HtmlEncode(Request["id"]));
__w.Write(@""" />
");
}

    /// <summary>
    /// Creates the subject-history popup form, with an inline style of max-width 1165px and
    /// min-width 102%.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private global::System.Web.UI.HtmlControls.HtmlForm __BuildControleditsubjecthistoryfrm() {
        global::System.Web.UI.HtmlControls.HtmlForm ctrl;
        if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
            ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
        }
        else {
            ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
        }
    this.editsubjecthistoryfrm = ctrl;
    ctrl.ID = "editsubjecthistoryfrm";
    ctrl.Method = "post";
    ((System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("class", "frmConfigPopup");
    ctrl.Enctype = "multipart/form-data";
    ((System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("style", "max-width:1165px; min-width:102%;");
    ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Rendereditsubjecthistoryfrm));
    return ctrl;
}

    /// <summary>
    /// Lists each subject change of the ticket as an "Original" and a "Changed" pair, taken from
    /// the stored old subjects and the current subject. It writes nothing when the user lacks
    /// access to the ticket.
    /// </summary>
    private void __Rendereditsubjecthistoryfrm(global::System.Web.UI.HtmlTextWriter __w, global::System.Web.UI.Control parameterContainer) {
__w.Write(@"

    
   ");
        // Each row is a subject as it was before one change, with the changing user. The rows are
        // ordered oldest change first, and the pairing below depends on that order.
        System.Data.DataTable dtOldSubjects = LS.DB.ExecuteDataset(@"SELECT htblusers.userid, htblusers.name, htblusers.username, htblusers.userdomain, htbloldticketsubjects.subject, htbloldticketsubjects.changed
                                            FROM htbloldticketsubjects INNER JOIN htblusers ON htbloldticketsubjects.userid = htblusers.userid
                                            WHERE htbloldticketsubjects.ticketid = @p1 ORDER BY htbloldticketsubjects.changed ASC", LS.DB.NewDBParameter("@p1", Request["id"]));
        // Rows[0] is read below for the ticket id, so a ticket id that matches no row with a
        // joined from-user makes the indexer throw before any history is written.
        System.Data.DataTable currentTicket = LS.DB.ExecuteDataset(@"SELECT htblticket.subject, htblusers.name, htblusers.username, htblusers.userdomain,htblticket.ticketid FROM htblticket INNER JOIN
                                                    htblusers ON htblusers.userid = htblticket.fromuserid WHERE htblticket.ticketid = @p1", LS.DB.NewDBParameter("@p1", Request["id"]));
        // TicketController.HasTicketAccess gates the whole history. Without access the form body
        // stays empty.
        if (LS.Controllers.Helpdesk.TicketController.HasTicketAccess((int)currentTicket.Rows[0]["ticketid"])) { 
            // With no stored old subjects the form shows one "not altered" message and returns,
            // skipping the loop.
            if (dtOldSubjects.Rows.Count == 0) {
__w.Write(@"<p style=""float: left;"">
    ");
__w.Write(  LS.Tr.Do("This subject has not been altered", LS.Tr.TranslationEncoding.Html));
__w.Write(@".</p>
");
                return; 
            }
            // Each pass writes one change block, numbered x + 1 of the row count, so three rows
            // show "Change 1/3" through "Change 3/3".
            for (int x = 0; x < dtOldSubjects.Rows.Count; x++) {
__w.Write(@"
        <div class=""stippel"" style=""float: left; padding-bottom: 10px;"">
            <p style=""float: left; font-weight: bold; margin-bottom: 10px;"">
                <img alt="""" src=""");
__w.Write(  LS.General.PathPrefix());
__w.Write(@"images/user_edit.gif"" align=""absbottom"" width=""16""
                    height=""16"" />&nbsp;");
__w.Write(  LS.Tr.Do("Change", LS.Tr.TranslationEncoding.Html));
__w.Write(@"
                ");
// The counter and total are HtmlEncode(object) calls on ints, which write the number's text.
__w.Write(  HttpUtility.HtmlEncode((x + 1)));
__w.Write(@"/");
__w.Write(  HttpUtility.HtmlEncode((dtOldSubjects.Rows.Count)));
__w.Write(@"
                ");
__w.Write(  LS.Tr.Do("by", LS.Tr.TranslationEncoding.Html));
__w.Write(@"
                ");
                // The changer is shown as a user link only for users with
                // Helpdesk_PermissionHelpdeskUsers, and only unless both userdomain is ".." and
                // username is "Unauthenticated". Otherwise a span keyed by userid is written. The
                // single | evaluates both comparisons but gives the same result as ||.
                if (LS.User.Current().IsInRole(LS.Enums.Permission.Helpdesk_PermissionHelpdeskUsers)
                    && (dtOldSubjects.Rows[x]["userdomain"].ToString() != ".." | dtOldSubjects.Rows[x]["username"].ToString() != "Unauthenticated")) {
__w.Write(@"
                <a class=""popup"" rel=""u||");
__w.Write(  HttpUtility.HtmlEncode(dtOldSubjects.Rows[x]["userdomain"]));
__w.Write(@"||");
__w.Write(  HttpUtility.HtmlEncode(dtOldSubjects.Rows[x]["username"]));
__w.Write(@"""
                    href=""");
__w.Write(  LS.General.PathPrefix());
__w.Write(@"user.aspx?username=");
// Username and domain are URL-encoded for the query string and then HTML-encoded for the href
// attribute.
__w.Write(  HttpUtility.HtmlEncode(HttpUtility.UrlEncode(dtOldSubjects.Rows[x]["username"].ToString())));
__w.Write(@"&userdomain=");
__w.Write(  HttpUtility.HtmlEncode(HttpUtility.UrlEncode(dtOldSubjects.Rows[x]["userdomain"].ToString())));
__w.Write(@""">
                    ");
__w.Write(  HttpUtility.HtmlEncode(dtOldSubjects.Rows[x]["name"]));
__w.Write(@"</a>
                ");
                } else {
__w.Write(@"
                <span class=""popup"" rel=""hdu||");
__w.Write(  dtOldSubjects.Rows[x]["userid"]);
__w.Write(@""" href=""#"">
                    ");
__w.Write(  HttpUtility.HtmlEncode(dtOldSubjects.Rows[x]["name"]));
__w.Write(@"</span>
                ");
                }
__w.Write(  LS.Tr.Do("on", LS.Tr.TranslationEncoding.Html));
__w.Write(@"
                ");
// The change time uses the current user's DateTimeFormat with the invariant culture, so month and
// day names do not follow the server culture.
__w.Write(  HttpUtility.HtmlEncode(((DateTime)dtOldSubjects.Rows[x]["changed"]).ToString(LS.User.Current().DateTimeFormat, System.Globalization.CultureInfo.InvariantCulture)));
__w.Write(@"
            </p>
            <br class=""clear"" />
            <div>
            <span style=""font-style: italic;color: gray;"">Original</span>
                <div style=""padding: 3px;margin: 15px;overflow-x: auto;max-width: 900px"">
                    ");
__w.Write(  HttpUtility.HtmlEncode(dtOldSubjects.Rows[x]["subject"]));
__w.Write(@"
                </div>
                <br />
                <span style=""font-style: italic;color: gray;"">Changed</span>
                <div style=""padding: 3px; margin: 15px;overflow-x: auto;max-width: 900px"">
            
                    ");
                // A change's new subject is the next row's old subject, and for the last row it is
                // the ticket's current subject. With old subjects A and B and current subject C,
                // change 1 shows A to B and change 2 shows B to C.
                if (x == dtOldSubjects.Rows.Count - 1) {
__w.Write(  HttpUtility.HtmlEncode(currentTicket.Rows[0]["subject"]));
__w.Write(@"
                    ");
                } else {
__w.Write(  HttpUtility.HtmlEncode(dtOldSubjects.Rows[x + 1]["subject"]));
__w.Write(@"
                    ");
                }
__w.Write(@"
                </div>
            </div>
        </div>
        <br />
        <br class=""clear"" />
    ");
            }
        }
}

    /// <summary>
    /// Creates the set-time-worked form, posting as multipart/form-data and styled position:
    /// relative, with its content drawn by __Rendersettimeworkedfrm.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    private global::System.Web.UI.HtmlControls.HtmlForm __BuildControlsettimeworkedfrm() {
        global::System.Web.UI.HtmlControls.HtmlForm ctrl;
        if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
            ctrl = ((global::System.Web.UI.HtmlControls.HtmlForm)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlForm))));
        }
        else {
            ctrl = new global::System.Web.UI.HtmlControls.HtmlForm();
        }
    this.settimeworkedfrm = ctrl;
    ctrl.ID = "settimeworkedfrm";
    ctrl.Method = "post";
    ctrl.Enctype = "multipart/form-data";
    ((System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("class", "frmConfigPopup");
    ((System.Web.UI.IAttributeAccessor)(ctrl)).SetAttribute("style", "position: relative;");
    ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.__Rendersettimeworkedfrm));
    return ctrl;
}
}
}
