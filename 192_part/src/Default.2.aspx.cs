/*
 * Renders the asset pages configuration screen as hand-written HTML into two placeholders of
 * Config.master. FrameworkInitialize binds the HeadContent and MainContent placeholders to render
 * delegates. Page_Load then fills the public DataTable fields and the icon file list from the
 * database and the actions folder. The render methods read those fields, so they rely on Page_Load
 * having run earlier in the same request. The head script saves each changed single-value input
 * through AssetpagesActions.aspx, while the four tables carry the configtable class for a
 * client-side helper; database values written into markup pass through HtmlEncode.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Data;
using System.Security.Principal;

public class Configuration_AssetPages_Default : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState // the main master reads the session
{
    /// <summary>
    /// These public fields are filled in Page_Load and read later, during rendering, in the same
    /// request.
    /// </summary>
    public DataTable Tsysconfig;
    public DataTable Tsysactions;
    public DataTable TsysCustomNames;
    public DataTable Tsysassetlinks;
    public DataTable CustomFieldTypes;
    /// <summary>
    /// Holds every file found in the actions folder; the action rows build their icon select from
    /// it.
    /// </summary>
    public FileInfo[] Iconlist;
    public DataTable DsStates;

    /// <summary>
    /// This override runs before PreInit. The master page file and the content templates must be
    /// set by then, because the master is created and its placeholders bound right after. View
    /// state and event validation are switched off for the whole page.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        Title = "";
        MasterPageFile = "~/configuration/Config.master"; // the site folder is named configuration (a case-sensitive file system)
        ResponseEncoding = "utf-8";
        EnableViewState = false;
        EnableEventValidation = false;
        InitializeCulture();
        // Each name must match a ContentPlaceHolder ID in Config.master. The builder only attaches
        // a render delegate and adds no child controls, so all output comes from the Render
        // methods below.
        AddContentTemplate("HeadContent", new CompiledTemplateBuilder(BuildHeadContent));
        AddContentTemplate("MainContent", new CompiledTemplateBuilder(BuildMainContent));
        // ValidateInput turns on request validation for Form, QueryString and Cookies. The check
        // runs lazily when a collection is first read, so it has to be called before any code
        // reads those collections.
        Request.ValidateInput();
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Only row 0 of this table is used. Rendering assumes tblReporting has at least one row,
        // since Rows[0] on an empty table throws IndexOutOfRangeException.
        Tsysconfig = LS.Database.ExecSelect("SELECT Actionpath, WOLPort, qrcodehostname FROM tblReporting").Tables[0];
        // pageindex = 1 limits the list to this page's actions, and sortorder sets their display
        // order. SELECT * supplies the icon, ActionID, Description, Action, Sortorder, enabled,
        // confirmation, advanced and ishyperlink columns read during rendering.
        Tsysactions = LS.Database.ExecSelect("SELECT * FROM tsysactions WHERE pageindex = 1 ORDER BY sortorder").Tables[0];

        Tsysassetlinks = LS.Database.ExecSelect("SELECT sysassetlinksid, Vendor, Assetlink FROM tsysassetlinks").Tables[0];

        // IFNULL turns a null Tvalues into an empty string. The alias Values is the key
        // RenderMainContent uses for the Values cell.
        TsysCustomNames = LS.Database.ExecSelect("SELECT Customname, Displayname, Info, Type, IFNULL(Tvalues, '') AS 'Values' FROM tsysCustomNames ORDER BY Customname ASC").Tables[0];
        CustomFieldTypes = LS.Database.ExecSelect("SELECT typeid, typename FROM tsysCustomFieldTypes").Tables[0];

        // During rendering the state column is parsed as an integer and cloudid is tested against
        // DBNull to decide whether a state may be deleted.
        DsStates = LS.Database.ExecSelect("SELECT state, statename, preserveonrescan, cloudid FROM tsysassetstates ORDER BY Statename").Tables[0];

        //load actions icons
        var dirInfo = new DirectoryInfo(Server.MapPath(LS.General.PathPrefix() + "actions/"));
        // The pattern "*.*" matches every file in the folder, not only images. The render loop
        // skips Thumbs.db by an exact, case-sensitive name match. If the folder does not exist,
        // GetFiles throws DirectoryNotFoundException.
        Iconlist = dirInfo.GetFiles("*.*");
    }
    /// <summary>
    /// Turns the string form of a flag column into a checkbox attribute. Only the exact text "-1"
    /// yields checked="checked"; "0", "1", an empty string from DBNull, or any other text yields
    /// nothing. For example, enabled = -1 renders a ticked box and enabled = 1 an empty one.
    /// </summary>
    public string ConvertChecked(string value)
    {
        return value == "-1" ? "checked=\"checked\"" : "";
    }

    /// <summary>
    /// Called when the HeadContent template is instantiated. The container has no children, so its
    /// output is only what RenderHeadContent writes.
    /// </summary>
    private void BuildHeadContent(Control container)
    {
        container.SetRenderMethodDelegate(RenderHeadContent);
    }

    /// <summary>
    /// Same as BuildHeadContent, but for the MainContent placeholder.
    /// </summary>
    private void BuildMainContent(Control container)
    {
        container.SetRenderMethodDelegate(RenderMainContent);
    }

    /// <summary>
    /// Writes the title and a jQuery ready block. PathPrefix is spliced into the script literals so
    /// save URLs and icon paths begin with the same prefix as the links rendered in the body.
    /// </summary>
    private void RenderHeadContent(HtmlTextWriter writer, Control container)
    {
        writer.Write(@"
     <title>Asset Pages | Configuration</title>
<script type=""text/javascript"">
window.tables = new Array();
$(document).ready(function () {
    //set menu act
    $(""#navigationLeft a#assetpages"").addClass(""active"");
    window.tables = MakeConfigtablesArray("".configtable"", ""AssetpagesActions.aspx"");


    $("".savepost"").on(""change"", function (data) {

        var url = """);
        // The script builds a save URL of the form prefix +
        // configuration/AssetPages/AssetpagesActions.aspx?action=save&id=<element id>&val=<trimmed
        // value>. For an element with id chkwol, the checked state (true or false) is sent
        // instead. Any other input gets its trimmed value written back, and the post is sent after
        // a 500 ms timeout. For example, changing txtwolport to " 9 " posts id=txtwolport&val=9.
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"configuration/AssetPages/AssetpagesActions.aspx?action=save&id="" + this.id + ""&val="" + this.value.trim();
        if (this.id === ""chkwol"") url = """);
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"configuration/AssetPages/AssetpagesActions.aspx?action=save&id="" + this.id + ""&val="" + this.checked;
        else $(this).val(this.value.trim());
        setTimeout(function () { savePost(url); }, 500);
    });

    function savePost(url) {
        $.post(url, function (data) {
            // CustomAlert(""saved"");
        }).fail(function (data) {
            CustomAlert(""Error while saving to database..."", ""Error"", ""error"");
        });
    }

    //change icon after select
    $(document).on('change', '#edittsysactions tr td select', function () {
        $(this).closest(""tr"").find(""td:nth-child(1) img"").attr(""src"", """);
        // When an icon select in the actions table changes, the row's first image gets the src
        // prefix + actions/ + the chosen file name. This matches how rendered rows build their
        // image paths.
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"actions/"" + $(this).val());
    });

    $(document).on('change', '#customTypeSelect', function (event) {
        switch ($(this).val()) {
            case '0':
            case '1':
            case '2':
            case '3':
            case '6':
            case '7':
            case '8':
            case '9':
                $(this).parent().next().css('color', 'lightgrey');
                break;
            default:
                $(this).parent().next().css('color', '');
                break;
        }
    });
});
</script>
");
    }

    /// <summary>
    /// Writes seven sections in order: action path, wake on LAN port, QR code hostname, asset
    /// states, asset actions, custom fields and manufacturer support links. Each section opens with
    /// an LsConfigBarControl passed to writer.Write, so its string form is what appears. Inputs
    /// with the savepost class are handled by the head script, which sends their id as the id
    /// parameter.
    /// </summary>
    private void RenderMainContent(HtmlTextWriter writer, Control container)
    {
        writer.Write("\r\n");
        writer.Write(new LS.CustomControls.LsConfigBarControl { Title = "Action Path", Top = true });
        writer.Write(@"
<div class=""content"">
      <label style=""display: block;float:left;width: 80px;margin-top: 4px;"">Action Path: </label>
   <input type=""text"" class=""savepost stylish"" id=""txtactionpath"" style=""width: 400px"" value=""");
        // HttpUtility.HtmlEncode(object) encodes the value's string form, so a null column renders
        // as an empty value attribute.
        writer.Write(HttpUtility.HtmlEncode(Tsysconfig.Rows[0]["Actionpath"]));
        writer.Write(@"""/> 

</div>
<br class=""clear""/>
");
        writer.Write(new LS.CustomControls.LsConfigBarControl { Title = "Wake on Lan" });
        writer.Write(@"
<div class=""content"">
    <label style=""display: block;float:left;width: 80px;margin-top: 4px;"">WOL port: </label>
   <input type=""text"" class=""savepost stylish"" CssClass=""digits required"" style=""width: 40px"" id=""txtwolport"" value=""");
        // DataRow lookup by column name is case-insensitive, so "wolport" finds WOLPort from the
        // query. The same holds for Qrcodehostname, State, CloudId and PreserveOnRescan below.
        writer.Write(HttpUtility.HtmlEncode(Tsysconfig.Rows[0]["wolport"]));
        writer.Write(@"""/> 

</div>
<br class=""clear""/>

");
        writer.Write(new LS.CustomControls.LsConfigBarControl { Title = "QR Code", OnlineHelp = "https://community.example/t5/managing-assets/generating-qr-codes/ta-p/64363" });
        writer.Write(@"
<div class=""content"">
    <label style=""display: block;float:left;width: 80px;margin-top: 4px;"">Hostname: </label>
    ");
        var url = HttpContext.Current.Request.Url;
        var hostname = url.Scheme + System.Uri.SchemeDelimiter + url.Host + ":" + url.Port + LS.General.PathPrefix();
        if (Tsysconfig.Rows[0]["Qrcodehostname"].ToString() != "")
        {
            hostname = Tsysconfig.Rows[0]["Qrcodehostname"].ToString();
        }
        writer.Write(@"
   <input type=""text"" class=""savepost stylish"" style=""width: 400px"" id=""Qrcodehostname"" value=""");
        writer.Write(HttpUtility.HtmlEncode(hostname));
        writer.Write(@"""/> 

</div>
<br class=""clear""/>

");
        writer.Write(new LS.CustomControls.LsConfigBarControl { Title = "Asset States" });
        writer.Write(@"
  
        <div class=""content"">

          <a href=""");
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"configuration/AssetPages/AssetpagesActions.aspx?action=addassetstate"" title=""Add asset state"" class=""btn AddForm"" rel=""tblstates""><img src=""");
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"images/plus.png"" width=""10"" height=""10"" style=""padding-top:2px""/>&nbsp;Add Asset state</a><br />
<br />
            <table id=""tblstates"" cellspacing=""0"" cellpadding=""0"" class=""configtable"">
                <thead>
                    <tr>
                        <th>&nbsp;</th>
                        <th>State Name</th>
                        <th class=""dummy""></th>
                        <th>Preserve on rescan</th>
                        <th></th>
                    </tr>
                </thead>
                <tbody>
                    <tr class=""dummy"">
                        <td><img src=""");
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"images/tag_purple.png"" width=""16"" height=""16"" /></td>
                        <td class=""required"" axis=""Statename""></td>
                        <td class=""dummy"" axis=""State""></td>
                        <td></td>
                        <td style=""text-align: center""><a href=""#"" rel=""delstates"" class=""table-action-deletelink""><img src=""");
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"images/delete16.png"" /></a></td>
                    </tr>
                 ");
        // Each state row follows the dummy template row above it, which has empty cells with the
        // same axis names.
        foreach (DataRow row in DsStates.Rows)
        {
            // Deletion is offered only for states whose number is above 9 and that have no cloud
            // id. For example, State 12 with a null cloudid gives true, so the name cell stays
            // editable and a delete link is written. State 3, or State 12 with a cloud id, gives
            // false: the name cell gets the lock class and the last cell stays empty. int.Parse
            // throws FormatException if State is not integer text.
            bool canDelete = int.Parse(row["State"].ToString()) > 9 && row["CloudId"] == DBNull.Value;
            writer.Write(@"

                        <tr>
                            <td><img src=""");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/tag_purple.png"" width=""16"" height=""16"" /></td>
                            <td class=""required");
            writer.Write(canDelete ? "" : " lock");
            writer.Write("\" axis=\"Statename\">");
            writer.Write(HttpUtility.HtmlEncode(row["Statename"].ToString()));
            writer.Write(@"</td>
                            <td class=""dummy"" axis=""State"">");
            writer.Write(HttpUtility.HtmlEncode(row["State"].ToString()));
            writer.Write(@"</td>
                            <td><input type=""checkbox"" title=""Preserve"" ");
            writer.Write(LS.Utils.FixDbNull<bool>(row["PreserveOnRescan"]) ? "checked=\"checked\"" : "");
            writer.Write(@"/></td>
                            <td style=""text-align: center"" class=""lock"">");
            writer.Write(canDelete ? "<a href=\"#\" rel=\"delstates\" class=\"table-action-deletelink\"><img src=\"" + LS.General.PathPrefix() + "images/delete16.png\" /></a>" : "");
            writer.Write(@"</td>
                        </tr>
                  ");
        }
        writer.Write(@"
                </tbody>
            </table>
        </div>
         <div class=""clear""></div>

        ");
        writer.Write(new LS.CustomControls.LsConfigBarControl { Title = "Asset Actions" });
        writer.Write(@"
        <div class=""content"">
          ");
        // Runs InfoBlock.aspx inside this request with display=1, type=0, and static set to the
        // integer value of the EscapeCharacters info block id. The string concatenation turns the
        // literal 0 into "0".
        Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + 0 + "&static=" + (int)LS.Models.InfoBlocks.StaticInfoBlock.EscapeCharacters.InfoBlockId);
        writer.Write(@"
          <a href=""");
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"configuration/AssetPages/AssetpagesActions.aspx?action=addassetaction"" title=""Add asset action"" class=""btn AddForm"" rel=""edittsysactions""><img src=""");
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"images/plus.png"" width=""10"" height=""10"" style=""padding-top:2px""/>&nbsp;Add Asset action</a><br />
            <br />
            <table id=""edittsysactions"" cellspacing=""0"" cellpadding=""0"" class=""configtable"" data-ctsecret=""");
        // The current user's ConfigTableSecret is written, encoded, into data-ctsecret here and on
        // the custom fields table, but not on the states or links tables.
        writer.Write(HttpUtility.HtmlEncode(LS.User.Current().ConfigTableSecret));
        writer.Write(@""">
                <thead>
                    <tr>
                      <th>&nbsp;</th>
                        <th class=""dummy""></th>
                        <th>Description</th>
                        <th>Action</th>
                        <th>Icon</th>
                        <th>Sortorder</th>
                        <th>Enabled</th>
                        <th>Confirmation</th>
                        <th>Advanced</th>
                        <th>Hyperlink</th>
                        <th></th>
                    </tr>
                </thead>
                <tbody>
                    <tr class=""dummy"">
                        <td ><img src=""");
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"actions/action.gif"" width=""16"" height=""16"" /></td>
                        <td class=""dummy"" axis=""actionid""></td>
                        <td class=""required"" axis=""Description""></td>
                        <td axis=""aAction"" class=""action""></td>
                        <td></td>
                        <td class=""required digits"" axis=""Sortorder""></td>
                        <td style=""text-align: center""><input title=""enabled"" type=""checkbox"" /></td>
                        <td style=""text-align: center""><input title=""confirmation"" type=""checkbox""  /></td>
                        <td style=""text-align: center""><input title=""advanced"" type=""checkbox""  /></td>
                        <td style=""text-align: center""><input title=""ishyperlink"" type=""checkbox""  /></td>
                        <td style=""text-align: center""><a href=""#"" rel=""deltsysactions"" class=""table-action-deletelink""><img src=""");
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"images/delete16.png"" /></a></td>
                    </tr> 
                 ");
        // The icon select lists every file in Iconlist except Thumbs.db. It preselects the option
        // whose name equals the row's Icon value exactly, with case counted. If the stored icon
        // matches no file, no option is marked, so the browser shows the first one.
        foreach (DataRow row in Tsysactions.Rows)
        {
            writer.Write(@"
                        <tr>
                          <td><img src=""");
            writer.Write(LS.General.PathPrefix());
            writer.Write("actions/");
            writer.Write(HttpUtility.HtmlEncode(row["icon"].ToString()));
            writer.Write(@""" width=""16"" height=""16"" /></td>
                            <td class=""dummy"" axis=""actionid"">");
            writer.Write(HttpUtility.HtmlEncode(row["ActionID"].ToString()));
            writer.Write(@"</td>
                            <td class=""required"" axis=""Description"">");
            writer.Write(HttpUtility.HtmlEncode(row["Description"].ToString()));
            writer.Write(@"</td>
                            <td axis=""aAction"" class=""action"">");
            writer.Write(HttpUtility.HtmlEncode(row["Action"].ToString()));
            writer.Write(@"</td>
                            <td><select title=""Icon"" name=""Icon"" style=""font-size:11px;"">");
            foreach (var fi in Iconlist)
            {
                if (fi.Name == "Thumbs.db")
                    continue;
                writer.Write(@"
                            <option value=""");
                writer.Write(HttpUtility.HtmlEncode(fi.Name));
                writer.Write("\" ");
                writer.Write(row["Icon"].ToString() == fi.Name ? " selected='selected'" : "");
                writer.Write(">");
                writer.Write(HttpUtility.HtmlEncode(fi.Name));
                writer.Write("</option>");
            }
            writer.Write(@"</select>
                            </td>
                            <td class=""digits required"" axis=""Sortorder"">");
            writer.Write(HttpUtility.HtmlEncode(row["Sortorder"].ToString()));
            writer.Write(@"</td>
                            <td style=""text-align: center""><input title=""enabled"" type=""checkbox"" ");
            // All four flag checkboxes go through ConvertChecked, so only a stored -1 shows as
            // ticked.
            writer.Write(ConvertChecked(row["enabled"].ToString()));
            writer.Write(@" /></td>
                            <td style=""text-align: center""><input title=""confirmation"" type=""checkbox"" ");
            writer.Write(ConvertChecked(row["confirmation"].ToString()));
            writer.Write(@" /></td>
                            <td style=""text-align: center""><input title=""advanced"" type=""checkbox"" ");
            writer.Write(ConvertChecked(row["advanced"].ToString()));
            writer.Write(@" /></td>
                            <td style=""text-align: center""><input title=""ishyperlink"" class=""hyperlinkCheck"" type=""checkbox"" ");
            writer.Write(ConvertChecked(row["ishyperlink"].ToString()));
            writer.Write(@" /></td>
                            <td style=""text-align: center""><a href=""#"" rel=""deltsysactions"" class=""table-action-deletelink""><img src=""");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/delete16.png"" /></a></td>
                        </tr>
                  ");
        }
        writer.Write(@"
                </tbody>
            </table>
        </div>
         <div class=""clear""></div>
    <a name=""customfields""></a>

    ");
        writer.Write(new LS.CustomControls.LsConfigBarControl { Title = "Asset Custom Fields" });
        writer.Write(@"
    <div class=""content"">
            <table id=""tsysCustomNames"" cellspacing=""0"" cellpadding=""0"" class=""configtable"" data-ctsecret=""");
        writer.Write(HttpUtility.HtmlEncode(LS.User.Current().ConfigTableSecret));
        writer.Write(@""">
                <thead>
                    <tr>
                      <th class=""lock"">&nbsp;</th>
                        <th class=""lock"">Custom field</th>
                        <th>Display name</th>
                        <th>Info</th>
                        <th>Type</th>
                        <th>Values (comma-separated)</th>
                    </tr>
                </thead>
                <tbody>
                 ");
        // Custom fields have no add button, no dummy row and no delete link. The Customname header
        // and cells carry the lock class, leaving display name, info, type and values as the other
        // columns.
        foreach (DataRow row in TsysCustomNames.Rows)
        {
            writer.Write(@"
                        <tr>
                          <td ><img src=""");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/customfields.png"" width=""16"" height=""16"" /></td>
                            <td class=""lock"" axis=""Customname"">");
            writer.Write(HttpUtility.HtmlEncode(row["Customname"].ToString()));
            writer.Write(@"</td>
                            <td axis=""Displayname"">");
            writer.Write(HttpUtility.HtmlEncode(row["Displayname"].ToString()));
            writer.Write(@"</td>
                            <td axis=""Info"" style=""max-width: 350px; overflow: hidden;"">");
            writer.Write(HttpUtility.HtmlEncode(row["Info"].ToString()));
            writer.Write(@"</td>
                            <td>
                                <select id=""customTypeSelect"" title=""Type"" name=""Type"" style=""font-size:11px;"">
                                    ");
            // Options come from tsysCustomFieldTypes. The row's Type is compared with typeid as
            // strings, so a Type of 4 selects the option whose typeid is 4.
            foreach (DataRow _row in CustomFieldTypes.Rows)
            {
                writer.Write(@"
                                        <option value=""");
                writer.Write(HttpUtility.HtmlEncode(_row["typeid"]));
                writer.Write("\" ");
                writer.Write(row["Type"].ToString() == _row["typeid"].ToString() ? " selected='selected'" : "");
                writer.Write(">");
                writer.Write(HttpUtility.HtmlEncode(_row["typename"]));
                writer.Write(@"</option>
                                    ");
            }
            writer.Write(@"
                                </select>
                            </td>
                            <td axis=""Values"" style=""max-width: 600px; overflow: hidden; ");
            // The Values cell is greyed unless Type is 4, 5 or 12. For example, Type 4 leaves the
            // text in normal colour and Type 0 turns it light grey. After a change, the head
            // script greys the cell for ids 0 to 3 and 6 to 9 and clears the colour for any other
            // id.
            writer.Write(row["Type"].ToString() != "4" && row["Type"].ToString() != "5" && row["Type"].ToString() != "12" ? "color: lightgrey;" : "");
            writer.Write("\">");
            writer.Write(HttpUtility.HtmlEncode(row["Values"].ToString()));
            writer.Write(@"</td>
                        </tr>
                  ");
        }
        writer.Write(@"
                </tbody>
            </table>
        </div>
   <div class=""clear""></div>

    ");
        writer.Write(new LS.CustomControls.LsConfigBarControl { Title = "Asset Manufacturer support links" });
        writer.Write(@"
        <div class=""content"">
          <a href=""");
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"configuration/AssetPages/AssetpagesActions.aspx?action=addtsysassetlinks"" title=""Add vendor support link"" class=""btn AddForm"" rel=""tsysassetlinks""><img src=""");
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"images/plus.png"" width=""10"" height=""10"" style=""padding-top:2px""/>&nbsp;Add Manufacturer support link</a><br />
            <br />
            <table id=""tsysassetlinks"" cellspacing=""0"" cellpadding=""0"" class=""configtable"">
                <thead>
                    <tr>
                      <th>&nbsp;</th>
                        <th>Vendor</th>
                        <th>Assetlink</th>
                        <th></th>
                    </tr>
                </thead>
                <tbody>
                    <tr class=""dummy"">
                        <td><img src=""");
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"images/vendor.png"" width=""16"" height=""16"" /></td>
                        <td class=""required"" axis=""Vendor""></td>
                        <td axis=""Assetlink""></td>
                        <td style=""text-align: center;""><a href=""#"" rel=""deltsysassetlinks"" class=""table-action-deletelink""><img src=""");
        writer.Write(LS.General.PathPrefix());
        writer.Write(@"images/delete16.png"" /></a></td>
                    </tr>
                 ");
        // Each link row uses the same layout as the dummy row above: icon, vendor, link and delete
        // cells.
        foreach (DataRow row in Tsysassetlinks.Rows)
        {
            writer.Write(@"
                        <tr>
                          <td ><img src=""");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/vendor.png"" width=""16"" height=""16"" /></td>
                            <td class=""required"" axis=""Vendor"">");
            writer.Write(HttpUtility.HtmlEncode(row["Vendor"].ToString()));
            writer.Write(@"</td>
                            <td axis=""Assetlink"">");
            writer.Write(HttpUtility.HtmlEncode(row["Assetlink"].ToString()));
            writer.Write(@"</td>
                            <td style=""text-align: center;""><a href=""#"" rel=""deltsysassetlinks"" class=""table-action-deletelink""><img src=""");
            writer.Write(LS.General.PathPrefix());
            writer.Write(@"images/delete16.png"" /></a></td>
                        </tr>
                  ");
        }
        writer.Write(@"
                </tbody>
            </table>
        </div>
");
    }
}
