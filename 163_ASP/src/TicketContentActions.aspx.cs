/*
 * Builds the HTML fragments for the ticket-content configuration actions. Page_Load reads the
 * action request value and tests it against a chain of branches; each branch that matches writes
 * its own CSS and inline script, usually before the output of executeCommands, and then ends the
 * method. Every branch except getCustomFields runs only on a first request, never on a postback.
 * Three branches build their own data: altertypecustomfields merges three query results into one
 * JSON map that drives a drag-and-drop editor, getcategory lists templates with an attachment flag
 * taken from the file system, and getCustomFields renders the custom-field table. Every inline
 * script tag carries the HTML-encoded content-security-policy nonce.
 */
using LS;
using LS.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

public partial class configuration_TicketContent_TicketContentActions : LSPage
{
    /// <summary>
    /// The branches are tested in order and every matching one returns, so a request produces at
    /// most one fragment. An action that matches no branch leaves the response without output from
    /// this method. Request["action"] searches the query string, form, cookies and server variables
    /// in that order, so the value can also arrive in posted form data.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // On a postback with this action, the condition fails and the method falls through the
        // later checks, none of which compare equal to alterteamstypes, so nothing is written.
        if (!IsPostBack && Request["action"] == "alterteamstypes") 
        {
            // setids runs on document ready and on every change inside a #ttypes row. It rebuilds
            // #typeids from an empty string as a comma-joined list of the data-tid of each row
            // whose input is checked: checked rows with tids 3 and 7 give "3,7", and no checked
            // row gives an empty value. The off call before on removes a delegated handler left on
            // document by an earlier load of this output, so repeated loads attach the handler
            // once.
            Response.Write(@"
<style type=""text/css"">
    .selectedteam
    {
        background-color: lightblue;   
    }
</style>

<script nonce=""" + HttpUtility.HtmlEncode(WS.SecurityHeaders.ContentSecurityPolicyNonce()) + @""" type=""text/javascript"">
    $(document).ready(function () {
        setids();
    });

    $(document).off('change', '#ttypes tr');
    $(document).on('change', '#ttypes tr', function () {
        setids();
    });

    function setids() {
        var ids = '';
        $('#ttypes tr').each(function () {
            if ($(this).find('input').prop('checked')) {
                if (ids != '') ids += ',';
                ids += $(this).find('input').data('tid');
            }
        });
        $('#typeids').val(ids);
    }
</script>

    ");
            // The style and script block is written before executeCommands, so its output follows
            // them in the response. The other branches keep the same order, except
            // altertypecustomfields, which wraps the call in a body element and writes its script
            // afterward.
            executeCommands();
            // Returning here keeps the remaining action checks from running for this request.
            return;
        }
        
        // Both conditions must hold, so swapping their order against the first branch changes
        // nothing. On a postback this branch writes nothing.
        if (Request["action"] == "addtickettype" && !IsPostBack)
        {
            // The CSS lays out .sortTable tables: the first column is left-padded, the others are
            // centred, selected rows other than the first are highlighted and hovered rows are
            // tinted. It also lifts the height and width limits on #DialogLoader. The script
            // applies LSSlimSelect, once the document is ready, to six selects found by id under
            // #addtickettype. Renaming any of those ids in the form needs a matching change here.
            Response.Write(@"
<style>
    .placeholder { height: 1.5em; line-height: 1.2em; }    
    .connectedSortable { border: 1px solid gray;}
  
    table.sortTable {
        border-spacing: 0;
        min-height: 20px;
        min-width: 400px;
        width: 100%;
        color: dimgray;
    }
    
    table.sortTable td:not(:first-child){
        text-align: center;
    }
    
    table.sortTable td:first-child{
        padding-left: 10px;
    }
    
    table.sortTable tr td{
        border-bottom: 1px solid whitesmoke;
    }
    
    table.sortTable tr:first-child td{
        vertical-align: top;
    }
    
    .sortTable td 
    {
        height: 23px;
    }
    
    .sortTable td input[type='checkbox']
    {
        text-align: center;
        float: none;
    }
    
    .sortTable img 
    {
        vertical-align: middle;
        margin: 5px 10px 5px 0px;
    }
    
    table.sortTable tr.selected:not(:first-child) td {
        background: rgb(186, 222, 255);
    }
    
    table.sortTable tr:not(:first-child) td{
        cursor: pointer;
    }

    table.sortTable tr:not(:first-child):hover td{
        background: rgb(243, 243, 243);
    }
    
    #DialogLoader
    {
        overflow: visible !important;
        height: auto !important;
        max-height: none !important;
        max-width: none !important;
    }

</style>
<script nonce=""" + HttpUtility.HtmlEncode(WS.SecurityHeaders.ContentSecurityPolicyNonce()) + @""" type=""text/javascript"">
    $(document).ready(function () {
        $('#addtickettype #defagent').LSSlimSelect();
        $('#addtickettype #icon').LSSlimSelect();
        $('#addtickettype #defteam').LSSlimSelect();
        $('#addtickettype #defnotetype').LSSlimSelect();
        $('#addtickettype #initialdescription').LSSlimSelect();
        $('#addtickettype #extraticketoptions').LSSlimSelect();
    });
</script>

");
            // The selectors above resolve when the ready handler fires, after the whole response
            // has been parsed, so they can reach markup written by this call.
            executeCommands();
            // Ends the request so no later branch appends markup.
            return;
        }

        // On a postback this branch writes nothing.
        if (Request["action"] == "addticketstate" && !IsPostBack)
        {
            // The picker on #colorSelect2 starts from the element's current background colour,
            // converted by rgb2hex, and fades in and out over 500 ms. On each change it sets both
            // the background and the text colour of the swatch to the picked hex, and it stores
            // that hex with a leading # in #color: hex FF8800 is stored as #FF8800. The
            // .colorpicker rule pins the popup at 100,100 with z-index 10000, so it stacks above
            // elements with a lower z-index.
            Response.Write(@"

<script nonce=""" + HttpUtility.HtmlEncode(WS.SecurityHeaders.ContentSecurityPolicyNonce()) + @""" type=""text/javascript"">
    $(document).ready(function () {
        $('#colorSelect2').each(function () {
            var element = $(this);
            element.ColorPicker({
                color: rgb2hex(element.css('backgroundColor')),
                onShow: function (colpkr) {
                    $(colpkr).fadeIn(500);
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

");
            // The colour script runs on document ready, so #colorSelect2 and #color can come from
            // this call's output.
            executeCommands();
            return;
        }
        // This branch has the same structure as addticketstate but targets #colorSelect3. It
        // writes into the same #color input.
        if (Request["action"] == "addpriority" && !IsPostBack)
        {
            // The behaviour matches the ticket-state picker: background and text colour both
            // follow the pick, and '#' plus the hex is written to #color. Only the element id
            // differs.
            Response.Write(@"

<script nonce=""" + HttpUtility.HtmlEncode(WS.SecurityHeaders.ContentSecurityPolicyNonce()) + @""" type=""text/javascript"">
    $(document).ready(function () {
        $('#colorSelect3').each(function () {
            var element = $(this);
            element.ColorPicker({
                color: rgb2hex(element.css('backgroundColor')),
                onShow: function (colpkr) {
                    $(colpkr).fadeIn(500);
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

");
            // The ready handler defers the picker setup until the whole response has been parsed.
            executeCommands();
            // Returning stops the addcustomfield and later checks from running.
            return;
        }

        // In this branch a click on a .customfieldcolorselects swatch stores the swatch in the
        // global customcol. It then places #metrocolorselect at the swatch's viewport position, 8
        // px lower and 20 px further right, which is why any window scroll hides the menu. Picking
        // an item writes its data-color and data-color2 into the row's .colors and .colors2
        // inputs. It also points the swatch image at images/dynamic/ plus data-color2 without the
        // #: #FF0000 gives FF0000.png.
        if (Request["action"] == "addcustomfield" && !IsPostBack)
        {
            // Clicking #addvaluefield appends a value row whose numbered ids and names use the row
            // count before the append plus one. With 3 rows in #valuestable, the new row gets
            // color4, color24 and val4, and #nroffields is then set to 4. The new row's swatch is
            // hidden unless #fieldType is currently '10'. colorpickerv2.js is loaded from the path
            // prefix before the inline script, and window.dialogOpen is set true on ready.
            Response.Write(@"

<style type=""text/css"">
    #fieldType option {
        padding-left: 4px;
    }
    .customfieldcolorselects
    {
        float: left;
        width: 17px;
        height: 17px;
        box-shadow: 2px 2px 5px #AAAAAA;
        cursor: pointer;
        border: solid 1px #ffffff;
        border-radius: 5px;
    }
    .customfieldcolorselects:hover
    {
        border: solid 1px highlight;
    }
</style>
<script type=""text/javascript"" src=""" + LS.General.PathPrefix() + @"js/colorpickerv2.js""></script>
<script nonce=""" + HttpUtility.HtmlEncode(WS.SecurityHeaders.ContentSecurityPolicyNonce()) + @""" type=""text/javascript"">
    $(document).ready(function() {
        window.dialogOpen = true;
    });

    $(document).off('click', '#addvaluefield');
    $(document).on('click', '#addvaluefield', function (e) {
        e.preventDefault();
        var fieldtype = $('#fieldType').val();
        var showColorSelect = fieldtype != '10' ? 'display:none;' : '';
        var value = '<tr class=""addcustomvalues""><td><div class=""customfieldcolorselects"" style=""margin-top: -6px; float:right;' + showColorSelect + '"">';
        value += '<input type=""hidden"" class=""colors"" id=""color' + ($('#valuestable tr').length + 1) + '"" name=""color' + ($('#valuestable tr').length + 1) + '""/><input type=""hidden"" class=""colors2"" id=""color2' + ($('#valuestable tr').length + 1) + '"" name=""color2' + ($('#valuestable tr').length + 1) + '""/>';
        value += '<img alt="""" width=""16"" height=""16"" src=""" + LS.General.PathPrefix() + @"images/dynamic/FFFFFF.png""/></div></td><td><input style=""width: 160px;"" type=""text"" id=""Text1"" class=""nospecialsigns"" name=""val' + ($('#valuestable tr').length + 1) + '""/></td></tr>';
        $('#valuestable').append(value);
        $('#nroffields').val($('#valuestable tr').length);
    });
    
    $(document).off('change', '#fieldType');
    $(document).on('change', '#fieldType', function () {
        $('.addcustomvalues').find('input').val("""");
        switch ($(this).val()) {
        case '4':
        case '5':
            case '12':                  //Multiple values
            $('.addcustomvalues').show();
            $('.customfieldcolorselects').hide();
            $('#addvaluefield').show();
            break;
            case '10':                  //Multiple values, color select
            $('.addcustomvalues').show();
            $('.customfieldcolorselects').show();
            $('#addvaluefield').show();
            break;
            default:                    //No predefined value
            $('.addcustomvalues').hide();
            $('.customfieldcolorselects').hide();
            $('#addvaluefield').hide();
            break;
        }
    });

    $(document).on('click', '.customfieldcolorselects', function (e) {
        e.preventDefault();
        e.stopPropagation();
        
        color2 = '#FFFFFF';
        customcol = $(this);
        var top = $(this).offset().top - $(document).scrollTop() + 8;
        var left = $(this).offset().left - $(document).scrollLeft() + 20;

        $('#metrocolorselect').css({ 'top': top + 'px', 'left': left + 'px' });
        $('#metrocolorselect').css({ 'z-index': '9999' });
        $('#metrocolorselect').attr('rel', $(this).parent().parent().attr('data-fvid'));
        $('#metrocolorselect').show();
    });

    $(window).scroll(function () {
        $('#metrocolorselect').hide();
    });

    $(document).on('click', '#metrocolorselect ul li', function (e) {
        e.stopPropagation();
        color = $(this).attr('data-color');
        color2 = $(this).attr('data-color2');
        $(customcol).parent().parent().find('.colors2').val(color2);
        $(customcol).parent().parent().find('.colors').val(color);
        customcol.find('img').attr('src', '" + LS.General.PathPrefix() + @"images/dynamic/' + color2.replace('#', '') + '.png');
        /*customcol.css({ 'background-color': $(this).attr('data-color') });
        customcol.find('div').css({ 'background-color': $(this).attr('data-color2') });*/
        $('#metrocolorselect').hide();
    });

    $(document).on('click', function (e) {
        if (!$(this).hasClass('customfieldcolorselects') && $(this).parent().parent().attr('id') != 'metrocolorselect') $('#metrocolorselect').hide();
    });

    

</script>
");
            // Changing #fieldType first empties every input in the existing value rows. Types 4, 5
            // and 12 then show the value rows and the add button without swatches, type 10 shows
            // them with swatches, and any other type hides rows, swatches and button. The
            // getCustomFields table treats the same four ids as having values.
            executeCommands();
            // Ending here prevents the altertypecustomfields branch and the others below from also
            // matching.
            return;
        }

        // This branch builds data before writing the body. It loads every custom-field value, the
        // fields not yet attached to the ticket type in Request["id"], and the fields already
        // attached. It merges them into one JSON map and embeds that map in a script written after
        // the output of executeCommands. On a postback it does nothing.
        if (Request["action"] == "altertypecustomfields" && !IsPostBack)
        {
            // The draggable cursors come from openhand.cur and closedhand.cur under the path
            // prefix, falling back to the move cursor. The .checkBoxContainer and #dropbox
            // .fieldValue rules style the elements that dropAction creates.
            // jquery.aautoscroll.2.4.js is loaded from the same prefix.
            Response.Write(@"
<style>
    .draggable {
        background: var(--surface-header);
        border: 1px solid rgb(203, 203, 203);
        border-color: var(--border-light);
        padding: 7px;
        border-radius: 3px; 
        box-shadow: 2px 2px 5px rgb(205, 205, 205);
        overflow: hidden;
        cursor: url(" + LS.General.PathPrefix() + @"images/openhand.cur) , move;
    }
    
    .draggable:active {
        cursor: url(" + LS.General.PathPrefix() + @"images/closedhand.cur) , move;
    }

    .moveImg, #dropbox img {
        filter: var(--icon-filter);
    }
    
    img.close {
        cursor: pointer !important;
        float: right;
    }
    
    img.close:hover {
        box-shadow: inset 1px 1px 5px rgb(207, 207, 207);
    }
    
    img.minimize 
    {
        cursor: pointer !important;
        float: right;
        margin-right: 3px;
    }
    
    img.minimize:hover {
        box-shadow: inset 1px 1px 5px rgb(207, 207, 207);
    }
    
    .titleBar {
        color: rgb(91, 148, 217);
        font-weight: bold;
    }
    
    .droppableHover {
        background-color: rgb(255, 243, 206) !important;
    }
    
    img.dropImg {
        width: 13px;
        height: 13px;
        position: relative;
        top: 3px;
    }
    
    input[type='checkbox'] {
        cursor: pointer
    }
    
    p.valueTitle {
        text-align: center;
        font-style: italic;
        font-weight: bold;
        font-size: 14px;
        margin: 5px;
        color: var(--text-disabled-muted);
    }
    
    #collapseAll {
        cursor: pointer;
    }

    .checkBoxContainer {
        border: 1px solid rgb(206, 206, 206);
        border-color: var(--border-secondary);
        border-radius: 3px;
        padding: 3px;
        margin: 10px 0px 10px 25px;
        box-shadow: rgb(198, 198, 198) 1px 1px 3px;
        color: var(--text-primary-muted);
        font-weight: normal;
        background: var(--surface-raised);
    }

    #dropbox .fieldValue {
        padding: 3px 10px;
        border-radius: 4px;
        border: 1px solid rgb(211, 211, 211);
        border-color: var(--border-secondary);
        color: rgb(255, 152, 62);
        font-weight: bold;
        margin: 3px 0px 3px 25px;
        background: var(--surface-raised);
    }
</style>
<script src=""" + LS.General.PathPrefix() + @"js/jquery.aautoscroll.2.4.js"" type=""text/javascript""></script>
");
            // Every value row of every field is fetched once, ordered by visible, and filtered per
            // field in memory below. Where keeps row order, so each field's values list has its
            // hidden values (visible false) before its visible ones.
            DataTable dsSelections =
                   DB.ExecuteDataset(@"SELECT htblcustomfieldvalues.fieldvalueid , htblcustomfieldvalues.fieldid, value, visible FROM htblcustomfieldvalues 
    order by visible");

            // These are the fields whose fieldid has no row in htbltickettypecustomfield for this
            // type, that is, the ones still available to add. The NOT IN subquery keeps this set
            // apart from dsCurrentFields, so both loops can fill one dictionary.
            DataTable dsFields =
                DB.ExecuteDataset(@"SELECT * FROM htblcustomfields
    WHERE fieldid NOT IN (SELECT fieldid FROM htbltickettypecustomfield WHERE tickettypeid = @typeid)
    ORDER BY name",
                DB.NewDBParameter("@typeid", Request["id"]));

            // These are the attached fields, joined to their link row for this type and ordered by
            // orderindex. The left join on htblcustomfieldvaluelinks may add parentfieldid and
            // fieldvalueid, which stay DBNull when no link row matches and are checked for that
            // below.
            DataTable dsCurrentFields =
                DB.ExecuteDataset(@"SELECT * FROM htblcustomfields
    JOIN htbltickettypecustomfield ON htbltickettypecustomfield.fieldid = htblcustomfields.fieldid 
	LEFT JOIN htblcustomfieldvaluelinks ON htblcustomfieldvaluelinks.fieldid = htbltickettypecustomfield.tickettypecustomfieldid
	WHERE tickettypeid = @typeid
    ORDER BY orderindex",
                DB.NewDBParameter("@typeid", Request["id"]));

            // The map is keyed by custom_ plus fieldid, the same string the script reads from each
            // .draggable element's data-id to look up an entry. parentid values use the same
            // format. Dictionary.Add throws on a repeated key, so each fieldid must occur only
            // once across the two result sets.
            Dictionary<string, Dictionary<string, object>> JsonDictionary = new Dictionary<string, Dictionary<string, object>>();

            // Each attached field becomes an entry with selected true and the requirement flags,
            // collapse state, parent link and order stored for this type.
            foreach (DataRow currentrel in dsCurrentFields.Rows)
            {
                // Keys added to this dictionary become property names in the JSON, so the script
                // reads them as customFields[id].name, .type, .values and so on.
                Dictionary<string, object> fieldDictionary = new Dictionary<string, object>();
                // The field's values are picked from dsSelections by fieldid. Their ids get the
                // fieldvalue_ prefix so they match the id attribute the script gives each value
                // drop zone. The text is HTML-encoded because the script inserts it with .html().
                // Field<bool> on visible needs a non-null column, and the (int) cast needs fieldid
                // to unbox as an int.
                List<Dictionary<string, object>> values = dsSelections.AsEnumerable().Where(row => row.Field<int>("fieldid") == (int)currentrel["fieldid"]).Select((selection) => new Dictionary<string, object> {
                    { "id", "fieldvalue_" + selection.Field<int>("fieldvalueid") },
                    { "value", HttpUtility.HtmlEncode(selection.Field<string>("value")) }, 
                    { "visible", selection.Field<bool>("visible") }
                }).ToList();

                // A DBNull parentfieldid means the field hangs under no other field's value, and
                // null serializes as JSON null. Otherwise parentfieldid 8 gives custom_8, which is
                // a key of this same dictionary.
                string parent = currentrel["parentfieldid"] != DBNull.Value ? "custom_" + currentrel["parentfieldid"] : null;
                // fieldvalueid 21 gives fieldvalue_21, the id of the value zone the field sits in.
                // This matches the format dropAction stores when a field is dropped onto a zone.
                string parentvalue = currentrel["fieldvalueid"] != DBNull.Value ? "fieldvalue_" + currentrel["fieldvalueid"] : null;

                // id holds the raw fieldid, which the script combines with custom_ to find the
                // field's element on load.
                fieldDictionary.Add("id", currentrel["fieldid"]);
                // typefieldid is added only for attached fields; available fields have no such
                // key.
                fieldDictionary.Add("typefieldid", currentrel["tickettypecustomfieldid"]);
                // The name is encoded here rather than in the script, so the JSON already holds
                // HTML-safe text.
                fieldDictionary.Add("name", HttpUtility.HtmlEncode(currentrel["name"]));
                // The script compares type with 3 to show the values 0 and 1 as Off and On.
                fieldDictionary.Add("type", currentrel["type"]);
                // When a field is dragged in from #customFieldList, dropAction walks this list. It
                // shows "0" and "1" as Off and On for type 3 and every other value as given, and
                // it skips empty or undefined values. Each value it shows gets a sortable drop
                // zone connected to #savedFields and the other zones.
                fieldDictionary.Add("values", values);
                // The script's close function sets selected back to false. It walks the field and
                // every nested .draggable in reverse, innermost first, so each nested title bar is
                // moved into its own clone before an outer field is removed with its subtree. Each
                // clone goes back to #customFieldList with every flag, parent link and collapse
                // state reset.
                fieldDictionary.Add("selected", true);
                // The direct casts need non-null bit columns; a DBNull throws
                // InvalidCastException. The script's .req, .requiredOnClosing and .agentsOnly
                // checkbox handlers overwrite the required, requiredOnClosing and agentsOnly keys
                // from the checked state.
                fieldDictionary.Add("required", (bool)currentrel["requiredOnCreation"]);
                fieldDictionary.Add("requiredOnClosing", (bool)currentrel["requiredOnClosing"]);
                fieldDictionary.Add("agentsOnly", (bool)currentrel["agentOnly"]);
                // dropAction sets parentid, when the drop target is a value zone, to the data-id
                // of the nearest .draggable ancestor of the dropped element, which is the field
                // that owns the zone.
                fieldDictionary.Add("parentid", parent);
                // dropAction takes parentvalueid from the zone's id attribute, or -1 when the zone
                // has none. Dropping anywhere other than a zone sets parentid and parentvalueid to
                // null and linked to false.
                fieldDictionary.Add("parentvalueid", parentvalue);
                // On document ready the script calls minimize for each entry with collapsed true
                // whose element exists, which restores the stored state. minimize toggles
                // .fieldContent and records collapsed from visibility after the toggle.
                // collapseAll flips allCollapsed only inside its loop, so with no .selected
                // element the flag and icon stay unchanged.
                fieldDictionary.Add("collapsed", (bool)currentrel["collapsed"]);
                // Only a drop onto a value zone sets linked to true; close and a drop elsewhere
                // reset it.
                fieldDictionary.Add("linked", (bool)currentrel["linked"]);
                // The (Byte) unboxing needs orderindex to arrive as a byte, not another integer
                // type. After each sort the script rewrites order as a 1-based position. In
                // #savedFields, children A and B get 1 and 2. Inside a value zone whose first
                // child is its title bar, fields at index 1 and 2 also get 1 and 2, and the title
                // bar is skipped because it has no data-id.
                fieldDictionary.Add("order", (Byte)currentrel["orderindex"]);

                // The key uses the same custom_ prefix as the parent references, so a nested
                // field's parentid always names another key of this map.
                JsonDictionary.Add("custom_" + currentrel["fieldid"], fieldDictionary);
            }



            // Fields not yet attached get the same shape with every flag false, no parent and an
            // order of 1, so the script handles both kinds alike once one is dragged in.
            foreach (DataRow available in dsFields.Rows)
            {
                // This is a fresh dictionary per field, so entries never share state.
                Dictionary<string, object> fieldDictionary = new Dictionary<string, object>();
                // The value list is built for available fields too, because dropAction renders
                // value drop zones from it as soon as a field is dragged in from the available
                // list.
                List<Dictionary<string, object>> values = dsSelections.AsEnumerable().Where(row => row.Field<int>("fieldid") == (int)available["fieldid"]).Select((selection) => new Dictionary<string, object> {
                    { "id", "fieldvalue_" + selection.Field<int>("fieldvalueid") },
                    { "value", HttpUtility.HtmlEncode(selection.Field<string>("value")) }, 
                    { "visible", selection.Field<bool>("visible") }
                }).ToList();

                // These entries have no typefieldid key because the field has no link row for this
                // type yet.
                fieldDictionary.Add("id", available["fieldid"]);
                fieldDictionary.Add("name", HttpUtility.HtmlEncode(available["name"]));
                fieldDictionary.Add("type", available["type"]);
                fieldDictionary.Add("values", values);
                // selected false marks the entry as sitting in the available list until dropAction
                // sets it true.
                fieldDictionary.Add("selected", false);
                fieldDictionary.Add("required", false);
                fieldDictionary.Add("requiredOnClosing", false);
                fieldDictionary.Add("agentsOnly", false);
                // No parent is set until dropAction sees the field dropped onto a value zone.
                fieldDictionary.Add("parentid", null);
                fieldDictionary.Add("parentvalueid", null);
                fieldDictionary.Add("collapsed", false);
                fieldDictionary.Add("linked", false);
                // This order is only a placeholder: the script's sortable update handler rewrites
                // it once the field lands in #savedFields or a value zone.
                fieldDictionary.Add("order", 1);
                JsonDictionary.Add("custom_" + available["fieldid"], fieldDictionary);
            }


            // The map is embedded below through JavaScriptStringEncode inside a JSON.parse string
            // literal. Quotes, backslashes and line breaks in the JSON are escaped, so they cannot
            // end the literal, and the browser decodes the literal back to the same JSON before
            // parsing it into customFields.
            string fieldsJson = Newtonsoft.Json.JsonConvert.SerializeObject(JsonDictionary);

            // Opens a body element; the output of executeCommands lands inside it, and the closing
            // tag is written with the script afterward.
            Response.Write(@"


<body>
    ");
            // The ready handler that follows binds sortables and click handlers only to the
            // #savedFields, #customFieldList, .close, .minimize and .draggable elements present
            // when it runs. For that reason dropAction binds its own close and minimize images and
            // makes each new value zone sortable itself.
            executeCommands();
            // The sortables connect #savedFields with every .fieldValue zone. start records the id
            // of the list an item leaves in sourceElement, which dropAction reads to tell a field
            // coming from #customFieldList from one moved between selected places. Items with
            // class noSort, such as a zone's title bar, cannot be dragged. The .upper and .lower
            // zones scroll #savedFields by 5 px every 10 ms, about 500 px a second, and clear any
            // running interval before starting one, so timers never stack. The ready handler
            // writes the initial JSON into #fieldsHidden, and every later change rewrites it.
            Response.Write(@"
</body>
<script nonce=""" + HttpUtility.HtmlEncode(WS.SecurityHeaders.ContentSecurityPolicyNonce()) + @""" type=""text/javascript"">
    var customFields = JSON.parse(""" + HttpUtility.JavaScriptStringEncode(fieldsJson) + @""");
    var sourceElement;
    var interval;
    var allCollapsed = false;

    $(document).ready(function (parameters) {
        $.each(customFields , function () {
            if(this.collapsed) {
                var element = $("".draggable[data-id='custom_""+this.id+""']"");
                if(element.length != 0) {
                    minimize(element); 
                }
            }
        });

        $(""#savedFields, #customFieldList, .fieldValue"").sortable(
            {
                receive: function (event, ui) { dropAction(event, ui, $(this)); },
                connectWith:""#savedFields, .fieldValue"",
                start: function (event, ui) {
                    sourceElement = ui.item.parent().attr(""id"");
                },
                cancel:"".noSort"",
                items: '> .drag:not(.noSort)',
                placeholder: {
                    element: function(currentItem) {
                        return $(""<div style='background: rgb(255, 251, 198);height: 30px;opacity: 0.7;border-radius: 3px;margin: 0px 0px 0px 25px'><div>"");
                    },
                    update: function(container, p) {
                        return;
                    }
                },
                update: function (event, ui) {
                    var item = $(ui.item);
                    var parent = item.parent();
                    var order;
                    var id;
                    if(parent.attr(""id"") == ""savedFields"" || parent.is("".fieldValue"")){
                        if(parent.attr(""id"") == ""savedFields"") {
                            $.each(parent.children(), function () {
                                id = $(this).data(""id"");
                                order = $(this).index()+1;
                                customFields[id].order = order;
                            });
                        }else {
                            $.each(parent.children(), function () {
                                id = $(this).data(""id"");
                                if(id != undefined){
                                    order = $(this).index();
                                    customFields[id].order = order;
                                }
                            });
                        }
                        $(""#fieldsHidden"").val(JSON.stringify(customFields));
                    }  
                }
            }
        ).disableSelection();

        $("".close"").on(""click"",function () {
            var field = $(this).parents().filter("".draggable"").first();
            close(field);
        });
        
        $("".minimize"").on(""click"",function () {
            var field = $(this).parents().filter("".draggable"").first();
            minimize(field);
        });
        
        $(""#collapseAll"").on(""click"",function () {
            collapseAll();
        });
        
        $('.lower').droppable(
            {
                tolerance:""pointer"",
                drop: function () {
                    clearInterval(interval);
                },over: function(event, ui){
                    clearInterval(interval);
                    interval = setInterval(function(){
                        var pos = $('#savedFields').scrollTop();
                        $('#savedFields').scrollTop(pos+5);
                    }, 10);
                },
                out: function (){
                    clearInterval(interval);
                }
                ,revert: 'invalid'
            });
        
        $('.upper').droppable(
            {
                tolerance:""pointer"",
                drop: function () {
                    clearInterval(interval);
                },
                over: function(event, ui){
                    clearInterval(interval);
                    interval = setInterval(function(){
                        var pos = $('#savedFields').scrollTop();
                        $('#savedFields').scrollTop(pos-5);
                    }, 10);
                },
                out: function (){
                    clearInterval(interval);
                }
                ,revert: 'invalid'
            });

        $('.lower').on(""mouseover"",function () {
            clearInterval(interval);
            interval = setInterval(function(){
                var pos = $('#savedFields').scrollTop();
                $('#savedFields').scrollTop(pos+5);
            }, 10);
        });
        
        $('.lower').on('mouseout', function() {
            clearInterval(interval);
        });

        $('.upper').on(""mouseover"",function () {
            clearInterval(interval);
            interval = setInterval(function(){
                var pos = $('#savedFields').scrollTop();
                $('#savedFields').scrollTop(pos-5);
            }, 10);
        });
        
        $('.upper').on('mouseout', function() {
            clearInterval(interval);
        });

        
        $(""#fieldsHidden"").val(JSON.stringify(customFields));
        adaptDropboxSize();
    });

        
    function dropAction(event, ui, droppedOnEl) {
        var dropped = $(ui.item);
        var id = dropped.data(""id"");
        var droppedOn = droppedOnEl;
        $(this).removeClass(""border"").removeClass(""over"");
            
        $(droppedOn).removeClass(""droppableHover"");
            
        if (sourceElement == ""customFieldList"") {                                               //from available to selected
            dropped.css('margin','7px 0px 7px 25px');
            dropped.css('box-shadow', 'inset 0px 0px 2px rgb(205, 205, 205),1px 1px 7px rgb(207, 207, 207)');
            dropped.addClass(""selected"");
            var fieldContent = dropped.find("".fieldContent"");
                    
            var closeImg = $('<img src=""" + LS.General.PathPrefix() + @"images/close.png""/>');             //render closing Img
            closeImg.addClass(""close"");
            dropped.find("".titleBar"").append(closeImg);
            closeImg.bind(""click"", function () { close(dropped)});
                
            var minimizeImg = $('<img src=""" + LS.General.PathPrefix() + @"images/minus2.png""/>');             //render minimize Img
            minimizeImg.addClass(""minimize"");
            dropped.find("".titleBar"").append(minimizeImg);
            minimizeImg.bind(""click"", function () { minimize(dropped)});
            
            var checkBoxContainer = $(""<div></div>"").css({border: ""1px solid rgb(206, 206, 206)"", ""border-radius"": ""3px"", ""padding"": ""3px"", 'margin': '10px 0px 10px 25px', 'box-shadow': '1px 1px 3px rgb(198, 198, 198)', 'background': 'white', ""color"":""black"", ""font-weight"":""normal""});  
            checkBoxContainer.addClass(""checkBoxContainer"");
            var agentsOnlyElement = $(""<div></div>"");
            var agentsOnlyCheck = $(""<input type='checkbox'/>"");
            agentsOnlyCheck.addClass(""agentsOnly"");
            agentsOnlyElement.append(agentsOnlyCheck);
            agentsOnlyElement.append(""<span>Agents Only</span>"");
            checkBoxContainer.append(agentsOnlyElement);

            var requiredElement = $(""<div></div>"");                                             //render checkboxes
            var requiredCheck = $(""<input type='checkbox'/>"");
            requiredCheck.addClass(""req"");
            requiredElement.append(requiredCheck);
            requiredElement.append(""<span>Required</span>"");
            checkBoxContainer.append(requiredElement);

            var requiredForClosingElement = $(""<div></div>"");
            var requiredOnClosingCheck = $(""<input type='checkbox'/>"");
            requiredOnClosingCheck.addClass(""requiredOnClosing"");
            requiredForClosingElement.append(requiredOnClosingCheck);
            requiredForClosingElement.append(""<span>Required for Closing</span>"");
            checkBoxContainer.append(requiredForClosingElement);

            fieldContent.append(checkBoxContainer);
                
            var valuetitle = $(""<p class='valueTitle'>Values</p>"");
            fieldContent.append(valuetitle);
            
            $.each(customFields[id].values, function () {                       //render values
                var value;
                switch (this.value) {
                case ""0"":
                    if(customFields[id].type == 3) {
                        value = ""Off"";
                    }else {
                        value = this.value;
                    }
                    break;
                case ""1"":
                    if(customFields[id].type == 3) {
                        value = ""On"";
                    }else {
                        value = this.value;
                    }
                    break;
                default:
                    value = this.value;
                    break;

                }
                if (value != """" && value != undefined) {
                    var valueContainer = $(""<div></div>"");
                    var angleImage = $(""<img style='float: left;margin-left:3px;  margin-top: 5px;' alt='' src='/images/angle.png' valign='absbottom' width='16' height='16'>"");
                    valueContainer.append(angleImage);
                        
                    var valueElement = $(""<div></div>"");
                    valueElement.addClass('droppable fieldValue');
                    valueElement.attr('id',this.id);
                    var backgroundColor = 'white';
                    valueElement.css({ background: backgroundColor, padding: '3px 10px',""border-radius"": ""4px"",border : ""1px solid lightgrey"", ""margin-bottom"": ""1px"",color: ""rgb(255, 152, 62)"",""font-weight"": ""bold"", ""margin"": ""3px 0px 3px 25px"" });
                        
                    var fieldValueTitle = $(""<div></div>"");
                    fieldValueTitle.addClass(""titlebar noSort"");
                    var titleSpan = $(""<span></span>"");
                    titleSpan.addClass(""titleSpan"");
                    titleSpan.html(value);
                    fieldValueTitle.append(titleSpan);
                    fieldValueTitle.css(""margin-bottom"",""5px"");
                        
                    var dropImage = $(""<img src='" + LS.General.PathPrefix() + @"images/small_plus.png'/>"");
                    dropImage.css(""float"",""right"");
                    dropImage.addClass(""dropImg"");
                    fieldValueTitle.append(dropImage);
                    valueElement.append(fieldValueTitle);
                    valueContainer.append(valueElement);
                    fieldContent.append(valueContainer);

                    valueElement.sortable(
                        {
                            receive: function (event, ui) { dropAction(event, ui, $(this)); },
                            start: function (event, ui) {
                                sourceElement = ui.item.parent().attr(""id"");
                            },
                            cancel:"".noSort"",
                            items: '> .drag:not(.noSort)',
                            placeholder: {
                                element: function(currentItem) {
                                    return $(""<div style='background: rgb(255, 251, 198);height: 30px;opacity: 0.7;border-radius: 3px;margin: 7px 0px 7px 25px'><div>"");
                                },
                                update: function(container, p) {
                                    return;
                                }
                            },
                            connectWith:""#savedFields, .fieldValue"",
                            update: function (event, ui) {
                                var item = $(ui.item);
                                var parent = item.parent();
                                var order;
                                var id;
                                if(parent.attr(""id"") == ""savedFields"" || parent.is("".fieldValue"")){
                                    if(parent.attr(""id"") == ""savedFields"") {
                                        $.each(parent.children(), function () {
                                            id = $(this).data(""id"");
                                            order = $(this).index()+1;
                                            customFields[id].order = order;
                                        });
                                    }else {
                                        $.each(parent.children(), function () {
                                            id = $(this).data(""id"");
                                            if(id != undefined){
                                                order = $(this).index();
                                                customFields[id].order = order;
                                            }
                                        });
                                    }
                                    $(""#fieldsHidden"").val(JSON.stringify(customFields));
                                } 
                            }
                        }
                    ).disableSelection();
                        
                }
            });
            adaptDropboxSize();
        }
            
        customFields[id].selected = true;

        if($(droppedOn).is("".fieldValue"")){
            customFields[id].parentid = dropped.parents().filter("".draggable"").first().data(""id"");      //set parent fields
            customFields[id].parentvalueid = $(droppedOn).attr(""id"") != undefined? $(droppedOn).attr(""id"") : -1;
            customFields[id].linked = true;
        }else{
            customFields[id].parentid = null;      //set parent fields
            customFields[id].parentvalueid = null;
            customFields[id].linked = false;
        }
            
        $(""#fieldsHidden"").val(JSON.stringify(customFields));
    }
        
    function close(customField) {
        customField.removeClass(""selected"");
        
        var fields = customField.find("".draggable"").get();        //get inner custom fields
        fields.unshift(customField);                              //add this to inner custom fields
        var clone;
        
        customField.find("".close"").remove() ;
        customField.find("".minimize"").remove() ;
        
        
        $.each(fields.reverse(), function () {
            var id = $(this).data(""id"");
            clone = $(""<div></div>"");
            clone.addClass(""draggable drag "");
            clone.attr(""data-id"",$(this).data(""id""));

            clone.append($(this).find("".titleBar""));                 //Clone & remove
            
            var fieldContent = $(""<div></div>"");
            fieldContent.addClass(""fieldContent"");
            clone.append(fieldContent);
            
            $(this).remove();
            $(""#customFieldList"").append(clone);
            
            customFields[id].selected = false;                           //set selected
            customFields[id].required = false;
            customFields[id].requiredOnClosing = false;
            customFields[id].agentsOnly = false;
            customFields[id].parentid = null;
            customFields[id].parentvalueid = null;
            customFields[id].collapsed = false;
            customFields[id].linked = false;
        });
        adaptDropboxSize();
        $(""#fieldsHidden"").val(JSON.stringify(customFields));
    }
    
    function minimize(field) {
        var id = field.data(""id"");
        var fieldContent = field.find("".fieldContent"");
        fieldContent.toggle();
        if(fieldContent.is("":visible"")) {
            customFields[id].collapsed = false;
        }else {
            customFields[id].collapsed = true;
        }
        $(""#fieldsHidden"").val(JSON.stringify(customFields));
    }
    
    function collapseAll() {
        if(allCollapsed) {
            $.each($("".selected""), function () {
                var id = $(this).data(""id"");
                var fieldContent = $(this).find("".fieldContent"");
                fieldContent.show();
                customFields[id].collapsed = false;
                allCollapsed = false;
                $(""#collapseAll"").attr(""src"",""" + LS.General.PathPrefix() + @"images/collapse_all.png"");
            });
        }else {
            $.each($("".selected""), function () {
                var id = $(this).data(""id"");
                var fieldContent = $(this).find("".fieldContent"");
                fieldContent.hide();
                customFields[id].collapsed = true;
                allCollapsed = true;
                $(""#collapseAll"").attr(""src"",""" + LS.General.PathPrefix() + @"images/expand_all.png"");
            });
        }
        
        $(""#fieldsHidden"").val(JSON.stringify(customFields));
    }

    function adaptDropboxSize() {
        var maxNestCount = countNesting($(""#savedFields""), 0);
        var widthMultiplier = Math.floor(maxNestCount / 6) + 1;
        $(""#savedFields"").css(""width"", 700 * widthMultiplier + ""px"");
    }

    function countNesting(selector, count) {
        var highestNestCount = count;
        $.each(selector.find("".selected""),
            function() {
                var counter = count + 1;
                var childNests = countNesting($(this), counter);
                if (childNests > highestNestCount) highestNestCount = childNests;
            });
        return highestNestCount;
    }

    $(document).on(""change"","".req[type='checkbox']"",function () {
        var field = $(this).parents().filter("".draggable"").first();
        var id = field.data(""id"");
        customFields[id].required = $(this).is("":checked""); 
        $(""#fieldsHidden"").val(JSON.stringify(customFields));
    });
    
    $(document).on(""change"","".requiredOnClosing[type='checkbox']"", function () {
        var field = $(this).parents().filter("".draggable"").first();
        var id = field.data(""id"");
        customFields[id].requiredOnClosing = $(this).is("":checked""); 
        $(""#fieldsHidden"").val(JSON.stringify(customFields));
    });
    
    $(document).on(""change"", "".agentsOnly[type='checkbox']"", function () {
        var field = $(this).parents().filter("".draggable"").first();
        var id = field.data(""id"");
        customFields[id].agentsOnly = $(this).is("":checked""); 
        $(""#fieldsHidden"").val(JSON.stringify(customFields));
    });
    
</script>
");
            // adaptDropboxSize widens #savedFields in 700 px steps: floor(depth / 6) + 1 gives 700
            // px up to depth 5, 1400 px at depth 6 and 2100 px at depth 12. countNesting finds the
            // depth by recursing into each .selected descendant with the count plus one.
            // executeCommands already ran inside the body, so the method only returns here.
            return;
        }

        // The editor height is the window height minus 310, capped at 420: a 900 px window gives
        // 420, and a 600 px window gives 290. createCLeditor receives a fixed width of 890. On a
        // postback this branch writes nothing.
        if (Request["action"] == "changetemplatetext" && !IsPostBack)
        {
            // Clicking the link of an existing file appends '|||' plus its data-name to
            // #filestodelete and removes its entry. Two clicks give "|||a.pdf|||b.png", always
            // with a leading separator. The entries from #currentfiles are moved into
            // #templatefiles_list after MultiFile is applied to #templatefiles.
            Response.Write(@"
    <style type=""text/css"">
        .cleditorPopup 
        {
            z-index: 101;   
        }
        .MultiFile-title 
        {
            float: left;
        }
        #frmchangetemplatetext .MultiFile-remove, #frmchangetemplatetext .ExistingFile a
        {
            color: #0084B4;
        }
        #frmchangetemplatetext .MultiFile-remove:hover, #frmchangetemplatetext .ExistingFile a:hover
        {
            color: #FF6600;
        }
        #templatefiles_list 
        {
            margin-top: 5px;
        }
        .MultiFile-label {
            float: left;
            margin-top: 5px;
        }
        .MultiFile-label a
        {
            margin-top: 4px;
        }
        
        #DialogLoader 
        {
            overflow-y: auto;
        }
    </style>
    <script nonce=""" + HttpUtility.HtmlEncode(WS.SecurityHeaders.ContentSecurityPolicyNonce()) + @""" type=""text/javascript"">
        $(document).ready(function () {
            window.inlineattachmentteller = 0;
            var editorHeight = parseInt($(window).height()) - 310;
            if (editorHeight > 420) editorHeight = 420;
            createCLeditor('templatetext', 'templatefiles_wrap_list', 'inlineattachments', 890, editorHeight);

            $(document).off('click', '#ButtonBrowseOverlap');
            $(document).on('click', '#ButtonBrowseOverlap', function (e) {
                e.preventDefault();
                $(this).parent().find('.MultiFile-wrap input').each(function () {
                    if ($(this).attr('id').indexOf('templateattachment') == -1 && $(this).attr('id').indexOf('inlineattachment') == -1 && $(this).attr('style') == undefined || $(this).attr('style').indexOf('-3000px') == -1) $(this).trigger('click');
                });
            });
            
            $('#templatefiles').MultiFile();
            $('#currentfiles li').each(function () {
                $('#templatefiles_list').append($(this).find('div'));
            });

            $(document).on('click', '.ExistingFile a', function (e) {
                e.preventDefault();
                $('#filestodelete').val($('#filestodelete').val() + '|||' + $(this).parent().attr('data-name'));
                $(this).parent().remove();
            });

            $("".infoIcon"").tooltip();

            $('#dropzonetemplatetext').css('z-index', '1');
        });

        
    </script>
    ");
            // All of the template script is inside its ready handler, so it runs after the whole
            // response has been parsed.
            executeCommands();
            // Returning here keeps addtemplate and the later checks from running.
            return;
        }

        // This is the new-template version of the editor dialog. It has no list of current files
        // and no deletion handler, since no existing files belong to a template that is not saved
        // yet.
        if (Request["action"] == "addtemplate" && !IsPostBack)
        {
            // The editor height is the window height minus 280, capped at 450: a 700 px window
            // gives 420, and an 800 px window gives 450. The inline-attachment counter starts at
            // 0, and MultiFile, tooltips and the drop zone z-index of 1 are set up as in
            // changetemplatetext.
            Response.Write(@"
    <style type=""text/css"">
        .cleditorPopup 
        {
            z-index: 101;   
        }
        .MultiFile-title 
        {
            float: left; 
        }
        #addtemplatefrm .MultiFile-remove 
        {
            color: #0084B4;
        }
        #addtemplatefrm .MultiFile-remove:hover
        {
            color: #FF6600;
        }
        .MultiFile-label {
            float: left;
            margin-top: 5px;
        }
        .MultiFile-label a
        {
            margin-top: 4px;
        }
        #DialogLoader 
        {
            overflow-y: auto;
        }
    </style>
    <script nonce=""" + HttpUtility.HtmlEncode(WS.SecurityHeaders.ContentSecurityPolicyNonce()) + @""" type=""text/javascript"">
        $(document).ready(function () {
            window.inlineattachmentteller = 0;
            var editorHeight = parseInt($(window).height()) - 280;
            if (editorHeight > 450) editorHeight = 450;
            createCLeditor('templatetext', 'templatefiles_wrap_list', 'inlineattachments', 890, editorHeight);
            window.inlineattachmentteller = 0;
            
            $(document).off('click', '#ButtonBrowseOverlap');
            $(document).on('click', '#ButtonBrowseOverlap', function (e) {
                e.preventDefault();
                $(this).parent().find('.MultiFile-wrap input').each(function () {
                    if ($(this).attr('id').indexOf('templateattachment') == -1 && $(this).attr('id').indexOf('inlineattachment') == -1 && $(this).attr('style') == undefined || $(this).attr('style').indexOf('-3000px') == -1) $(this).trigger('click');
                });
            });
            
            $('#templatefiles').MultiFile();

            $("".infoIcon"").tooltip();

            $('#dropzonetemplatetext').css('z-index', '1');
        });

        
    </script>
    ");
            // The editor setup waits for document ready, so the textarea it targets can come from
            // this call.
            executeCommands();
            // Ends the request before the addvalues check.
            return;
        }

        // This branch adds values to an existing field; the field type is read from #type rather
        // than chosen in the dialog.
        if (Request["action"] == "addvalues" && !IsPostBack)
        {
            // New value rows are numbered like those in addcustomfield, from the row count before
            // the append plus one, and #nroffields gets the new count. Their swatches start hidden
            // and are shown only while #type is '10'. Each append triggers a change on #fieldType.
            // Checking #commadelimited shows #delimitedfieldinput and hides #manualfieldinput, and
            // unchecking it does the reverse.
            Response.Write(@"
    <style type=""text/css"">
        #fieldType option {
            padding-left: 4px;
        }
        .customfieldcolorselects
        {
            float: left;
            width: 17px;
            height: 17px;
            box-shadow: 2px 2px 5px #AAAAAA;
            cursor: pointer;
            border: solid 1px #ffffff;
            border-radius: 5px;
        }
        .customfieldcolorselects:hover
        {
            border: solid 1px highlight;
        }
        .customfieldcolorselects div
        {
            float: left;
            width: 14px;
            height: 14px;
            cursor: pointer;
            margin-left: 1px;
            margin-top: 1px;
        }
    </style>
    <script nonce=""" + HttpUtility.HtmlEncode(WS.SecurityHeaders.ContentSecurityPolicyNonce()) + @""" type=""text/javascript"">
        $(document).ready(function () {
            if ($('#type').val() == '10') $('.customfieldcolorselects').show();
            window.dialogOpen = true;
        });
        $(document).off('click', '#addvaluefield');
        $(document).on('click', '#addvaluefield', function (e) {
            e.preventDefault();
            var value = '<tr class=""addcustomvalues""><td><div class=""customfieldcolorselects"" style=""margin-top: -6px; display:none;float:right;"">';
            value += '<input type=""hidden"" class=""colors"" id=""color' + ($('#valuestable tr').length + 1) + '"" name=""color' + ($('#valuestable tr').length + 1) + '""/><input type=""hidden"" class=""colors2"" id=""color2' + ($('#valuestable tr').length + 1) + '"" name=""color2' + ($('#valuestable tr').length + 1) + '""/>';
            value += '<img alt="""" src=""" + LS.General.PathPrefix() + @"images/dynamic/FFFFFF.png"" width=""16"" height=""16""/></div></td><td><input style=""width: 160px;"" type=""text"" id=""Text1"" class=""nospecialsigns"" name=""val' + ($('#valuestable tr').length + 1) + '""/></td></tr>';
            $('#valuestable').append(value);
            $('#nroffields').val($('#valuestable tr').length);
            $('#fieldType').trigger('change');
            if ($('#type').val() == '10') $('.customfieldcolorselects').show();
        });
        $(document).on('change', '#commadelimited', function () {
            if ($(this).prop('checked')) {
                $('#delimitedfieldinput').show();
                $('#manualfieldinput').hide();
            }
            else {
                $('#delimitedfieldinput').hide();
                $('#manualfieldinput').show();
            }
        });

        $(document).on('click', '.customfieldcolorselects', function (e) {
            e.preventDefault();
            e.stopPropagation();

            color2 = '#FFFFFF';
            customcol = $(this);
            var top = $(this).offset().top - $(document).scrollTop() + 8;
            var left = $(this).offset().left - $(document).scrollLeft() + 20;

            $('#metrocolorselect').css({ 'top': top + 'px', 'left': left + 'px' });
            $('#metrocolorselect').css({ 'z-index': '9999' });
            $('#metrocolorselect').attr('rel', $(this).parent().parent().attr('data-fvid'));
            $('#metrocolorselect').show();
        });

        $(window).scroll(function () {
            $('#metrocolorselect').hide();
        });

        $(document).on('click', '#metrocolorselect ul li', function (e) {
            e.stopPropagation();
            color = $(this).attr('data-color');
            color2 = $(this).attr('data-color2');
            $(customcol).parent().parent().find('.colors2').val(color2);
            $(customcol).parent().parent().find('.colors').val(color);
            //$.post('" + LS.General.PathPrefix() + @"configuration/TicketContent/TicketContentActions.aspx?action=setcustomfieldcolor', { id: $('#metrocolorselect').attr('rel'), color: $(this).attr('data-color'), color2: $(this).attr('data-color2') });
            customcol.find('img').attr('src', '" + LS.General.PathPrefix() + @"images/dynamic/' + $(this).attr('data-color2').replace('#', '') + '.png');
            /*customcol.css({ 'background-color': $(this).attr('data-color') });
            customcol.find('div').css({ 'background-color': $(this).attr('data-color2') });*/
            $('#metrocolorselect').hide();
        });

        $(document).on('click', function (e) {
            if (!$(this).hasClass('customfieldcolorselects') && $(this).parent().parent().attr('id') != 'metrocolorselect') $('#metrocolorselect').hide();
        });
    </script>
    ");
            // The swatch menu works as in addcustomfield. It stores data-color and data-color2 in
            // the row's hidden inputs and sets the image to images/dynamic/ plus data-color2
            // without the #.
            executeCommands();
            // Returning keeps the deltickettype branch from also running.
            return;
        }

        // On a postback this branch writes nothing.
        if (Request["action"] == "deltickettype" && !IsPostBack)
        {
            // On ready the first button in .ui-dialog-buttonset is disabled and given
            // ui-state-disabled. Clicking a #replacementTypesTbl row writes its data-id into
            // #newid, moves selectedrow to that row and enables the button again. So the first
            // dialog button stays unusable until a replacement type has been picked.
            Response.Write(@"
<style type=""text/css"">
     #replacementTypesTbl {
         border-collapse: collapse;
     }
     #replacementTypesTbl tr 
     {
         cursor: pointer;
         border-radius: 3px;
     }
     #deltickettypefrm ul ul label {
        border: solid 1px transparent;
        float: none;
        padding: 3px;
     }
     #deltickettypefrm ul ul label.verror {
         border: dotted 1px #ff0000;
     }
</style>
<script nonce=""" + HttpUtility.HtmlEncode(WS.SecurityHeaders.ContentSecurityPolicyNonce()) + @""" type=""text/javascript"">
    $(document).ready(function() {
        $("".ui-dialog-buttonset"").children().first().addClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset"").children().first(""button"").prop(""disabled"", true);
    });

    $(document).off('click', '#replacementTypesTbl tr');
    $(document).on('click', '#replacementTypesTbl tr', function (e) {
        $('#replacementTypesTbl tr').removeClass('selectedrow');
        $('#newid').val($(this).attr('data-id'));
        $(this).addClass('selectedrow');
        $("".ui-dialog-buttonset"").children().first().removeClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset"").children().first(""button"").prop(""disabled"", false);
    });
</script>
    ");
            // The row handler is delegated to document, so rows added by this call get it as well.
            executeCommands();
            // Ends the request for the type-deletion dialog.
            return;
        }

        // This branch writes no styles or scripts of its own.
        if (Request["action"] == "addtemplatecategory" && !IsPostBack)
        {
            // Everything this action outputs comes from this call.
            executeCommands();
            // Returning keeps the getcategory check from running.
            return;
        }

        // A missing id reads as null, which is not equal to the empty string, so only an
        // explicitly empty id skips this branch.
        if (Request["action"] == "getcategory" && Request["id"] != "" && !IsPostBack)
        {
            // The column definitions target indexes 3, 4 and 5, which are the attachment, edit and
            // translate columns in the header written below. Column 3 shows the paperclip only
            // when its cell data is '1'. Column 5 builds its link's data-id from full[1], the
            // hidden templateid cell. The entry MakeConfigtablesArray returns under "tbltemplates"
            // is stored in window.tables.
            Response.Write(@"
    <script nonce=""" + HttpUtility.HtmlEncode(WS.SecurityHeaders.ContentSecurityPolicyNonce()) + @""" type=""text/javascript"">
        window.tables[""tbltemplates""] = MakeConfigtablesArray(""#tbltemplates"", ""TicketContentActions.aspx"", {
            ""aoColumnDefs"":
                [
                    {
                        ""aTargets"": [3],
                        ""mData"": """",
                        ""mRender"": function (data, type, full) {
                            return data == '1' ? '<img src=""" + LS.General.PathPrefix() + @"images/icon-paperclip.png""/>' : '';
                        }
                    },
                    {
                        ""aTargets"": [4],
                        ""mData"": """",
                        ""mRender"": function (data, type, full) {
                            return '<a href=""" + LS.General.PathPrefix() + @"configuration/TicketContent/TicketContentActions.aspx?action=changetemplatetext"" class=""changetemplate""><img src=""" + LS.General.PathPrefix() + @"images/edit.png"" /></a>';
                        }
                    },
                    {
                        ""aTargets"": [5],
                        ""mData"": """",
                        ""mRender"": function (data, type, full) {
                            return '<a href=""#"" class=""altertextlanguages"" data-type=""template"" data-id=""' + full[1] + '""><img alt=""lang"" src=""" + LS.General.PathPrefix() + @"images/translate.png"" /></a>';
                        }
                    }
                ]
        })[""tbltemplates""];
    </script>
    <style type=""text/css"">
        .ui-dialog .ui-dialog-content {
            overflow: hidden;
        }
      
    </style>
    ");
            // Templates of the requested category are fetched by name ascending, with the id
            // passed as a parameter instead of being concatenated into the SQL.
            DataTable dsTemplates =
                DB.ExecuteDataset("SELECT * FROM htbltemplates WHERE categoryid=@p1 ORDER BY name ASC", DB.NewDBParameter("@p1", Request["id"]));
            // The id is HTML-encoded into the cid of the Add Template link. The header has seven
            // columns: a lock icon, a hidden dummy, then Name and four 16 px columns.
            Response.Write(@"     
    <a href=""" + LS.General.PathPrefix() + @"configuration/TicketContent/TicketContentActions.aspx?action=addtemplate&cid="+ HttpUtility.HtmlEncode(Request["id"])+ @""" rel=""tbltemplates"" class=""btn AddForm"" title=""Add Template""><img src=""" + LS.General.PathPrefix() + @"images/plus.png"" width=""10"" height=""10"" style=""padding-top:2px""/>&nbsp;Add Template</a>
    <br /><br/>
    <table id=""tbltemplates"" cellspacing=""0"" cellpadding=""0"" class=""configtable"">
        <thead>
            <tr>
                <th class=""lock"">&nbsp;</th>
                <th class=""dummy"">&nbsp;</th>
                <th>Name</th>
                <th width=""16""></th>
                <th width=""16""></th>
                <th width=""16""></th>
                <th width=""16""></th>
            </tr>
        </thead>
        <tbody>
            ");
            // Each template produces one row, and its attachment cell is checked against the
            // template folder separately.
            foreach (DataRow dr in dsTemplates.Rows)
            {
                // The empty default means a missing template folder leaves every attachment cell
                // empty.
                var sysfiles = new System.IO.FileInfo[] { };
                // The folder path is computed twice, once for the existence check and once for the
                // DirectoryInfo.
                if (System.IO.Directory.Exists(FolderMethods.GetPath(LSFolder.Templates)))
                {
                    System.IO.DirectoryInfo temppath = new System.IO.DirectoryInfo(FolderMethods.GetPath(LSFolder.Templates));
                    // The pattern is templateid plus "_*": template 12 matches 12_report.pdf but
                    // not 123_x.pdf, because the underscore must directly follow the id.
                    sysfiles = temppath.GetFiles(dr["templateid"] + "_*");
                }
                // Any match writes "1" into the attachments cell, which is the value the column 3
                // renderer turns into a paperclip. Every field value is HTML-encoded, and the axis
                // attributes label each cell with its column name.
                Response.Write(@"
                <tr>
                    <td><img src=""" + LS.General.PathPrefix() + @"images/card-export.png"" width=""16"" height=""16"" /></td>
                    <td axis=""templateid"" class=""dummy lock"">" + HttpUtility.HtmlEncode(dr["templateid"].ToString()) + @"</td>
                    <td axis=""name"" style=""border-right: none;"">" + HttpUtility.HtmlEncode(dr["name"].ToString()) + @"</td>
                    <td axis=""attachments"" class=""lock"">" + ((sysfiles.Any()) ? "1" : "") + @"</td>
                    <td><a href=""" + LS.General.PathPrefix() + @"configuration/TicketContent/TicketContentActions.aspx?action=changetemplatetext"" class=""changetemplate""><img src=""" + LS.General.PathPrefix() + @"images/edit.png"" width=""16"" height=""16""/></a></td>
                    <td class=""lock""><a href=""#"" class=""altertextlanguages"" data-type=""template"" data-id=""" + HttpUtility.HtmlEncode(dr["templateid"]) + @"""><img alt=""lang"" src=""" + LS.General.PathPrefix() + @"images/translate.png"" width=""16"" height=""16""/></a></td>
                    <td><a href=""" + LS.General.PathPrefix() + @"configuration/TicketContent/TicketContentActions.aspx"" rel=""deltemplate"" class=""table-action-deletelink""><img src=""" + LS.General.PathPrefix() + @"images/delete16.png"" width=""16"" height=""16""/></a></td>
                </tr>
            ");
            }
            // A trailing row with class dummy and empty cells follows the data rows.
            Response.Write(@"
                <tr class=""dummy"">
                    <td><img src=""" + LS.General.PathPrefix() + @"images/card-export.png"" width=""16"" height=""16"" /></td>
                    <td axis=""templateid"" class=""dummy lock""></td>
                    <td axis=""name"" style=""border-right: none;""></td>
                    <td axis=""attachments"" class=""lock""></td>
                    <td><a href=""" + LS.General.PathPrefix() + @"configuration/TicketContent/TicketContentActions.aspx?action=changetemplatetext"" class=""changetemplate""><img src=""" + LS.General.PathPrefix() + @"images/edit.png"" width=""16"" height=""16""/></a></td>
                    <td class=""lock"">
                    <td><a href=""" + LS.General.PathPrefix() + @"configuration/TicketContent/TicketContentActions.aspx"" rel=""deltemplate"" class=""table-action-deletelink""><img src=""" + LS.General.PathPrefix() + @"images/delete16.png"" width=""16"" height=""16""/></a></td>
                </tr>
        </tbody>
    </table>
  ");
            // Returning ends the category listing before the getCustomFields check.
            return;
        }

        // This branch has no IsPostBack condition, so it also answers postbacks with this action.
        if (Request["action"] == "getCustomFields")
        {
            // The table's data-ctsecret attribute carries the current user's ConfigTableSecret,
            // HTML-encoded. Its nine header columns match the nine cells written per row below.
            Response.Write(@"
    <a href=""" + LS.General.PathPrefix() + @"configuration/TicketContent/TicketContentActions.aspx?action=addcustomfield"" rel=""tblcustomfields"" class=""btn AddForm addcustomfield"" title=""Add Custom Field""><img src=""" + LS.General.PathPrefix() + @"images/plus.png"" width=""10"" height=""10"" style=""padding-top:2px""/>&nbsp;Add Custom Field</a>
                &nbsp;<a href=""#"" data-expanded=""0"" id=""expandcustomvalues"" class=""btn""><img width=""9"" height=""9"" style=""padding-top:1px;"" src=""" + LS.General.PathPrefix() + @"images/expand.gif"">&nbsp;Expand all values</a>
                <img align=""absmiddle"" class=""infoImageBalloon"" style=""cursor: help;"" src=""" + LS.General.PathPrefix() + @"images/unknown16.png"" width=""16"" height=""16"" rel=""1Custom fields are used to add more information depending on the ticket type. When using a combobox or radio buttons it is even possible to display even more custom fields, depending on the selected value. <br/><br/>A color combobox will do the same as a regular combobox but will also make it possible to give a color to all or specific values, making it easier to distinguish between similar issues. ""/>
                <br/>
                <br/>
                <table id=""tblcustomfields"" cellspacing=""0"" cellpadding=""0"" class=""configtable"" data-ctsecret=""" + HttpUtility.HtmlEncode(LS.User.Current().ConfigTableSecret) + @""">
                    <thead>
                        <tr>
                            <th width=""16"">&nbsp;</th>
                            <th class=""dummy"">&nbsp;</th>
                            <th>Name (label)</th>
                            <th width=""115"">Info (what is this?)</th>
                            <th width=""105"">Type</th>
                            <th width=""35"">Used</th>
                            <th width=""455"">Values</th>
                            <th width=""16"">&nbsp;</th>
                            <th width=""16""></th>
                        </tr>
                    </thead>
                    <tbody>
                     ");
            // Each row of DsCustomFields produces one table row with its type select, used flag,
            // value list and action links.
            foreach (DataRow dr in DsCustomFields.Rows)
            {
                // The field named OLD_TICKET_ID gets the customfields2 icon, locked name, label
                // and type cells, the text Numeric instead of a type select, and no translate or
                // delete link. For every other field a type select is built from CustomFieldTypes.
                // Show values appears only for types 4, 5, 10 and 12; every other type shows "No
                // values needed."
                Response.Write(@"
                            <tr>
                                <td><img src=""" + LS.General.PathPrefix() + @"images/customfields" + (dr["name"].ToString() == "OLD_TICKET_ID" ? "2" : "") + ".png\" width=\"16\" height=\"16\" /></td>" +
                @"
                                <td axis=""fieldid"" class=""dummy lock"">" + HttpUtility.HtmlEncode(dr["fieldid"].ToString()) + @"</td>
                                <td axis=""name"" " + ((dr["name"].ToString() == "OLD_TICKET_ID") ? "class=\"lock\"" : "") + ">" + HttpUtility.HtmlEncode(dr["name"].ToString()) + @"</td>
                                <td axis=""labeltext"" " + ((dr["name"].ToString() == "OLD_TICKET_ID") ? "class=\"lock\"" : "") + ">" + HttpUtility.HtmlEncode(dr["labeltext"].ToString()) + @"</td>
                                <td  " + ((dr["name"].ToString() == "OLD_TICKET_ID") ? "class=\"lock\"" : "") + @">
                                    " + (dr["name"].ToString() == "OLD_TICKET_ID" ? @"
                                        Numeric
                                    " : @"
                                        <select class=""customtypeselect"" title=""type"" name=""type"" style=""font-size:11px;"">
                                            " + _foreach(CustomFieldTypes, custom =>
                {
                    // An option is marked selected when the row's type equals its typeid; both
                    // sides are cast to int, so both columns must unbox as int.
                    return @"
                                                <option value=""" + HttpUtility.HtmlEncode(custom["typeid"]) + @""" " + ((((int)dr["type"]) == ((int)custom["typeid"])) ? " selected='selected'" : "") + @">" + HttpUtility.HtmlEncode(custom["typename"]) + @"</option>
                                            ";
                }) + @"
                                        </select>
                                    ") + @"
                                </td>
                                <td class=""lock"">" + (((int)dr["linkcount"]) > 0 ? "Yes" : "No") + @"</td>
                                <td class=""lock""  " + ((dr["name"].ToString() == "OLD_TICKET_ID") ? "class=\"lock\"" : "") + @">
                                    <a href=""#"" class=""showdetails"" " + ((((int)dr["type"]) == 4 || (int)dr["type"] == 5 || (int)dr["type"] == 10 || (int)dr["type"] == 12) ? "" : "style=\"display: none;\"") + @"><img src=""" + LS.General.PathPrefix() + @"images/expand.gif"" width=""9"" height=""9"" style=""padding-top:1px;""/>&nbsp;Show values</a>
                                    <span class=""shownovalues"" style=""color: lightgrey; " + ((((int)dr["type"]) == 4 || (int)dr["type"] == 5 || (int)dr["type"] == 10 || (int)dr["type"] == 12) ? "display: none;" : "") + @""">No values needed.</span>
                                    <div style=""display: none;"">
                                        <a href=""#"" class=""btn addvalues"" data-fid=""" + HttpUtility.HtmlEncode(dr["fieldid"].ToString()) + @""" style=""margin-left: 5px; margin-top: 10px; margin-bottom: 5px;""><img src=""" + LS.General.PathPrefix() + @"images/plus.png"" width=""10"" height=""10"" style=""padding-top:2px;""/>&nbsp;Values</a>
                                        " + _foreach(DB.ExecuteDataset("SELECT * FROM htblcustomfieldvalues WHERE fieldid = @p1 AND value NOT LIKE 'Filled In'", DB.NewDBParameter("@p1", dr["fieldid"])), cfv =>
                                        {
                                            // For each field, the values other than 'Filled In'
                                            // are fetched with one query and rendered with their
                                            // fieldvalueid in data-fvid. The swatch is hidden
                                            // unless the field type is 10, and its image is named
                                            // after color2 without the #, the same scheme the
                                            // colour scripts use.
                                            return @"
                                            <div style=""width: 100%;"" data-fvid=""" + HttpUtility.HtmlEncode(cfv["fieldvalueid"]) + @""">
                                                <div class=""lijntje"" style=""position: relative;"">
                                                    <a href=""#"" style=""float: right; margin-right: 10px;"" class=""removevalue""><img src=""../../images/delete16.png"" width=""16"" height=""16""/></a>
                                                    <div class=""customfieldcolorselect"" style=""" + (((int)dr["type"]) != 10 ? "display: none;" : "") + @""">
                                                        <img alt="""" width=""16"" height=""16"" src=""" + LS.General.PathPrefix() + @"images/dynamic/" + HttpUtility.HtmlEncode(cfv["color2"].ToString().Replace("#", "")) + @".png""/>
                                                    </div>
                                                    <span class=""grr editcustomvalue"" title=""" + HttpUtility.HtmlEncode(cfv["value"]) + @""" >" + HttpUtility.HtmlEncode(cfv["value"]) + @"</span>
                                                </div>
                                                
                                            </div>
                                        ";
                                        }) + @"
                                    </div>
                                </td>
                                <td class=""lock"" valign=""top"">
                                     " + ((dr["name"].ToString() != "OLD_TICKET_ID") ? @"
                                        <a href=""#"" class=""alteritemlanguages"" data-type=""customfield"" data-id=""" + HttpUtility.HtmlEncode(dr["fieldid"]) + @"""><img alt=""lang"" src=""" + LS.General.PathPrefix() + @"images/translate.png"" width=""16"" height=""16""/></a>
                                    " : "") + @"
                                </td>
                                <td valign=""top"" class=""lock"">
                                    " + ((dr["name"].ToString() != "OLD_TICKET_ID") ? @"
                                        <a href=""#"" class=""delcustomfield""><img src=""" + LS.General.PathPrefix() + @"images/delete16.png"" width=""16"" height=""16""/></a>
                                    " : "") + @"
                                </td>
                            </tr>
                      ");
            }
            // A trailing dummy row with empty cells and only a delete link follows the field rows.
            Response.Write(@"
                            <tr class=""dummy"">
                                <td><img src=""" + LS.General.PathPrefix() + @"images/customfields.png"" width=""16"" height=""16"" width=""16"" height=""16""/></td>
                                <td axis=""fieldid"" class=""dummy lock""></td>
                                <td axis=""name""></td>
                                <td axis=""labeltext""></td>
                                <td></td>
                                <td class=""lock""></td>
                                <td class=""lock""></td>
                                <td class=""lock""  valign=""top""></td>
                                <td  valign=""top""><a href=""#"" class=""delcustomfield""><img src=""" + LS.General.PathPrefix() + @"images/delete16.png"" width=""16"" height=""16""/></a></td>
                            </tr>
                    </tbody>
                </table>
");
            // Returning keeps the addticketsource and later checks from running.
            return;
        }

        // On a postback this branch writes nothing.
        if (Request["action"] == "addticketsource" && !IsPostBack)
        {
            // Unlike the other branches, the LSSlimSelect call on #addsourcefrm #icon is not
            // wrapped in a ready handler, so it runs as soon as the browser executes the script.
            Response.Write(@"
<style type=""text/css"">
    #DialogLoader
    {
        overflow: visible !important;
        height: auto !important;
        max-height: none !important;
        max-width: none !important;
    }
</style>
<script nonce=""" + HttpUtility.HtmlEncode(WS.SecurityHeaders.ContentSecurityPolicyNonce()) + @""" type=""text/javascript"">
    $('#addsourcefrm #icon').LSSlimSelect();
</script>

");
            // The icon select call runs when the script executes, which is before any markup
            // written by this call.
            executeCommands();
            // Ends the request before the source-deletion check.
            return;
        }

        // On a postback this branch writes nothing.
        if (Request["action"] == "delsource" && !IsPostBack)
        {
            // As in the other deletion dialogs, the first dialog button stays disabled until a row
            // is clicked. Here the click writes the row's data-sid into #repl, and the selected
            // row's second cell is drawn with the highlight colour and white text.
            Response.Write(@"
<style type=""text/css"">
    #delsourcefrm #replacementSourceTbl tr 
    {
        cursor: pointer;   
    }
    #delsourcefrm #replacementSourceTbl tr.selected td:nth-child(2)
    {
        background-color: highlight;
        color: #ffffff;
    }
</style>
<script nonce=""" + HttpUtility.HtmlEncode(WS.SecurityHeaders.ContentSecurityPolicyNonce()) + @""" type=""text/javascript"">
    $(document).ready(function () {
        $("".ui-dialog-buttonset"").children().first().addClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset"").children().first(""button"").prop(""disabled"", true);
    });

    $(document).off('click', '#replacementSourceTbl tr');
    $(document).on('click', '#replacementSourceTbl tr', function (e) {
        $('#replacementSourceTbl tr').removeClass('selected');
        $('#repl').val($(this).attr('data-sid'));
        $(this).addClass('selected');
        $("".ui-dialog-buttonset"").children().first().removeClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset"").children().first(""button"").prop(""disabled"", false);
    });
</script>
");
            // The row handler is delegated to document, so rows from this call get it too.
            executeCommands();
            // Returning keeps the ticket-state deletion check from running.
            return;
        }

        // On a postback this branch writes nothing.
        if (Request["action"] == "delticketstate" && !IsPostBack)
        {
            // Clicking a replacement state first restores each previously selected row's text
            // colour from its data-color attribute, then gives the clicked row white text and
            // selectedrow. Its data-id goes into #newid scoped to #delticketstatefrm, and the
            // first dialog button is enabled.
            Response.Write(@"
<style type=""text/css"">
     #replacementStatesTbl {
         border-collapse: collapse;
     }
     #replacementStatesTbl tr 
     {
         cursor: pointer;
         border-radius: 3px;
     }
     #delticketstatefrm ul ul label {
         border: solid 1px transparent;
         float: none;
         padding: 3px;
     }
     #delticketstatefrm ul ul label.verror {
         border: dotted 1px #ff0000;
     }
</style>
<script nonce=""" + HttpUtility.HtmlEncode(WS.SecurityHeaders.ContentSecurityPolicyNonce()) + @""" type=""text/javascript"">
    $(document).ready(function () {
        $("".ui-dialog-buttonset"").children().first().addClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset"").children().first(""button"").prop(""disabled"", true);
    });

    $(document).off('click', '#replacementStatesTbl tr');
    $(document).on('click', '#replacementStatesTbl tr', function (e) {
        $('#replacementStatesTbl tr.selectedrow').each(function () {
            $(this).css('color', $(this).attr('data-color')).removeClass('selectedrow');
        });
        $('#delticketstatefrm #newid').val($(this).attr('data-id'));
        $(this).css('color', '#ffffff').addClass('selectedrow');
        $("".ui-dialog-buttonset"").children().first().removeClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset"").children().first(""button"").prop(""disabled"", false);
    });
</script>
    ");
            // The handler is bound with off then on, so reloading this dialog keeps a single click
            // handler.
            executeCommands();
            // Ends the request before the priority-deletion check.
            return;
        }

        // On a postback this branch writes nothing.
        if (Request["action"] == "delpriority" && !IsPostBack)
        {
            // Same selection logic as for ticket states: data-color restores the old row's text
            // colour, white marks the new one, and data-id goes into #delpriorityfrm #newid before
            // the first dialog button is enabled.
            Response.Write(@"
<style type=""text/css"">
     #replacementPrioritiesTbl {
         border-collapse: collapse;
     }
     #replacementPrioritiesTbl tr 
     {
         cursor: pointer;
         border-radius: 3px;
     }
     #delpriorityfrm ul ul label {
         border: solid 1px transparent;
         float: none;
         padding: 3px;
     }
     #delpriorityfrm ul ul label.verror {
         border: dotted 1px #ff0000;
     }
</style>
<script nonce=""" + HttpUtility.HtmlEncode(WS.SecurityHeaders.ContentSecurityPolicyNonce()) + @""" type=""text/javascript"">
    $(document).ready(function () {
        $("".ui-dialog-buttonset"").children().first().addClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset"").children().first(""button"").prop(""disabled"", true);
    });

    $(document).off('click', '#replacementPrioritiesTbl tr');
    $(document).on('click', '#replacementPrioritiesTbl tr', function (e) {
        $('#replacementPrioritiesTbl tr.selectedrow').each(function () {
            $(this).css('color', $(this).attr('data-color')).removeClass('selectedrow');
        });
        $('#delpriorityfrm #newid').val($(this).attr('data-id'));
        $(this).css('color', '#ffffff').addClass('selectedrow');
        $("".ui-dialog-buttonset"").children().first().removeClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset"").children().first(""button"").prop(""disabled"", false);
    });
</script>
");
            // The delegated handler also covers rows written by this call.
            executeCommands();
            // Returning keeps the team-deletion check from running.
            return;
        }

        // This is the last branch, so the method ends after it with no return needed. On a
        // postback it writes nothing.
        if (Request["action"] == "delteam" && !IsPostBack)
        {
            // Same selection logic again for teams: the data-color text colour is restored on the
            // previous row, and the clicked row's data-id goes into #delteamfrm #newid, which
            // enables the first dialog button.
            Response.Write(@"
<style type=""text/css"">
     #replacementTeamsTbl {
         border-collapse: collapse;
     }
     #replacementTeamsTbl tr 
     {
         cursor: pointer;
         border-radius: 3px;
     }
     #delteamfrm ul ul label {
         border: solid 1px transparent;
         float: none;
         padding: 3px;
     }
     #delteamfrm ul ul label.verror {
         border: dotted 1px #ff0000;
     }
</style>
<script nonce=""" + HttpUtility.HtmlEncode(WS.SecurityHeaders.ContentSecurityPolicyNonce()) + @""" type=""text/javascript"">
    $(document).ready(function () {
        $("".ui-dialog-buttonset"").children().first().addClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset"").children().first(""button"").prop(""disabled"", true);
    });

    $(document).off('click', '#replacementTeamsTbl tr');
    $(document).on('click', '#replacementTeamsTbl tr', function (e) {
        $('#replacementTeamsTbl tr.selectedrow').each(function () {
            $(this).css('color', $(this).attr('data-color')).removeClass('selectedrow');
        });
        $('#delteamfrm #newid').val($(this).attr('data-id'));
        $(this).css('color', '#ffffff').addClass('selectedrow');
        $("".ui-dialog-buttonset"").children().first().removeClass(""ui-state-disabled"");
        $("".ui-dialog-buttonset"").children().first(""button"").prop(""disabled"", false);
    });
</script>
");
            // The team-deletion dialog's own markup follows the style and script written above.
            executeCommands();
        }
    }
}
