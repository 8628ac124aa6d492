/*
 * Serves the HTML fragments that the helpdesk configuration screens load into popup dialogs: agent
 * and item assignment exclusions, schedule types, shown asset relations, deadlines, SLAs and their
 * targets, the demo-data notice, and the replacement choice when a schedule type is deleted.
 * FrameworkInitialize builds one HtmlForm per dialog and attaches a render delegate that writes
 * the form's inputs from database queries, the icons folder or the cached event types. On a first
 * request, Render reads the action value, writes that dialog's style and script block, and then
 * renders only the matching form. The getslatargets and deletedemodatadisplay actions write their
 * markup directly instead. The client scripts fill hidden inputs such as agentid, itemid,
 * showthese, newid and the selectedsla* lists, and these are what the forms post.
 */
using System;
using System.IO;
using System.Linq;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using LS.Controllers.Helpdesk;
using LS.Models.Helpdesk;
using System.Collections.Generic;

/// <summary>
/// The page's response is a bare fragment rather than a full page. Render never calls the base
/// implementation, so the forms added to Controls appear only when Render selects them by action.
/// </summary>
public class configuration_HelpdeskSetup_HelpdeskSetupActions : LS.NoViewStatePage
{
    /// <summary>
    /// Each form field below is created in FrameworkInitialize with the same string id as its name.
    /// The dialog scripts and CSS select on those ids (for example #addslafrm and #delctypefrm), so
    /// renaming a form also means changing the matching selectors in the head constants.
    /// </summary>
    protected HtmlForm Form1;
    protected HtmlForm frmaddexclusion;
    protected HtmlForm frmaddscheduletype;
    protected HtmlForm addshownrelationfrm;
    protected HtmlForm Form3;
    protected HtmlForm addslafrm;
    protected HtmlForm delctypefrm;

    /// <summary>
    /// This runs before Page_Load and Render, so every popup form exists by the time either reads
    /// it. Event validation is switched off, so posted values from these hand-written inputs are
    /// not checked against values registered during rendering.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;

        // Form1 (agent exclusion) and frmaddexclusion are the two forms built with multipart off.
        // They keep HtmlForm's default post method and a url-encoded body, and Form1 also gets a
        // fixed 280px width.
        Form1 = AddPopupForm("Form1", false, RenderAgentExclusionForm);
        Form1.Attributes["style"] = "width: 280px;";
        frmaddexclusion = AddPopupForm("frmaddexclusion", false, RenderExclusionForm);
        // frmaddscheduletype gets no render delegate, so it renders its child controls normally.
        // The literal added next is its whole content.
        frmaddscheduletype = AddPopupForm("frmaddscheduletype", true, null);
        frmaddscheduletype.Controls.Add(new LiteralControl(ScheduleTypeFormHtml));
        addshownrelationfrm = AddPopupForm("addshownrelationfrm", true, RenderShownRelationForm);
        Form3 = AddPopupForm("Form3", true, RenderDeadlineForm);
        addslafrm = AddPopupForm("addslafrm", true, RenderSlaForm);
        delctypefrm = AddPopupForm("delctypefrm", true, RenderDeleteScheduleTypeForm);

        // ValidateInput flags the Form, QueryString and Cookies collections for request
        // validation. The check is lazy: it runs on the first read of a value, such as the
        // Request["action"] lookups in Render. Input that fails validation then throws
        // HttpRequestValidationException.
        Request.ValidateInput();
    }

    // The other copy's load (HelpdeskSetupActions.aspx.cs): the admin check, then the posted actions.
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Admin);
        LS.CF.HelpdeskSetupActions.Load(sender, e);
    }

    /// <summary>
    /// Creates a form with the given id and the shared frmConfigPopup class. When asked, it
    /// switches the form to multipart posting, hooks the delegate, and adds the form to the page so
    /// that Render can later write it with RenderControl. A null delegate keeps ordinary child
    /// rendering, which is how the literal content of frmaddscheduletype gets written.
    /// </summary>
    private HtmlForm AddPopupForm(string id, bool multipart, RenderMethod render)
    {
        HtmlForm form = new HtmlForm();
        form.ID = id;
        if (multipart)
        {
            form.Method = "post";
            form.Enctype = "multipart/form-data";
        }
        form.Attributes["class"] = "frmConfigPopup";
        // SetRenderMethodDelegate makes the control call the delegate in place of rendering its
        // children. The form's own opening and closing tags are still written around the delegate
        // output.
        if (render != null) form.SetRenderMethodDelegate(render);
        Controls.Add(form);
        return form;
    }

    /// <summary>
    /// Render chooses one dialog by the action value, which Request looks up in QueryString, Form,
    /// Cookies and ServerVariables in that order. It writes only that dialog's markup, and each
    /// form branch writes its style and script block ahead of the form. On a postback, or when
    /// action matches no branch, this method writes nothing.
    /// </summary>
    protected override void Render(HtmlTextWriter writer)
    {
        if (!IsPostBack)
        {
            if (Request["action"] == "addagentexclusion")
            {
                writer.Write(AgentExclusionHead);
                Form1.RenderControl(writer);
                writer.Write("\r\n");
            }
            else if (Request["action"] == "addexclusion")
            {
                writer.Write(ExclusionHead);
                frmaddexclusion.RenderControl(writer);
                writer.Write("\r\n");
            }
            else if (Request["action"] == "addscheduletype")
            {
                writer.Write(ScheduleTypeHead);
                frmaddscheduletype.RenderControl(writer);
                writer.Write("\r\n");
            }
            else if (Request["action"] == "addshownrelations")
            {
                writer.Write(ShownRelationsHead);
                addshownrelationfrm.RenderControl(writer);
                writer.Write("\r\n");
            }
            else if (Request["action"] == "adddeadline")
            {
                // Binds the icon preview for the deadline dialog. Choosing a file name sets
                // #previmg to helpdesk/icons/ plus that name under the path prefix, which matches
                // the option values that RenderDeadlineForm writes.
                writer.Write("\r\n<script type=\"text/javascript\">\r\n    $(document).on('change', '#image', function () {\r\n        $('#previmg').attr('src', '" + LS.General.PathPrefix() + "helpdesk/icons/' + $(this).val());\r\n    });\r\n</script>\r\n\r\n");
                Form3.RenderControl(writer);
                writer.Write("\r\n");
            }
            else if (Request["action"] == "addsla")
            {
                // The SLA dialog's styles and script come from a method rather than a constant
                // because they embed the path prefix in the user-picker URL and the row icon
                // paths.
                WriteSlaScript(writer);
                addslafrm.RenderControl(writer);
                writer.Write("\r\n");
            }
            else if (Request["action"] == "getslatargets")
            {
                // getslatargets writes a complete form of its own for one existing SLA and uses
                // none of the page's popup forms.
                RenderSlaTargets(writer);
            }
            else if (Request["action"] == "deletedemodatadisplay")
            {
                WriteDemoDataScript(writer);
                // With config=1 the demo-data info block is written bare. Any other value wraps it
                // in the demodatamsg div, which the #demodata click handler in WriteDemoDataScript
                // toggles. Server.Execute writes the executed page's output to the current
                // response.
                if (Request["config"] == "1") Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=0&static=" + LS.Models.InfoBlocks.StaticInfoBlock.DemoHeldeskData.InfoBlockId.ToString());
                else
                {
                    writer.Write("<div class=\"demodatamsg\" style=\"margin: 10px 10px 0px 5px; color:#262626; line-height:20px;\">");
                    Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=0&static=" + LS.Models.InfoBlocks.StaticInfoBlock.DemoHeldeskData.InfoBlockId.ToString());
                    writer.Write("</div>");
                }
            }
            else if (Request["action"] == "deletescheduletype")
            {
                writer.Write(DeleteScheduleTypeHead);
                delctypefrm.RenderControl(writer);
                writer.Write("\r\n");
            }
        }
    }

    /// <summary>
    /// Lists the agents that can still be excluded from assignment: active agents whose user id is
    /// above zero and whose agent id is not already stored as a type-1 row in htblassignexclusions,
    /// sorted by user name. Each entry carries the agent id in data-aid. The AgentExclusionHead
    /// script copies the clicked entry's id and name into the hidden agentid and agentname inputs,
    /// and those are the values the form posts.
    /// </summary>
    private void RenderAgentExclusionForm(HtmlTextWriter writer, Control container)
    {
        DataTable agents = LS.DB.ExecuteDataset("SELECT htblagents.agentid,htblusers.name FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid " +
                                                "WHERE htblagents.active = 1 AND htblusers.userid > 0 AND htblagents.agentid NOT IN (SELECT htblassignexclusions.typeid FROM htblassignexclusions WHERE htblassignexclusions.type = 1) " +
                                                "ORDER BY htblusers.name");
        writer.Write("\r\n<input id=\"usertxt\" type=\"text\" style=\"width: 322px;\"/>\r\n");
        // When there are no candidates, only a message is written, but the hidden inputs still
        // follow. No entry can be clicked, so the first dialog button stays disabled, as
        // AgentExclusionHead sets it on ready.
        if (agents.Rows.Count == 0)
        {
            writer.Write("<div style=\"display: inline-block\">There are no agents to exclude </div>\r\n");
        }
        else
        {
            writer.Write("<dl id=\"selectagent\">\r\n");
            foreach (DataRow agent in agents.Rows)
            {
                writer.Write("<dd data-aid=\"" + HttpUtility.HtmlEncode(agent["agentid"]) + "\">\r\n<span style=\"margin-top: 15px;\">" + HttpUtility.HtmlEncode(agent["name"]) + "</span>\r\n</dd>\r\n");
            }
            writer.Write("</dl>\r\n");
        }
        writer.Write("<input type=\"hidden\" id=\"agentid\" name=\"agentid\"/>\r\n<input type=\"hidden\" id=\"agentname\" name=\"agentname\"/>\r\n");
    }

    /// <summary>
    /// Builds the item exclusion dialog. Four queries fetch the teams, ticket types, states and
    /// priorities that are not yet excluded, each filtering on the same type code (2 to 5) that the
    /// type select posts for that list. Only the teams list starts without the hidden class,
    /// matching the select's first option and the selectedtype default of 2.
    /// </summary>
    private void RenderExclusionForm(HtmlTextWriter writer, Control container)
    {
        DataTable teams = LS.DB.ExecuteDataset("SELECT * FROM htblteams WHERE htblteams.teamid NOT IN (SELECT typeid FROM htblassignexclusions WHERE type = 2) ORDER BY teamname");
        DataTable types = LS.DB.ExecuteDataset("SELECT * FROM htbltickettypes WHERE htbltickettypes.tickettypeid NOT IN (SELECT typeid FROM htblassignexclusions WHERE type = 3) ORDER BY typename");
        DataTable states = LS.DB.ExecuteDataset("SELECT * FROM htblticketstates WHERE htblticketstates.ticketstateid NOT IN (SELECT typeid FROM htblassignexclusions WHERE type = 4) ORDER BY statename");
        // Priorities are matched on the priority column itself, which acts as their id both in
        // this subquery and in the data-id written below.
        DataTable priorities = LS.DB.ExecuteDataset("SELECT * FROM htblpriorities WHERE htblpriorities.priority NOT IN (SELECT typeid FROM htblassignexclusions WHERE type = 5) ORDER BY name");

        // itemid is a read-only, zero-width text input moved 900px off to the left. It is not
        // seen, yet it still carries the required class and posts as a real field. It gets a value
        // only when the ExclusionHead click handler copies a list item's data-id into it.
        writer.Write(@"
<table cellspacing=""3"" cellpadding=""3"">
    <tr>
        <td>Type</td>
        <td style=""position: relative;"">
            <select id=""type"" name=""type"" style=""margin-bottom: 0px; z-index: 5;"">
                <option value=""2"">Agent team</option>
                <option value=""3"">Ticket type</option>
                <option value=""4"">Ticket state</option>
                <option value=""5"">Ticket priority</option>
            </select>
            <input type=""text"" class=""required"" id=""itemid"" name=""itemid"" readonly=""readonly"" style=""position: absolute; top: 0px; left: -900px; z-index: 0; width: 0px;""/>
        </td>
    </tr>
</table>

<ul id=""teams"">
");
        foreach (DataRow team in teams.Rows)
        {
            // Team, state and priority colours go into inline style attributes. HtmlEncode turns
            // quotes in a stored colour into entities, so the value cannot end the attribute
            // early.
            writer.Write("<li style=\"color: " + HttpUtility.HtmlEncode(team["color"]) + "\" data-id=\"" + HttpUtility.HtmlEncode(team["teamid"]) + "\"><span>" + HttpUtility.HtmlEncode(team["teamname"]) + "</span></li>\r\n");
        }
        writer.Write("</ul>\r\n\r\n<ul id=\"types\" class=\"hidden\">\r\n");
        foreach (DataRow type in types.Rows)
        {
            // Ticket type icons point into helpdesk/icons under the path prefix, which is the same
            // folder RenderDeadlineForm lists for deadline images.
            writer.Write("<li data-id=\"" + HttpUtility.HtmlEncode(type["tickettypeid"]) + "\"><img alt=\"\" src=\"" + LS.General.PathPrefix() + "helpdesk/icons/" + HttpUtility.HtmlEncode(type["icon"]) + "\" width=\"16\" height=\"16\"/>&nbsp;<span>" + HttpUtility.HtmlEncode(type["typename"]) + "</span></li>\r\n");
        }
        writer.Write("</ul>\r\n\r\n<ul id=\"states\" class=\"hidden\">\r\n");
        foreach (DataRow state in states.Rows)
        {
            writer.Write("<li style=\"color: " + HttpUtility.HtmlEncode(state["color"]) + "\" data-id=\"" + HttpUtility.HtmlEncode(state["ticketstateid"]) + "\"><span>" + HttpUtility.HtmlEncode(state["statename"]) + "</span></li>\r\n");
        }
        writer.Write("</ul>\r\n\r\n<ul id=\"priorities\" class=\"hidden\">\r\n");
        foreach (DataRow priority in priorities.Rows)
        {
            writer.Write("<li style=\"color: " + HttpUtility.HtmlEncode(priority["color"]) + "\" data-id=\"" + HttpUtility.HtmlEncode(priority["priority"]) + "\"><span>" + HttpUtility.HtmlEncode(priority["name"]) + "</span></li>\r\n");
        }
        // selectedtype starts at 2, so a submit made without touching the type select reports the
        // team list. The change handler in ExclusionHead overwrites it with the chosen code.
        writer.Write("</ul>\r\n\r\n<input type=\"hidden\" style=\"display: none;\" id=\"selectedtype\" name=\"selectedtype\" value=\"2\"/>\r\n<input type=\"hidden\" style=\"display: none;\" id=\"itemname\" name=\"itemname\"/>\r\n");
    }

    /// <summary>
    /// Offers the asset relation types not yet listed in htblshownclientrelations; DISTINCT
    /// collapses rows with the same id, icon and name. ShownRelationsHead toggles a selected class
    /// on each entry and joins the selected data-ids with semicolons into the hidden showthese
    /// input. For example, ids 3 and 7 give "3;7".
    /// </summary>
    private void RenderShownRelationForm(HtmlTextWriter writer, Control container)
    {
        DataTable relations = LS.DB.ExecuteDataset("SELECT distinct RelationTypeID, RelationTypeIcon16 AS icon, Name FROM tsysAssetRelationTypes " +
                                                   "WHERE (RelationTypeID NOT IN (SELECT RelationTypeID FROM htblshownclientrelations))");
        writer.Write("\r\n<p id=\"selectallrelations\">Select all</p>\r\n<ul id=\"shownrelationsul\">\r\n");
        foreach (DataRow relation in relations.Rows)
        {
            writer.Write("<li data-id=\"" + HttpUtility.HtmlEncode(relation["RelationTypeID"]) + "\"><img alt=\"\" src=\"" + LS.General.PathPrefix() + "images/" + HttpUtility.HtmlEncode(relation["icon"]) + "\" align=\"absbottom\" width=\"16\" height=\"16\"/>&nbsp;" + HttpUtility.HtmlEncode(relation["Name"]) + "</li>\r\n");
        }
        writer.Write("</ul>\r\n");
        // The empty-list message follows the empty ul, so the Select all toggle is still present.
        // Clicking it selects nothing, which leaves showthese empty and the first dialog button
        // disabled.
        if (relations.Rows.Count == 0)
        {
            writer.Write("<p>All relations have been added.</p>\r\n");
        }
        writer.Write("<input type=\"hidden\" id=\"showthese\" name=\"showthese\"/>\r\n");
    }

    /// <summary>
    /// Writes the deadline dialog: a required description, a numeric time with a unit select, an
    /// icon select filled from the files in ~/helpdesk/icons, and a fixed white colour posted as
    /// color. The preview image starts on the first file GetFiles returns, so the folder must hold
    /// at least one file. GetFiles promises no order, so the option order and the initial preview
    /// follow the file system.
    /// </summary>
    private void RenderDeadlineForm(HtmlTextWriter writer, Control container)
    {
        // The unit option values are minutes per unit: 1, 60 and 1440. A time of 2 with hours
        // selected posts time=2 and deadlinetype=60, which together stand for 120 minutes.
        writer.Write(@"
<table cellpadding=""2"" style=""font-family:Arial, Helvetica, sans-serif;font-size:12px"">
    <tr>
        <td>Description:</td>
        <td><input type=""text"" id=""description"" name=""description"" class=""required""/></td>
    </tr>
    <tr>
        <td>Time:</td>
        <td>
            <input type=""text"" id=""time"" name=""time"" style=""width: 50px;"" class=""required number""/>
            <select name=""deadlinetype"" title=""deadlinetype"" style=""width: 80px; margin-left: 5px;"">
                <option value=""1"">minutes</option>
                <option value=""60"">hours</option>
                <option value=""1440"">days</option>
            </select>
        </td>
    </tr>
");
        // MapPath resolves the app-relative folder on the server's disk, and every file found
        // there, whatever its extension, becomes an option.
        DirectoryInfo iconFolder = new DirectoryInfo(HttpContext.Current.Server.MapPath("~/helpdesk/icons"));
        FileInfo[] icons = iconFolder.GetFiles();
        writer.Write("<tr>\r\n<td>Image:</td>\r\n<td>\r\n<select name=\"image\" id=\"image\">\r\n");
        foreach (FileInfo icon in icons)
        {
            writer.Write("<option value=\"" + icon.Name + "\">" + icon.Name + "</option>\r\n");
        }
        // Hidden1 is only the element id; the field posts under the name color with the constant
        // value #ffffff.
        writer.Write("</select>\r\n<img id=\"previmg\" alt=\"\" src=\"" + LS.General.PathPrefix() + "helpdesk/icons/" + icons[0].Name + "\" style=\"margin-left: 5px;\" width=\"16\" height=\"16\"/>\r\n</td>\r\n</tr>\r\n</table>\r\n<input type=\"hidden\" id=\"Hidden1\" name=\"color\" value=\"#ffffff\"/>\r\n");
    }

    /// <summary>
    /// Writes option elements for the half-open range from to to-1 and marks the one equal to
    /// selected. Passing -1 marks none, because every call here starts at 0 or above. For example,
    /// (0, 24, 1) writes 0 to 23 with 1 selected, and when from is not below to nothing is written.
    /// </summary>
    private static void WriteNumberOptions(HtmlTextWriter writer, int from, int to, int selected)
    {
        for (int i = from; i < to; i++)
        {
            writer.Write("<option value=\"" + i + "\"" + (i == selected ? " selected=\"selected\"" : "") + ">" + i + "</option>\r\n");
        }
    }

    /// <summary>
    /// Writes the new-SLA dialog: a name, calendar or business hours, response and resolve times as
    /// day/hour/minute selects, an enabled flag, and six target groups. Ticket types, priorities
    /// and sources come from the database, each with an All checkbox checked by default. Users,
    /// companies and departments start empty and are filled on the client. WriteSlaScript keeps the
    /// six selected* hidden inputs in step with the checkboxes and rows.
    /// </summary>
    private void RenderSlaForm(HtmlTextWriter writer, Control container)
    {
        string prefix = LS.General.PathPrefix();
        writer.Write(@"
<table cellpadding=""2"" style=""font-family:Arial, Helvetica, sans-serif;font-size:12px"">
    <tr>
        <td>Name:</td>
        <td><input type=""text"" id=""name"" name=""name"" class=""required""/></td>
    </tr>
    <tr>
        <td>Hours:</td>
        <td>
            <select name=""hours"" title=""hours"">
                <option value=""0"">Calendar hours</option>
                <option value=""1"">Business hours</option>
            </select>
        </td>
    </tr>
    <tr>
        <td>Initial response time:</td>
        <td>
            <select id=""days1"" name=""days1"">
                <option value=""0"" selected=""selected"">0</option>
");
        // Days for the initial response run from 0 to 30: the 0 is written literally above and
        // this call adds 1 to 30. Hours run 0 to 23 with 1 preselected, and minutes run 0 to 59
        // with none marked. The untouched default is therefore 0 days, 1 hour and 0 minutes.
        WriteNumberOptions(writer, 1, 31, -1);
        writer.Write("</select>\r\n<span style=\"float: left; margin-top: 4px;\">&nbsp;days</span>\r\n<select id=\"hours1\" name=\"hours1\">\r\n");
        WriteNumberOptions(writer, 0, 24, 1);
        writer.Write("</select>\r\n<span style=\"float: left; margin-top: 4px;\">&nbsp;hours </span>\r\n<select id=\"minutes1\" name=\"minutes1\">\r\n");
        WriteNumberOptions(writer, 0, 60, -1);
        writer.Write(@"</select>
            <span style=""float: left; margin-top: 4px;"">&nbsp;minutes</span>
        </td>
    </tr>
    <tr>
        <td>Resolve time:</td>
        <td>
            <select id=""days2"" name=""days2"">
                <option value=""0"" selected=""selected"">0</option>
                <option value=""1"" selected=""selected"">1</option>
");
        // The literal block for the resolve time holds 0 and 1, and this call continues at 2. That
        // keeps the resolve day range at 0 to 30, the same as the initial response.
        WriteNumberOptions(writer, 2, 31, -1);
        writer.Write("</select>\r\n<span style=\"float: left; margin-top: 4px;\">&nbsp;days</span>\r\n<select id=\"hours2\" name=\"hours2\">\r\n");
        WriteNumberOptions(writer, 0, 24, -1);
        writer.Write("</select>\r\n<span style=\"float: left; margin-top: 4px;\">&nbsp;hours </span>\r\n<select id=\"minutes2\" name=\"minutes2\">\r\n");
        WriteNumberOptions(writer, 0, 60, -1);
        writer.Write(@"</select>
            <span style=""float: left; margin-top: 4px;"">&nbsp;minutes</span>
        </td>
    </tr>
    <tr>
        <td>&nbsp;</td>
        <td>
            <label><input type=""checkbox"" id=""enabled"" name=""enabled"" checked=""checked"" style=""margin-top: 0px""/>&nbsp;enabled</label>
        </td>
    </tr>
    <tr>
        <td>Targets:</td>
        <td>
            <dl>
");
        // Checkbox ids here are slatype plus the bare ticket type id, because this dialog holds a
        // single list. RenderSlaTargets appends the SLA id as well, since it can produce one panel
        // per SLA.
        DataTable types = LS.DB.ExecuteDataset("SELECT tickettypeid, typename, icon FROM htbltickettypes ORDER BY typename");
        writer.Write(@"<dt style=""margin-bottom: 5px; font-weight: bold;"">Ticket types:</dt>
                <dd style=""overflow-y: auto;"">
                    <table>
                        <tr>
                            <td><input type=""checkbox"" id=""allslatypes"" checked=""checked""/></td>
                            <td><label for=""allslatypes"" style=""margin-bottom: 10px; margin-top: 2px;"">All ticket types</label></td>
                        </tr>
");
        foreach (DataRow type in types.Rows)
        {
            writer.Write("<tr>\r\n<td><input type=\"checkbox\" id=\"slatype" + type["tickettypeid"] + "\" class=\"slatype\" data-id=\"" + type["tickettypeid"] + "\"/></td>\r\n");
            writer.Write("<td><label title=\"" + HttpUtility.HtmlEncode(type["typename"]) + "\" for=\"slatype" + HttpUtility.HtmlEncode(type["tickettypeid"]) + "\" style=\"margin-top: 2px;\"><img alt=\"\" src=\"" + prefix + "helpdesk/icons/" + type["icon"] + "\" width=\"16\" height=\"16\" align=\"absbottom\"/> " + HttpUtility.HtmlEncode(type["typename"]) + "</label></td>\r\n</tr>\r\n");
        }
        writer.Write("</table>\r\n</dd>\r\n</dl>\r\n<dl>\r\n");
        // Priorities are ordered by sortorder rather than by name, the same order RenderSlaTargets
        // uses.
        DataTable priorities = LS.DB.ExecuteDataset("SELECT priority, name, color FROM htblpriorities ORDER BY sortorder");
        writer.Write(@"<dt style=""margin-bottom: 5px; font-weight: bold;"">Ticket priorities:</dt>
                <dd style=""overflow-y: auto;"">
                    <table>
                        <tr>
                            <td><input type=""checkbox"" id=""allslapriorities"" checked=""checked""/></td>
                            <td><label for=""allslapriorities"" style=""margin-bottom: 10px; margin-top: 2px;"">All ticket priorities</label></td>
                        </tr>
");
        foreach (DataRow priority in priorities.Rows)
        {
            writer.Write("<tr>\r\n<td><input type=\"checkbox\" id=\"slaprio" + priority["priority"] + "\" class=\"slaprio\" data-id=\"" + priority["priority"] + "\"/></td>\r\n");
            writer.Write("<td><label for=\"slaprio" + priority["priority"] + "\" style=\"color: " + priority["color"] + "; margin-top: 2px;\">" + HttpUtility.HtmlEncode(priority["name"]) + "</label></td>\r\n</tr>\r\n");
        }
        writer.Write("</table>\r\n</dd>\r\n</dl>\r\n<dl style=\"width: 100%;\">\r\n");
        // Sources are sorted by name and take their icons from the same helpdesk/icons folder as
        // ticket types.
        DataTable sources = LS.DB.ExecuteDataset("SELECT sourceid, name, icon FROM htblsource ORDER BY name");
        writer.Write(@"<dt style=""margin-bottom: 5px; font-weight: bold;"">Ticket source:</dt>
                <dd style=""overflow-y: auto;"">
                    <table>
                        <tr>
                            <td><input type=""checkbox"" id=""allslasources"" checked=""checked""/></td>
                            <td><label for=""allslasources"" style=""margin-bottom: 10px; margin-top: 2px;"">All ticket sources</label></td>
                        </tr>
");
        foreach (DataRow source in sources.Rows)
        {
            writer.Write("<tr>\r\n<td><input type=\"checkbox\" id=\"slasource" + source["sourceid"] + "\" class=\"slasource\" data-id=\"" + source["sourceid"] + "\"/></td>\r\n");
            writer.Write("<td><label for=\"slasource" + source["sourceid"] + "\" style=\"margin-top: 2px;\"><img align=\"absbottom\" alt=\"\" src=\"" + prefix + "helpdesk/icons/" + source["icon"] + "\" width=\"16\" height=\"16\"/>&nbsp;" + HttpUtility.HtmlEncode(source["name"]) + "</label></td>\r\n</tr>\r\n");
        }
        // WriteSlaScript matches the three add buttons and their empty tables by id. Rows it
        // appends there become the user, company and department lists copied into
        // selectedslaclients, selectedslacompanies and selectedsladeps.
        writer.Write(@"</table>
                </dd>
            </dl>
            <dl>
                <dt style=""margin-bottom: 5px; font-weight: bold;"">Users:</dt>
                <dd style=""overflow-y: auto;"">
                    <a class=""btn"" href=""#"" id=""addslaclient"" style=""margin-bottom: 10px;""><img style=""padding-top: 1px;"" alt="""" src=""" + prefix + @"images/plus.png"" align=""absbottom"" width=""10"" height=""10""/>&nbsp;Add user</a>
                    <table id=""slaclientstbl"" style=""min-width: 160px;"">
                    </table>
                </dd>
            </dl>
            <dl>
                <dt style=""margin-bottom: 5px; font-weight: bold;"">Companies:</dt>
                <dd style=""overflow-y: auto;"">
                    <a class=""btn"" href=""#"" id=""addslacompany"" style=""margin-bottom: 10px;""><img style=""padding-top: 1px;"" alt="""" src=""" + prefix + @"images/plus.png"" align=""absbottom"" width=""10"" height=""10""/>&nbsp;Add company</a>
                    <table id=""slacompaniestbl"" style=""min-width: 160px;"">
                    </table>
                </dd>
            </dl>
            <dl>
                <dt style=""margin-bottom: 5px; font-weight: bold;"">Departments:</dt>
                <dd style=""overflow-y: auto;"">
                    <a class=""btn"" href=""#"" id=""addsladep"" style=""margin-bottom: 10px;""><img style=""padding-top: 1px;"" alt="""" src=""" + prefix + @"images/plus.png"" align=""absbottom"" width=""10"" height=""10""/>&nbsp;Add department</a>
                    <table id=""sladepstbl"" style=""min-width: 160px;"">
                    </table>
                </dd>
            </dl>
        </td>
    </tr>
</table>
<input type=""hidden"" id=""slacolor1"" name=""slacolor1"" value=""#d4cb17""/>
<input type=""hidden"" id=""slacolor2"" name=""slacolor2"" value=""#c71616""/>
<input type=""hidden"" id=""selectedslatypes"" name=""selectedslatypes"" value=""""/>
<input type=""hidden"" id=""selectedslapriorities"" name=""selectedslapriorities"" value=""""/>
<input type=""hidden"" id=""selectedslasources"" name=""selectedslasources"" value=""""/>
<input type=""hidden"" id=""selectedslaclients"" name=""selectedslaclients"" value=""""/>
<input type=""hidden"" id=""selectedslacompanies"" name=""selectedslacompanies"" value=""""/>
<input type=""hidden"" id=""selectedsladeps"" name=""selectedsladeps"" value=""""/>
");
    }

    /// <summary>
    /// Lists every cached event type except the one being deleted as a possible replacement, then
    /// adds the hidden newid input that DeleteScheduleTypeHead fills with the clicked row's
    /// data-id. The id comes from Request["id"] and is parsed inside the filter, once per entry. A
    /// missing or non-numeric id makes int.Parse throw as soon as the filter reaches an entry.
    /// </summary>
    private void RenderDeleteScheduleTypeForm(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n<table>\r\n<tr>\r\n<td valign=\"top\">\r\n<p style=\"width: 400px;\">All events with this type will change to the following type:</p>\r\n");
        // When only one event type is cached, the filter leaves nothing, the table is empty, and
        // the dialog's first button can never be enabled.
        Dictionary<int, EventType> eventTypes = EventTypeController.GetClonedCachedEventTypes()
            .Where(x => x.Key != int.Parse(Request["id"]))
            .ToDictionary(x => x.Key, x => x.Value);
        writer.Write("<div style=\"max-height: 350px; overflow-y: auto;\">\r\n<table id=\"replacementTypeTbl\" cellpadding=\"5\" cellspacing=\"5\">\r\n");
        foreach (EventType eventType in eventTypes.Values)
        {
            // data-color keeps each type's own colour so that the click handler can restore it
            // when another row is chosen.
            writer.Write("<tr data-id=\"" + HttpUtility.HtmlEncode(eventType.EventTypeID) + "\" style=\"color: " + eventType.Color + ";\" data-color=\"" + eventType.Color + "\">\r\n");
            writer.Write("<td>" + HttpUtility.HtmlEncode(eventType.Name) + "</td>\r\n</tr>\r\n");
        }
        writer.Write("</table>\r\n</div>\r\n</td>\r\n</tr>\r\n</table>\r\n<input type=\"hidden\" id=\"newid\" name=\"newid\"/>\r\n");
    }

    /// <summary>
    /// Writes the editable target panel for one existing SLA, identified by Request["id"]. Each
    /// group's All box is checked only when the SLA has no row in that group's table, so an empty
    /// group reads as all. Every element id gets the SLA id appended: ticket type 3 in SLA 12
    /// becomes slatype312, and the All box becomes allslatypes12. Several panels can therefore sit
    /// on one page, while data-id keeps the bare item id.
    /// </summary>
    private void RenderSlaTargets(HtmlTextWriter writer)
    {
        string prefix = LS.General.PathPrefix();
        // The encoded id goes into the markup attributes. The six queries bind the raw
        // Request["id"] as the @p1 parameter instead of concatenating it into the SQL.
        string slaId = HttpUtility.HtmlEncode(Request["id"]);
        writer.Write("\r\n<img width=\"65\" height=\"70\" style=\"position: absolute; top: -15px; right: 0px; z-index: 10;\" src=\"" + prefix + "images/dragdrop.png\">\r\n<form></form>\r\n");
        // An empty form is written ahead of the panel's own form. The panel's id and its
        // data-slaid attribute both carry the SLA id.
        writer.Write("<form id=\"getslatargetsfrm" + slaId + "\" data-slaid=\"" + slaId + "\" class=\"frmConfigPopup getslatargetsfrm\" method=\"post\" enctype=\"multipart/form-data\" style=\"width: 800px; border: 2px solid #CCCCCC; height: auto; top: 15px; padding-left: 10px; padding-bottom: 10px;\">\r\n");

        DataTable slaTypes = LS.DB.ExecuteDataset("SELECT tickettypeid FROM htblslatickettypes WHERE slaid = @p1", LS.DB.NewDBParameter("@p1", Request["id"]));
        // Selected ids are turned into strings so they compare with the ToString of each listed
        // row's id below. IndexOf above -1 means the item is already a target and gets checked.
        List<string> selectedTypes = slaTypes.AsEnumerable().Select(x => x[0].ToString()).ToList();
        DataTable slaPriorities = LS.DB.ExecuteDataset("SELECT priority FROM htblslapriorities WHERE slaid = @p1", LS.DB.NewDBParameter("@p1", Request["id"]));
        List<string> selectedPriorities = slaPriorities.AsEnumerable().Select(x => x[0].ToString()).ToList();
        DataTable slaSources = LS.DB.ExecuteDataset("SELECT sourceid FROM htblslasource WHERE slaid = @p1", LS.DB.NewDBParameter("@p1", Request["id"]));
        List<string> selectedSources = slaSources.AsEnumerable().Select(x => x[0].ToString()).ToList();
        DataTable slaUsers = LS.DB.ExecuteDataset("SELECT htblusers.name, htblusers.userid FROM htblusers INNER JOIN htblslausers ON htblusers.userid = htblslausers.userid WHERE htblslausers.slaid = @p1", LS.DB.NewDBParameter("@p1", Request["id"]));
        DataTable slaCompanies = LS.DB.ExecuteDataset("SELECT company FROM htblslacompanies WHERE slaid = @p1", LS.DB.NewDBParameter("@p1", Request["id"]));
        DataTable slaDepartments = LS.DB.ExecuteDataset("SELECT department FROM htblsladepartments WHERE slaid = @p1", LS.DB.NewDBParameter("@p1", Request["id"]));

        writer.Write("<dl>\r\n");
        DataTable types = LS.DB.ExecuteDataset("SELECT tickettypeid, typename, icon FROM htbltickettypes ORDER BY typename");
        writer.Write("<dt style=\"margin-bottom: 5px; font-weight: bold;\">Ticket types:</dt>\r\n<dd style=\"overflow-y: auto;\">\r\n<table>\r\n<tr>\r\n");
        writer.Write("<td class=\"lock\"><input style=\"margin-bottom: 10px;\" type=\"checkbox\" class=\"allslatypes\" id=\"allslatypes" + slaId + "\" " + (slaTypes.Rows.Count == 0 ? "checked=\"checked\"" : "") + "/></td>\r\n");
        writer.Write("<td><label for=\"allslatypes" + slaId + "\" style=\"margin-bottom: 10px; margin-top: 2px;\">All ticket types</label></td>\r\n</tr>\r\n");
        foreach (DataRow type in types.Rows)
        {
            string typeId = HttpUtility.HtmlEncode(type["tickettypeid"] + Request["id"]);
            writer.Write("<tr>\r\n<td class=\"lock\"><input type=\"checkbox\" id=\"slatype" + typeId + "\" class=\"slatype\" data-id=\"" + HttpUtility.HtmlEncode(type["tickettypeid"]) + "\" " + (selectedTypes.IndexOf(type["tickettypeid"].ToString()) > -1 ? "checked=\"checked\"" : "") + "/></td>\r\n");
            writer.Write("<td><label title=\"" + HttpUtility.HtmlEncode(type["typename"]) + "\" for=\"slatype" + typeId + "\" style=\"margin-top: 2px;\"><img alt=\"\" src=\"" + prefix + "helpdesk/icons/" + type["icon"] + "\" height=\"16\" width=\"16\" align=\"absbottom\"/><span>&nbsp;" + HttpUtility.HtmlEncode(type["typename"]) + "</span></label></td>\r\n</tr>\r\n");
        }
        writer.Write("</table>\r\n</dd>\r\n</dl>\r\n<dl>\r\n");

        DataTable priorities = LS.DB.ExecuteDataset("SELECT priority, name, color FROM htblpriorities ORDER BY sortorder");
        writer.Write("<dt style=\"margin-bottom: 5px; font-weight: bold;\">Ticket priorities:</dt>\r\n<dd style=\"overflow-y: auto;\">\r\n<table>\r\n<tr>\r\n");
        writer.Write("<td class=\"lock\"><input style=\"margin-bottom: 10px;\" type=\"checkbox\" class=\"allslapriorities\" id=\"allslapriorities" + slaId + "\" " + (slaPriorities.Rows.Count == 0 ? "checked=\"checked\"" : "") + "/></td>\r\n");
        writer.Write("<td><label for=\"allslapriorities" + slaId + "\" style=\"margin-bottom: 10px; margin-top: 2px;\">All ticket priorities</label></td>\r\n</tr>\r\n");
        foreach (DataRow priority in priorities.Rows)
        {
            string priorityId = HttpUtility.HtmlEncode(priority["priority"] + Request["id"]);
            writer.Write("<tr>\r\n<td class=\"lock\"><input type=\"checkbox\" id=\"slaprio" + priorityId + "\" class=\"slaprio\" data-id=\"" + HttpUtility.HtmlEncode(priority["priority"]) + "\" " + (selectedPriorities.IndexOf(priority["priority"].ToString()) > -1 ? "checked=\"checked\"" : "") + "/></td>\r\n");
            writer.Write("<td><label for=\"slaprio" + priorityId + "\" style=\"color: " + HttpUtility.HtmlEncode(priority["color"]) + ";\"><span style=\"margin-left: 3px;\">" + HttpUtility.HtmlEncode(priority["name"]) + "</span></label></td>\r\n</tr>\r\n");
        }
        writer.Write("</table>\r\n</dd>\r\n</dl>\r\n<dl>\r\n");

        DataTable sources = LS.DB.ExecuteDataset("SELECT sourceid, name, icon FROM htblsource ORDER BY name");
        writer.Write("<dt style=\"margin-bottom: 5px; font-weight: bold;\">Ticket source:</dt>\r\n<dd style=\"overflow-y: auto;\">\r\n<table>\r\n<tr>\r\n");
        writer.Write("<td class=\"lock\"><input style=\"margin-bottom: 10px;\" type=\"checkbox\" class=\"allslasources\" id=\"allslasources" + slaId + "\" " + (slaSources.Rows.Count == 0 ? "checked=\"checked\"" : "") + "/></td>\r\n");
        writer.Write("<td><label for=\"allslasources" + slaId + "\" style=\"margin-bottom: 10px; margin-top: 2px;\">All ticket sources</label></td>\r\n</tr>\r\n");
        foreach (DataRow source in sources.Rows)
        {
            string sourceId = HttpUtility.HtmlEncode(source["sourceid"] + Request["id"]);
            writer.Write("<tr>\r\n<td class=\"lock\"><input type=\"checkbox\" id=\"slasource" + sourceId + "\" class=\"slasource\" data-id=\"" + HttpUtility.HtmlEncode(source["sourceid"]) + "\" " + (selectedSources.IndexOf(source["sourceid"].ToString()) > -1 ? "checked=\"checked\"" : "") + "/></td>\r\n");
            writer.Write("<td><label for=\"slasource" + sourceId + "\"><img align=\"absbottom\" alt=\"\" src=\"" + prefix + "helpdesk/icons/" + source["icon"] + "\" width=\"16\" height=\"16\"/><span style=\"margin-left: 3px;\">" + HttpUtility.HtmlEncode(source["name"]) + "</span></label></td>\r\n</tr>\r\n");
        }
        writer.Write("</table>\r\n</dd>\r\n</dl>\r\n");

        writer.Write("<dl>\r\n<dt style=\"margin-bottom: 5px; font-weight: bold;\">Users:</dt>\r\n<dd style=\"overflow-y: auto;\">\r\n");
        writer.Write("<a class=\"btn addslaclient\" href=\"#\" style=\"margin-bottom: 10px;\"><img style=\"padding-top: 1px;\" alt=\"\" src=\"" + prefix + "images/plus.png\" align=\"absbottom\" width=\"10\" height=\"10\"/>&nbsp;Add user</a>\r\n<table class=\"slaclientstbl\" style=\"min-width: 160px;\">\r\n");
        // Each existing user becomes a row with data-id set to the user id and a delete link,
        // which is the same row shape the user picker appends in the add-SLA script.
        foreach (DataRow user in slaUsers.Rows)
        {
            writer.Write("<tr data-id=\"" + HttpUtility.HtmlEncode(user["userid"]) + "\"><td><img alt=\"\" src=\"" + prefix + "images/user.png\" width=\"16\" height=\"16\"/></td><td>" + HttpUtility.HtmlEncode(user["name"]) + "</td><td><a href=\"#\" class=\"delslaclient\"><img alt=\"\" src=\"" + prefix + "images/delete16.png\" width=\"16\" height=\"16\"/></a></td></tr>\r\n");
        }
        writer.Write("</table>\r\n</dd>\r\n</dl>\r\n");

        writer.Write("<dl>\r\n<dt style=\"margin-bottom: 5px; font-weight: bold;\">Companies:</dt>\r\n<dd style=\"overflow-y: auto;\">\r\n");
        writer.Write("<a class=\"btn addslacompany\" href=\"#\" style=\"margin-bottom: 10px;\"><img style=\"padding-top: 1px;\" alt=\"\" src=\"" + prefix + "images/plus.png\" align=\"absbottom\" width=\"10\" height=\"10\"/>&nbsp;Add company</a>\r\n<table id=\"slacompaniestbl\" style=\"min-width: 160px;\">\r\n");
        foreach (DataRow company in slaCompanies.Rows)
        {
            // Companies and departments are stored as free text. They come back as required text
            // inputs prefilled with the stored value, which is read by column position 0.
            writer.Write("<tr><td><img alt=\"\" src=\"" + prefix + "images/domain.gif\" width=\"16\" height=\"16\"/></td><td class=\"lock\"><input style=\"border: 1px solid #CCCCCC; margin: 0px;\" type=\"text\" class=\"required slacompany\" value=\"" + HttpUtility.HtmlEncode(company[0]) + "\"/></td><td><a href=\"#\" class=\"delslacompany\"><img alt=\"\" src=\"" + prefix + "images/delete16.png\" width=\"16\" height=\"16\"/></a></td></tr>\r\n");
        }
        writer.Write("</table>\r\n</dd>\r\n</dl>\r\n");

        writer.Write("<dl>\r\n<dt style=\"margin-bottom: 5px; font-weight: bold;\">Departments:</dt>\r\n<dd style=\"overflow-y: auto;\">\r\n");
        writer.Write("<a class=\"btn addsladep\" href=\"#\" style=\"margin-bottom: 10px;\"><img style=\"padding-top: 1px;\" alt=\"\" src=\"" + prefix + "images/plus.png\" align=\"absbottom\" width=\"10\" height=\"10\"/>&nbsp;Add department</a>\r\n<table id=\"sladepstbl\" style=\"min-width: 160px;\">\r\n");
        foreach (DataRow department in slaDepartments.Rows)
        {
            writer.Write("<tr><td><img alt=\"\" src=\"" + prefix + "images/company.png\" width=\"16\" height=\"16\"/></td><td class=\"lock\"><input style=\"border: 1px solid #CCCCCC; margin: 0px;\" type=\"text\" class=\"required sladepartment\" value=\"" + HttpUtility.HtmlEncode(department[0]) + "\"/></td><td><a href=\"#\" class=\"delsladepartment\"><img alt=\"\" src=\"" + prefix + "images/delete16.png\" width=\"16\" height=\"16\"/></a></td></tr>\r\n");
        }
        writer.Write("</table>\r\n</dd>\r\n</dl>\r\n</form>\r\n");
    }

    /// <summary>
    /// Adds the client behaviour for the demo-data notice. The remove button asks for confirmation,
    /// swaps itself for a loading image and posts to this page with action=deletedemotickets. A
    /// JSON reply with Error set shows Emsg and restores the button; any other reply reloads the
    /// window. The #demodata handler toggles the demodatamsg wrapper, flips the arrow glyph and
    /// active class on its span, and then fires a window resize event.
    /// </summary>
    private void WriteDemoDataScript(HtmlTextWriter writer)
    {
        string prefix = LS.General.PathPrefix();
        writer.Write(@"
<script type=""text/javascript"">
    $(document).on('click', '#removedemobtn', function (e) {
        e.preventDefault();
        var element = $(this);
        CustomConfirmdialog('Are you sure you want to remove all demo data?', function (data) {
            if (data) {
                element.hide();
                element.after('<img class=""loadingGif"" id=""deletedemowait"" alt="""" src=""" + prefix + @"images/loading.gif"">');
                $.post('" + prefix + @"configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=deletedemotickets', function (data) {
                    data = JSON.parse(data);
                    if (data.Error) {
                        CustomAlert(data.Emsg, 'Error', 'error');
                        $('#deletedemowait').remove();
                        $('#removedemobtn').show();
                    } else {
                        window.location.reload();
                    }
                });
            }
            else return false;
        });
    });

    $(document).on('click', '#demodata', function () {
        $('.demodatamsg').toggle();
        if ($(this).find('span').hasClass('active')) {
            $(this).find('span').html('&#x25B4;');
            $(this).find('span').removeClass('active');
        }
        else {
            $(this).find('span').html('&#x25BE;');
            $(this).find('span').addClass('active');
        }
        $(window).trigger('resize');
    });
</script>
");
    }

    /// <summary>
    /// Emits the SLA dialog's CSS and delegated handlers, with the path prefix spliced into the
    /// picker URL and icon paths. Each handler is first removed with off and then bound with on, so
    /// loading the dialog again does not stack a second copy that would run twice per event. For
    /// types, priorities and sources, checking All clears that group's boxes and hidden list.
    /// Changing a single box unchecks All and rebuilds the comma-separated list from the checked
    /// data-ids, so boxes 2 and 5 give "2,5".
    /// </summary>
    private void WriteSlaScript(HtmlTextWriter writer)
    {
        string prefix = LS.General.PathPrefix();
        // User rows come from the select-client dialog's JSON, where each AddedRows entry gives
        // the id, the name and a value shown in brackets. Company and department rows are numbered
        // from the last row's data-id plus one, starting at 1, and their inputs are named
        // slacompaniesN or sladepsN. The hidden lists hold those row numbers, not names: after
        // rows 1 and 2, removing 1 and adding again gives 3.
        writer.Write(@"
<style type=""text/css"">
    #addslafrm > table tr:first-child + tr + tr select, #addslafrm table tr:first-child + tr + tr + tr select
    {
        width: 45px;
        text-align: right;
        float: left;
        margin-right: 1px;
        font-size: 11px;
    }
    #addslafrm > table tr:nth-child(3) span, #addslafrm table tr:nth-child(4) span
    {
        float: left;
        margin-right: 2px;
        font-size: 11px;
        margin-top: 1px;
    }
    #addslafrm > table tr td 
    {
        vertical-align: top;   
    }
    #addslafrm > table tr td dl 
    {
        margin: 0px;
        padding: 2px;
        float: left;
        margin-right: 10px;
        max-height: 200px; min-height: 200px; min-width: 250px; max-width: 250px;
        margin-top: 10px;
        border: 1px solid #DDEEFF;
    }
    #addslafrm > table tr td dl dt, #addslafrm table tr td dl dd
    {
        float: left;  
        width: 100%;
        margin: 0px;
    }
    #addslafrm table tr td dl dd 
    {
        margin-left: 10px;
        max-height: 180px; min-height: 180px; min-width: 240px; max-width: 240px;
    }
    .colorpicker {
        z-index: 10000;
        position: absolute;
        left: 100px;
        top: 100px;
    }
    #slacol1, #slacol2 
    {
        cursor: pointer;   
    }
    #addslafrm table label 
    {
        width: 185px;
        white-space: normal;
    }
</style>
<script type=""text/javascript"">
    $(document).off('change', '#addslafrm #allslatypes');
    $(document).on('change', '#addslafrm #allslatypes', function () {
        if($(this).prop('checked'))
        {
            $('#addslafrm #selectedslatypes').val('');
            $('.slatype').prop('checked', false);
        }
    });
    $(document).off('change', '#addslafrm .slatype');
    $(document).on('change', '#addslafrm .slatype', function () {
        $('#addslafrm #allslatypes').prop('checked', false);
        var types = '';
        $('#addslafrm .slatype:checked').each(function () {
            if (types != '') types += ',';
            types += $(this).attr('data-id');
        });
        $('#addslafrm #selectedslatypes').val(types);
    });

    $(document).off('change', '#addslafrm #allslapriorities');
    $(document).on('change', '#addslafrm #allslapriorities', function () {
        if ($(this).prop('checked')) {
            $('#addslafrm #selectedslapriorities').val('');
            $('#addslafrm .slaprio').prop('checked', false);
        }
    });
    $(document).off('change', '#addslafrm .slaprio');
    $(document).on('change', '#addslafrm .slaprio', function () {
        $('#addslafrm #allslapriorities').prop('checked', false);
        var prios = '';
        $('#addslafrm .slaprio:checked').each(function () {
            if (prios != '') prios += ',';
            prios += $(this).attr('data-id');
        });
        $('#addslafrm #selectedslapriorities').val(prios);
    });
    
    $(document).off('change', '#addslafrm #allslasources');
    $(document).on('change', '#addslafrm #allslasources', function () {
        if ($(this).prop('checked')) {
            $('#addslafrm #selectedslasources').val('');
            $('#addslafrm .slasource').prop('checked', false);
        }
    });
    $(document).off('change', '#addslafrm .slasource');
    $(document).on('change', '#addslafrm .slasource', function () {
        $('#addslafrm #allslasources').prop('checked', false);
        var srcs = '';
        $('#addslafrm .slasource:checked').each(function () {
            if (srcs != '') srcs += ',';
            srcs += $(this).attr('data-id');
        });
        $('#addslafrm #selectedslasources').val(srcs);
    });
    
    $(document).off('click', '#addslafrm #addslaclient');
    $(document).on('click', '#addslafrm #addslaclient', function (e) {
        e.preventDefault();
        StandardAppendDialog('" + prefix + @"helpdesk/HelpdeskActions.aspx?action=selectclient', 'Select user', function (data) {
            var ret = $.parseJSON(data);
            if (!ret.Error) {
                for (var i = 0; i < ret.AddedRows.length; i++)
                    $('#addslafrm #slaclientstbl').append('<tr data-id=""' + ret.AddedRows[i][0] + '""><td><img alt="""" src=""" + prefix + @"images/user.png"" width=""16"" height=""16""\/><\/td><td>' + ret.AddedRows[i][1] + ' (' + ret.AddedRows[i][2] + ')<\/td><td><a href=""#"" class=""delslaclient""><img alt="""" src=""" + prefix + @"images/delete16.png"" width=""16"" height=""16""\/><\/a><\/td><\/tr>');
                setSLAClients();
            } else CustomAlert(ret.Emsg, ""Error during saving to DB..."", ""error"");
        });
    });
    $(document).off('click', '#addslafrm .delslaclient');
    $(document).on('click', '#addslafrm .delslaclient', function (e) {
        e.preventDefault();
        $(this).parent().parent().remove();
        setSLAClients();
    });
    function setSLAClients() {
        var clients = '';
        $('#addslafrm #slaclientstbl tr').each(function () {
            if (clients != '') clients += ',';
            clients += $(this).attr('data-id');
        });
        $('#addslafrm #selectedslaclients').val(clients);
    }

    $(document).off('click', '#addslafrm #addslacompany');
    $(document).on('click', '#addslafrm #addslacompany', function (e) {
        e.preventDefault();
        var maxcomp = 1;
        if ($('#addslafrm #slacompaniestbl tr').length > 0) maxcomp = parseInt($('#addslafrm #slacompaniestbl tr:last-child').attr('data-id')) + 1;
        $('#addslafrm #slacompaniestbl').append('<tr data-id=""' + maxcomp + '""><td><img alt="""" src=""" + prefix + @"images/domain.gif"" width=""16"" height=""16""\/><\/td><td><input type=""text"" class=""required"" id=""slacompanies' + maxcomp + '"" name=""slacompanies' + maxcomp + '""/><\/td><td><a href=""#"" class=""delslacompany""><img alt="""" src=""" + prefix + @"images/delete16.png"" width=""16"" height=""16""\/><\/a></td><\/tr>');
        setSLACompanies();
    });
    $(document).off('click', '#addslafrm .delslacompany');
    $(document).on('click', '#addslafrm .delslacompany', function (e) {
        e.preventDefault();
        $(this).parent().parent().remove();
        setSLACompanies();
    });
    function setSLACompanies() {
        var comps = '';
        $('#addslafrm #slacompaniestbl tr').each(function () {
            if (comps != '') comps += ',';
            comps += $(this).attr('data-id');
        });
        $('#addslafrm #selectedslacompanies').val(comps);
    }

    $(document).off('click', '#addslafrm #addsladep');
    $(document).on('click', '#addslafrm #addsladep', function (e) {
        e.preventDefault();
        var maxdep = 1;
        if ($('#addslafrm #sladepstbl tr').length > 0) maxdep = parseInt($('#addslafrm #sladepstbl tr:last-child').attr('data-id')) + 1;
        $('#addslafrm #sladepstbl').append('<tr data-id=""' + maxdep + '""><td><img alt="""" src=""" + prefix + @"images/company.png"" width=""16"" height=""16""\/><\/td><td><input type=""text"" class=""required"" id=""sladeps' + maxdep + '"" name=""sladeps' + maxdep + '""/><\/td><td><a href=""#"" class=""delsladep""><img alt="""" src=""" + prefix + @"images/delete16.png"" width=""16"" height=""16""\/><\/a><\/td><\/tr>');
        setSLADeps();
    });
    $(document).off('click', '#addslafrm .delsladep');
    $(document).on('click', '#addslafrm .delsladep', function (e) {
        e.preventDefault();
        $(this).parent().parent().remove();
        setSLADeps();
    });
    function setSLADeps() {
        var deps = '';
        $('#addslafrm #sladepstbl tr').each(function () {
            if (deps != '') deps += ',';
            deps += $(this).attr('data-id');
        });
        $('#addslafrm #selectedsladeps').val(deps);
    }
</script>

");
    }

    /// <summary>
    /// Styles and script for the agent exclusion dialog. On ready, the first dialog button is
    /// disabled until an agent is clicked. Typing in #usertxt waits 500 ms after the last key, then
    /// shows only the entries whose text contains the search, case-insensitively, through the
    /// custom :Contains selector. Every refilter also removes the highlight and disables the button
    /// again until a visible entry is clicked.
    /// </summary>
    private const string AgentExclusionHead = @"

<style type=""text/css"">
    #selectagent 
    {
        width: 323px; 
        float: left; 
        height: 250px; 
        margin-left: 15px;
        overflow-x: hidden;
        overflow-y: auto;
    }
    #selectagent dt 
    {
        margin: 5px 0px 5px 0px;
        font-weight: bold;
        cursor: pointer;
    }
    
    #selectagent dd
    {
        margin: 3px 0px 3px 0px;
        cursor: pointer;
        padding: 2px;
    }
    #selectagent dd:hover
    {
        background-color: #eef;   
    }
    #selectagent dd.selectedagent, #selectagent dd.selectedagent:hover 
    {
        background-color: #3399FF;   
        color: #ffffff;
    }
    #usertxt 
    {
        float: left; 
        margin-right: 20px; 
        max-height: 160px; 
        margin-left: 16px; 
        width: 200px;
    }
  </style>

  <script type=""text/javascript"">
      $(document).ready(function () {
          $("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
          $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
      });

      $(document).off('click', '#selectagent dd');
      $(document).on('click', '#selectagent dd', function () {
          $('#agentid').val($(this).data('aid'));
          $('#agentname').val($(this).find('span').html());
          $('#selectagent dd').removeClass('selectedagent');
          $(this).addClass('selectedagent');
          $("".ui-dialog-buttonset button:first-child"").removeClass(""ui-state-disabled"");
          $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", false);
      });

      $(document).on('keyup', '#usertxt', function () {
          clearTimeout(window.timeout);
          window.timeout = setTimeout(function () { refillAgentlist(); }, 500);
      });

      jQuery.expr[':'].Contains = function (a, i, m) {
          return (a.textContent || a.innerText || """").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;
      };

      function refillAgentlist() {
          $("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
          $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
          $('#selectagent dd').removeClass('selectedagent');
          var search = $('#usertxt').val();
          if (search == '') $(""#selectagent dd"").show();
          else {
              $(""#selectagent dd"").hide();
              $(""#selectagent dd:Contains('"" + search + ""')"").show();
          }
      }

  </script>

";

    /// <summary>
    /// Styles and script for the item exclusion dialog. The click handler binds to every ul li in
    /// the document; it moves the highlight and copies the item's data-id and span text into itemid
    /// and itemname. Changing the type select hides all four lists and shows the one for the chosen
    /// code, with any other code falling back to priorities. It also sets selectedtype, clears
    /// itemid and disables the button, so an id from the previous list is not kept under the new
    /// type.
    /// </summary>
    private const string ExclusionHead = @"

<style type=""text/css"">
    #frmaddexclusion ul 
    {
        max-height: 300px;
        overflow-x: hidden;
        overflow-y: auto;   
    }
    #frmaddexclusion ul li:hover 
    {
        cursor: pointer;
    }
    #frmaddexclusion ul li 
    {
        margin: 5px 0px; 
        padding: 3px;  
    }
    #frmaddexclusion .selecteditem 
    {
        background-color: #3399FF;   
        color: #ffffff; 
    }
    #frmaddexclusion .selecteditem span 
    {
        color: white;   
    }
    #frmaddexclusion .hidden 
    {
        display: none;   
    }
</style>

<script type=""text/javascript"">
    $(document).ready(function () {
        $("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
    });

    $(document).on('click', 'ul li', function () {
        $('ul li').removeClass('selecteditem');
        $(this).addClass('selecteditem');
        $('#itemid').val($(this).data('id'));
        $('#itemname').val($(this).find('span').html());
        $("".ui-dialog-buttonset button:first-child"").removeClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", false);
    });

    $(document).on('change', '#type', function () {
        $("".ui-dialog-buttonset button:first-child"").addClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset button:first-child"").prop(""disabled"", true);
        $('#frmaddexclusion ul').addClass('hidden');
        switch ($(this).val()) {

        case '2': $('#teams').removeClass('hidden'); break;
        case '3': $('#types').removeClass('hidden'); break;
        case '4': $('#states').removeClass('hidden'); break;
        default: $('#priorities').removeClass('hidden'); break;
        }
        $('#itemid').val('');
        $('#selectedtype').val($(this).val());
    });
</script>

";

    /// <summary>
    /// Binds the colour picker to #colorSelect1, starting from the box's current background colour.
    /// When shown, the picker is attached to the dialog loader's parent and positioned relative to
    /// the box. Each change paints both the box background and its text in the chosen hex, turning
    /// the box into a swatch, and writes #hex into the hidden color input that the form posts.
    /// </summary>
    private const string ScheduleTypeHead = @"

<script type=""text/javascript"">
    $(document).ready(function () {
        $('#colorSelect1').each(function () {
            var element = $(this);
            element.ColorPicker({
                color: rgb2hex(element.css('backgroundColor')),
                onShow: function (colpkr) {
                    $(colpkr).show();
                    if (!$(colpkr).parent().hasClass('.ui-dialog')) $(colpkr).appendTo($('#DialogLoader').parent());
                    $(colpkr).css({ 'top': parseInt($('#colorSelect1').position().top) + 65 + 'px', 'left': parseInt($('#colorSelect1').position().left) + 7 + 'px' });
                    return false;
                },
                onHide: function (colpkr) {
                    $(colpkr).fadeOut(500);
                    return false;
                },
                onChange: function (hsb, hex, rgb) {
                    element.css('backgroundColor', '#' + hex);
                    element.css('color', '#' + hex);
                    $('#color').val('#' + hex);
                }
            });
        });
    });
</script>

<style type=""text/css"">
    .colorpicker {
        z-index: 10000;
        position: absolute;
        left: 100px;
        top: 100px;
    }
</style>

";

    /// <summary>
    /// Static body of the schedule-type form: a required name, the colour box that ScheduleTypeHead
    /// turns into a picker, and the hidden color field. That field starts at #000000 to match the
    /// box's initial black, so an untouched picker posts black.
    /// </summary>
    private const string ScheduleTypeFormHtml = @" 
    <table cellpadding=""2"" style=""font-family:Arial, Helvetica, sans-serif;font-size:12px"">
        <tr>
            <td>Name:</td>
            <td><input type=""text"" id=""name"" name=""name"" class=""required""/></td>
        </tr>
        <tr>
            <td>Color:</td>
            <td><input type=""text"" id=""colorSelect1"" style=""background-color: #000000; color: #000000; width: 50px; cursor: pointer;""/></td>
        </tr>
    </table>
    <input type=""hidden"" id=""color"" name=""color"" value=""#000000""/>
";

    /// <summary>
    /// Script and styles for the shown-relations dialog. Clicking an entry toggles its selected
    /// class and recounts, and countShownRelations rebuilds showthese from the selected entries.
    /// The first dialog button is enabled only while at least one entry is selected. The Select all
    /// link uses its own text as state: while it reads Select all it selects every entry; otherwise
    /// it clears them all, empties showthese and disables the button.
    /// </summary>
    private const string ShownRelationsHead = @"

<script type=""text/javascript"">
    $(document).ready(function() {
        $('#DialogLoader').parent().find("".ui-dialog-buttonset"").children().first().addClass(""ui-state-disabled"");
        $('#DialogLoader').parent().find("".ui-dialog-buttonset"").children().first(""button"").prop(""disabled"", true);
    });

    $(document).off('click', '#shownrelationsul li');
    $(document).on('click', '#shownrelationsul li', function () {
        if ($(this).hasClass('selected')) {
            $(this).removeClass();
        }
        else $(this).addClass('selected');
        countShownRelations();
    });

    $(document).off('click', '#selectallrelations');
    $(document).on('click', '#selectallrelations', function () {
        if ($(this).html() == 'Select all') {
            $('#shownrelationsul li').addClass('selected');
            $(this).html('Deselect all');
            countShownRelations();
        }
        else {
            $('#shownrelationsul li').removeClass();
            $(this).html('Select all');
            $('#showthese').val('');
            $('#DialogLoader').parent().find("".ui-dialog-buttonset"").children().first().addClass(""ui-state-disabled"");
            $('#DialogLoader').parent().find("".ui-dialog-buttonset"").children().first(""button"").prop(""disabled"", true);
        }
    });

    function countShownRelations() {
        var dashown = '';
        $('#shownrelationsul li').each(function () {
            if ($(this).hasClass('selected')) {
                if (dashown != '') dashown += ';';
                dashown += $(this).data('id');
            }
        });
        if (dashown == '') {
            $('#DialogLoader').parent().find("".ui-dialog-buttonset"").children().first().addClass(""ui-state-disabled"");
            $('#DialogLoader').parent().find("".ui-dialog-buttonset"").children().first(""button"").prop(""disabled"", true);
        }
        else {
            $('#DialogLoader').parent().find("".ui-dialog-buttonset"").children().first().removeClass(""ui-state-disabled"");
            $('#DialogLoader').parent().find("".ui-dialog-buttonset"").children().first(""button"").prop(""disabled"", false);
        }
        $('#showthese').val(dashown);
    }
</script>

<style type=""text/css"">
    #shownrelationsul li:hover:not(.selected) {
        color: #FF6600;         
    }      
    #DialogLoader {
        overflow-x: hidden;           
    }
    #shownrelationsul {
        width: 405px;
        list-style: none;
        padding: 0px;
        margin: 0px;
        cursor: pointer;
        user-select: none;
    }
    .popupselect span {

    }
      
    #shownrelationsul li
    {
        display: block;
        float: left;
        width: 400px;
        height: 18px;
        text-overflow:ellipsis; 
        overflow:hidden;
        padding: 2px;
    }
    
    .selected 
    {
        background-color: #3399FF;   
        color: #ffffff;
    }
    
    #selectallrelations 
    {
        width: 100%;
        border-bottom: solid 1px lightgrey;   
        cursor: pointer;
    }
    
    #selectallrelations:hover
    {
        color: #FF6600;
    }
</style>

";

    /// <summary>
    /// Replacement picker script for schedule-type deletion. The first dialog button starts
    /// disabled. Clicking a row restores any earlier selected row's colour from its data-color,
    /// writes the clicked row's data-id into #delctypefrm #newid, turns that row's text white and
    /// enables the button. A replacement therefore has to be picked before the delete can be
    /// confirmed.
    /// </summary>
    private const string DeleteScheduleTypeHead = @"
<style type=""text/css"">
     #replacementTypeTbl {
         border-collapse: collapse;
     }
     #replacementTypeTbl tr 
     {
         cursor: pointer;
         border-radius: 3px;
     }
</style>
<script type=""text/javascript"">
    $(document).ready(function () {
        $("".ui-dialog-buttonset"").children().first().addClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset"").children().first(""button"").prop(""disabled"", true);
    });

    $(document).off('click', '#replacementTypeTbl tr');
    $(document).on('click', '#replacementTypeTbl tr', function (e) {
        $('#replacementTypeTbl tr.selectedrow').each(function () {
            $(this).css('color', $(this).attr('data-color')).removeClass('selectedrow');
        });
        $('#delctypefrm #newid').val($(this).attr('data-id'));
        $(this).css('color', '#ffffff').addClass('selectedrow');
        $("".ui-dialog-buttonset"").children().first().removeClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset"").children().first(""button"").prop(""disabled"", false);
    });
</script>
";
}
