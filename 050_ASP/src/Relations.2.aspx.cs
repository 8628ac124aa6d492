/*
 * Renders the current user's asset relations as an HTML table, in a read-only or an editing mode
 * chosen by the Editing flag. Render writes a script block first. It then writes the table when
 * there are relations or editing is on, and the add form only when editing. The relation and type
 * lists are loaded when the page object is built and are read by the row and form writers. In
 * editing mode the emitted script never posts anything itself. It records additions, deletions,
 * dates and comments in hidden inputs whose names match those the row writers emit, and these are
 * submitted with the surrounding form.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;

using LS.Models.Assets;
using LS.Models.Enums;
using LS.Models.Settings;

public partial class User_Relations : System.Web.UI.Page
{
    protected User User;
    /// <summary>
    /// Defaults to false, so unless it is set before rendering, the page draws the read-only view
    /// with no add form and no edit columns.
    /// </summary>
    protected bool Editing;
    /// <summary>
    /// Filled by a field initializer, so the list is fetched once per page instance, before any
    /// lifecycle method runs; an empty list hides the whole table in read-only mode.
    /// </summary>
    protected List<AssetUserRelation> AssetUserRelations = FuncTemp.GetAssetUserRelationsByUser();
    /// <summary>
    /// Only relation types with an id greater than 2 are offered in the add form's dropdown;
    /// existing rows still show whatever type their relation carries, since rows read relation.Type
    /// directly.
    /// </summary>
    protected List<AssetRelationType> RelationTypes = FuncTemp.GetAssetRelationTypes().FindAll((t) => t.RelationTypeId > 2);

    public User_Relations()
    {
        // View state is off for this page; state that must survive a post travels in the hidden
        // inputs written into the markup.
        EnableViewState = false;
    }

    /// <summary>
    /// Overrides rendering without calling base.Render, so only the markup written by these methods
    /// reaches the response; the script's handlers are delegated or run on document ready, so they
    /// still find the table and form written after the script.
    /// </summary>
    protected override void Render(HtmlTextWriter writer)
    {
        writer.Write("\r\n\r\n<script type=\"text/javascript\">\r\n    ");
        if (Editing)
            WriteEditingScript(writer);
        else
            WriteReadOnlyScript(writer);
        writer.Write("\r\n</script>\r\n\r\n");

        // In read-only mode an empty list writes no table at all; when editing, the table is
        // written even if empty, so the add handler has a tbody to append new rows to.
        if (AssetUserRelations.Count > 0 || Editing)
            WriteRelationsTable(writer);

        if (Editing)
            WriteAddRelationForm(writer);
    }

    /// <summary>
    /// Each sortable call sits in its own try/catch, so a missing table or a missing sorttable
    /// script does not stop the other call or the rest of the page script.
    /// </summary>
    private void WriteReadOnlyScript(HtmlTextWriter writer)
    {
        writer.Write(@"
        $(document).ready(function () {
            try { sorttable.makeSortable($(""#assetUserRelations"")[0]); } catch(e){}
            try { sorttable.makeSortable($(""#ticketstable"")[0]); } catch (e) { }    
        });
    ");
    }

    /// <summary>
    /// Emits the client logic for editing. Added rows go into newUserRelations as comma-separated
    /// 'n' + counter + ';' + asset id + ';' + type id entries. Adding asset 42 as type 5 and then
    /// asset 17 as type 3 gives 'n0;42;5,n1;17;3'. Deleted rows append ',' + id to
    /// removeUserRelations, giving a leading comma, e.g. ',123,n0'. New rows use 'n' + counter as
    /// their id, so their inputs are startdaten0, enddaten0 and usercommentsn0, matching the
    /// startdate/enddate/usercomments + id names of server rows.
    /// </summary>
    private void WriteEditingScript(HtmlTextWriter writer)
    {
        // Prefix placed before every image and page URL in the script, both in the asset dialog
        // address and in rows built on the client.
        string path = LS.General.PathPrefix();
        // The user's client-side date format, used for today's default start date and as the
        // dateFormat of pickers opened on date cells. On close a picked value is copied into the
        // cell's hidden startdate/enddate input. On blur the span is restored after 100 ms, so the
        // picker's own handlers run first. Server rows are formatted with DateFormat instead.
        var jsDateFormat = LS.User.Current().JDateFormat;

        // Delete links take the row id from href, or from rel when href is '#' (client-added
        // rows), and flip the 'ne' stripe on every later row to keep alternation. Picking option
        // '0' resets the select to '-1' and opens the asset dialog, whose first added row supplies
        // id, name and icon. Add refuses '-1', defaults an empty start date to today, stripes the
        // new row opposite to the last one, then trims the select back to its two fixed options.
        // Clicking a comment cell overlays a textarea keyed by the delete link's rel; Enter stores
        // it, while scrolling or blur discards it.
        writer.Write(@"
        $(document).ready(function () {

            var newRelationCounter = 0;
            try { sorttable.makeSortable($(""#ticketstable"")[0]); } catch(e){}

            $(document).on('click', '.deleteUserRelation', function (e) {
                e.preventDefault();
                var addID = ($(this).attr('href') != '#') ? $(this).attr('href') : $(this).attr('rel');
                $('#removeUserRelations').val($('#removeUserRelations').val() + ',' + addID);
                $(this).parent().parent().nextAll().each(function () {
                    if ($(this).hasClass('ne')) $(this).removeClass('ne');
                    else $(this).addClass('ne');
                });
                $(this).parent().parent().remove();
            });

            $(document).on('change', '#addUserRelationAssetSelect', function (ee) {
                if ($('#addUserRelationAssetSelect').val() === '0') {
                    $('#addUserRelationAssetSelect').val('-1');
                    StandardAppendDialog('" + path + @"AssetActions.aspx?action=selectasset&type=relation', 'Select asset', function (data) {
                        var dat = JSON.parse(data);
                        if (dat.Error) {
                            CustomAlert(dat.Emsg, ""Error"", ""error"");
                        }
                        else {
                            $('#addUserRelationHiddenAssetIcon').val(dat.AddedRows[0][2]);
                            $('#addUserRelationAssetSelect').prepend('<option value=""' + dat.AddedRows[0][0] + '"">' + dat.AddedRows[0][1] + '<\/option>');
                            $('#addUserRelationAssetSelect').val(dat.AddedRows[0][0]);
                        }
                    }, '900px');
                }
            });

            $(document).on('click', '#addUserRelationButton', function (e) {
                e.preventDefault();

                if ($('#addUserRelationAssetSelect').val() == '-1') CustomAlert('Please select an asset.');
                else {
                    var teller;
                    if ($('#assetUserRelations tbody tr:last-child').hasClass('ne')) teller = 1;
                    else teller = 0;

                    $('#newUserRelations').val($('#newUserRelations').val() + ($('#newUserRelations').val() == '' ? '' : ',') + 'n' + newRelationCounter + ';' + $('#addUserRelationAssetSelect').val() + ';' + $('#addUserRelationTypeSelect').val());

                    var date = $(""#startdate"").val();
                    if (date === '') date = $.datepicker.formatDate('" + jsDateFormat + @"', new Date());

                    var tr = '<tr ' + (((teller++ % 2) == 0) ? 'class=""ne""' : '') + '>';
                    tr += '<td width=""20"" align=""center"" class=""stippel""><img width=""16"" height=""16"" valign=""top"" style=""margin-top:2px"" src=""" + path + @"images/hand-point.png"" title=""This user""/></td>';
                    tr += '<td class=""stippel reldate lef""><div style=""width: 95px;""><span>' + date + '</span><input id=""startdaten' + newRelationCounter + '"" name=""startdaten' + newRelationCounter + '"" type=""hidden"" value=""' + date + '""/></div></td>';
                    tr += '<td class=""stippel reldate lef""><div style=""width: 95px;""><span>' + $('#enddate').val() + '</span><input id=""enddaten' + newRelationCounter + '"" name=""enddaten' + newRelationCounter + '"" type=""hidden"" value=""' + $('#enddate').val() + '""/></div></td>';
                    tr += '<td width=""20"" align=""center"" class=""stippel""><img width=""16"" height=""16"" valign=""top"" style=""margin-top:2px"" src=""" + path + @"images/' + $('#addUserRelationTypeSelect option:selected').data('icon') + '""/><\/td>';
                    tr += '<td align=""left"" class=""lef"" style=""padding-right: 30px;""><p style=""margin-top: 3px; margin-bottom: 1px; white-space: nowrap;"">' + $('#addUserRelationTypeSelect option:selected').text() + '<input name=""usercommentsn' + newRelationCounter + '"" id=""usercommentsn' + newRelationCounter + '"" type=""hidden"" value=""' + $('<div/>').text($('#addUserRelationComments').val()).html().replace(/""/g, '&quot;').replace(/</g, '&lt;').replace(/>/g, '&gt;') + '""><\/p><\/td>';
                    tr += '<td width=""20"" align=""center"" class=""stippel""><img width=""16"" height=""16"" valign=""top"" style=""margin-top:2px"" src=""" + path + @"images/' + $('#addUserRelationHiddenAssetIcon').val() + '""/><\/td>';
                    tr += '<td class=""lef""><div style=""width: 172px; overflow: hidden; text-overflow: ellipsis;""><a style=""white-space: nowrap;"" class=""popup"" rel=""' + $('#addUserRelationAssetSelect').val() + '"" href=""" + path + @"asset.aspx?assetid=' + $('#addUserRelationAssetSelect').val() + '"">' + $('#addUserRelationAssetSelect option:selected').html() + '<\/a><\/div><\/td>';
                    tr += '<td class=""lef changeComment"">' + $('<div/>').text($('#addUserRelationComments').val()).html().replace(/""/g, '&quot;') + '</td>';
                    tr += '<td class=""lef"" style=""white-space: nowrap""><a class=""deleteUserRelation"" href=""#"" rel=""n' + (newRelationCounter++) + '""><img width=""16"" height=""16"" alt="""" src=""" + path + @"images/delete16.png""><\/a><\/td>';
                    tr += '<td class=""lef"">&nbsp;</td>';
                    tr += '<\/tr>';

                    $('#assetUserRelations tbody').append(tr);

                    $('#addUserRelationAssetSelect').val('-1');
                    $('#addUserRelationAssetSelect option').each(function () {
                        if ($(this).val() != '-1' && $(this).val() != '0') $(this).remove();
                    });

                    $('#addUserRelationComments').val('');

                    $('#noUserRelations').css('display', 'none');
                }
            }); 

            var commentsID = 0;
            $(document).on('click', '.changeComment', function(e) {
                if(commentsID != $(this).next().children('a').attr('rel')) {
                    commentsID = $(this).next().children('a').attr('rel');
                    $('#tempInput').remove();
                    $('#yellowlabel').remove();
                    $(this).append('<textarea type=""text"" id=""tempInput"" data-relid=""' + commentsID + '"" style=""position: fixed; top: ' + ($(this).offset().top - parseInt($('html').scrollTop())) + 'px; left: ' + ($(this).offset().left- parseInt($('html').scrollLeft())) + 'px; width: 334px;"" rows=""5"" cols=""20"">' + $.trim($(this).html()) + '</textarea>');
                    $('#tempInput').focus();
                    var tmpStr = $('#tempInput').val();
                    $('#tempInput').val('');
                    $('#tempInput').val(tmpStr);
                    $(this).append('<label id=""yellowlabel"" class=""tooltip"" style=""position: fixed; top: ' + ($(this).offset().top - parseInt($('html').scrollTop()) + 100) + 'px; left: ' + ($(this).offset().left - parseInt($('html').scrollLeft())) + 'px;"">Press \'Enter\' to insert</label>');
                }  
            });

            $(window).scroll(function() {
                $('#tempInput').remove();
                $('#yellowlabel').remove();
                commentsID = 0;
            });

            $(document).on('focusout', '#tempInput', function() {
                $('#tempInput').remove();
                $('#yellowlabel').remove();
                commentsID = 0;
            });
            
            $(document).on('keyup', '#tempInput', function(e) {
                if (e.keyCode == 13) {  
                    e.preventDefault();
                    $('#usercomments' + $(this).data('relid')).val($('#tempInput').val());
                    $(this).parent().html($('<div/>').text($('#tempInput').val()).html());
                }
                commentsID = 0;
            });

            $(document).on('keyup', '#addUserRelationComments', function(e) {
                if(e.keyCode == 13) {
                    e.preventDefault();
                    $('#addUserRelationButton').click();
                }
            });

            $(document).on('focusout', '.reldate .datepicker', function() {
                var focusoutel = $(this);
                setTimeout(function() {
                    if(focusoutel.css('display') != 'none') {
                        if(focusoutel.parent().find('span').length === 0) focusoutel.prev().before('<span>' + focusoutel.prev().val() + '</span>');
                        else {
                            focusoutel.prev().prev().show();
                            focusoutel.prev().prev().html(focusoutel.prev().val());
                        }
                        focusoutel.prev().show();
                        focusoutel.hide();
                    }
                }, 100);
            });
        });
    
        $(document).on('click', '.reldate', function(e) {
            if ($(this).find('.datepicker').length === 0) {
                var oldValue = $(this).find('span') === undefined ? '' : $(this).find('span').html();
                $(this).find('div').append('<input class=""datepicker stylish"" type=""text"" style=""width: 95px;"" value=""' + oldValue + '""/>');
                $("".datepicker"").datepicker({ 
                    dateFormat: '" + jsDateFormat + @"',
                    onClose: function() {
                        $(this).parent().find('input').val($(this).val());
                    },
                    firstDay: '" + LS.User.Current().Firstdayofweek + @"',
                    onSelect: function (dateText, inst) {
                        var value = $(this).val();
                        $(this).parent().append('<span>' + value + '</span>');
                        $(this).attr('data-lastval', $(this).val());
                        $(this).attr('value', $(this).val());
                        $(this).hide();
                    }
                });
            }
            $(this).find('span').remove();
            $(this).find('.datepicker').show();
            $(this).find('.datepicker').datepicker('show');
        });
    ");
    }

    /// <summary>
    /// Writes the header and one row per loaded relation. When editing, the header gains two cells,
    /// for the delete links and a trailing spacer, and the 100% width moves from Comments to that
    /// spacer. This keeps header and row cell counts equal: 8 in read-only mode and 10 when
    /// editing.
    /// </summary>
    private void WriteRelationsTable(HtmlTextWriter writer)
    {
        string path = LS.General.PathPrefix();

        writer.Write(@"
    <div class=""cbar"" style=""margin-left: 0px; margin-bottom: 0px;"">
        <img src=""" + path + @"images/relationalmapping.png"" alt="""" width=""16"" height=""16"" hspace=""1"" align=""absbottom"" />&nbsp;Asset Relations
    </div>
    <table border=""0"" cellpadding=""2"" cellspacing=""0"" id=""assetUserRelations"">
        <thead style=""height: 12px;"">
        <tr class=""sml"">
            <td width=""16"" valign=""middle"" class=""tblcell"" style=""height: 14px;"">
                <div style=""width: 16px;"">&nbsp;</div>
            </td>
            <td valign=""middle"" class=""tblcell"" style=""white-space: nowrap; height: 14px;"">
                <div style=""padding-left: 25px; width: 70px;"">Start Date</div>
            </td>
            <td valign=""middle"" class=""tblcell"" style=""white-space: nowrap; height: 14px; "">
                <div style=""padding-left: 25px; width: 70px;"">End Date</div>
            </td>
            <td width=""16"" valign=""middle"" class=""tblcell"" style=""height: 14px; width: 20px;"">
                <div style=""width: 16px;"">&nbsp;</div>
            </td>
            <td valign=""middle"" class=""tblcell"" style=""white-space: nowrap; height: 14px;"">
                <div style=""padding-left: 25px; width: 128px;"">Type</div>
            </td>
            <td width=""16"" valign=""middle"" class=""tblcell"" style=""height: 14px;"">
                <div style=""width: 16px;"">&nbsp;</div>
            </td>
            <td valign=""middle"" class=""tblcell"" style=""white-space: nowrap; height: 14px; width: 172px;"">
                <div style=""padding-left: 25px; width: 150px;"">Asset</div>
            </td>
            <td valign=""middle"" class=""tblcell"" style=""white-space: nowrap; height: 14px; min-width: 330px; " + (Editing ? "" : "width: 100%;") + @""">Comments</td>
            ");
        if (Editing)
        {
            writer.Write(@"
                <td width=""16"" valign=""middle"" class=""tblcell"" style=""height: 14px; width: 20px;""></td>
                <td valign=""middle"" class=""tblcell"" style=""width: 100%;"">&nbsp;</td>
            ");
        }
        writer.Write(@"
        </tr>
        </thead>
        <tbody>
                    
        ");

        // The first row has index 0 and gets the 'ne' stripe class, then every second row; the
        // client add and delete handlers carry this pattern on from the last row's class.
        int rowIndex = 0;
        foreach (AssetUserRelation relation in AssetUserRelations)
        {
            WriteRelationRow(writer, relation, rowIndex % 2 == 0, path);
            rowIndex++;
        }

        writer.Write(@" 
        </tbody>
    </table>
    <br class=""clear""/>
");
    }

    /// <summary>
    /// Writes one table row with every relation value HTML-encoded. The encoded relationId is
    /// reused in element ids, hidden input names and the delete link, so posted field names carry
    /// the same id the script appends to removeUserRelations.
    /// </summary>
    private void WriteRelationRow(HtmlTextWriter writer, AssetUserRelation relation, bool evenRow, string path)
    {
        // Icon and title share one precedence: a non-empty Ou wins (ou.gif, titled with the Ou);
        // otherwise a set AdObjectId gives user2.png titled with AdGroupName; otherwise
        // hand-point.png with 'This user', the case the client add handler always uses.
        string icon = !string.IsNullOrEmpty(relation.Ou) ? "ou.gif" : relation.AdObjectId.HasValue ? "user2.png" : "hand-point.png";
        string title = !string.IsNullOrEmpty(relation.Ou) ? relation.Ou : relation.AdObjectId.HasValue ? relation.AdGroupName : "This user";
        // Tooltip attribute for editable date and comment cells; an empty string in read-only
        // mode.
        string alterTitle = Editing ? "title=\"click to alter\"" : "";
        string relationId = HttpUtility.HtmlEncode(relation.RelationId);

        writer.Write("\r\n      \r\n            <tr class=\"");
        if (evenRow)
            writer.Write("ne ");
        // The greyRelation class is only applied in read-only mode; editing rows never look
        // greyed.
        if (!Editing && relation.Greyed == true)
            writer.Write("greyRelation");
        writer.Write(@""">
                <td width=""20"" align=""center"" class=""stippel"">
                    
                    <img width=""16"" height=""16"" valign=""top"" style=""margin-top:2px"" src=""" + path + "images/" + HttpUtility.HtmlEncode(icon) + "\" title=\"" + HttpUtility.HtmlEncode(title) + @"""/>
                </td>");

        // Both date cells share one writer; the field names yield hidden inputs such as startdate
        // + id and enddate + id when editing.
        WriteDateCell(writer, relation.StartDate, "startdate", relationId, alterTitle);
        WriteDateCell(writer, relation.EndDate, "enddate", relationId, alterTitle);

        writer.Write(@"
                <td width=""20"" align=""center"" class=""stippel""><img width=""16"" height=""16"" valign=""top"" style=""margin-top:2px"" src=""" + path + "images/" + HttpUtility.HtmlEncode(relation.Type.RelationTypeIcon16) + @"""/></td>
                <td align=""left"" class=""lef"">
                    <p style=""margin-top: 3px; margin-bottom: 1px; white-space: nowrap; padding-right: 30px;"">" + HttpUtility.HtmlEncode(relation.Type.Name) + @"</p>
                    ");
        // Hidden copy of the comment, which the client's Enter handler overwrites by id; it is
        // written only when editing, so read-only pages post no comment fields.
        if (Editing)
            writer.Write("<input id=\"usercomments" + relationId + "\" name=\"usercomments" + relationId + "\" value=\"" + HttpUtility.HtmlEncode(relation.Comments) + "\" type=\"hidden\"/>");

        string assetId = HttpUtility.HtmlEncode(relation.AssetId);
        writer.Write(@"
                </td>
                <td width=""20"" align=""center"" class=""stippel""><img width=""16"" height=""16"" valign=""top"" style=""margin-top:2px;"" src=""" + path + "images/" + HttpUtility.HtmlEncode(relation.AssetTypeIcon16) + @"""/></td>
                <td class=""lef"">
                    <div " + (Editing ? "style=\"width: 172px; overflow: hidden; text-overflow: ellipsis;\"" : "") + @">
                        <a style=""white-space: nowrap;"" class=""popup"" rel=""" + assetId + @""" href=""" + path + "asset.aspx?assetid=" + assetId + "\">" + HttpUtility.HtmlEncode(relation.AssetName) + @"</a>
                    </div>
                </td>
                <td class=""lef" + (Editing ? " changeComment" : "") + "\" " + alterTitle + @">
                    " + HttpUtility.HtmlEncode(relation.Comments) + @"
                </td>
                ");
        // The delete link holds the relation id in both href and rel; the client handler uses href
        // unless it is '#', which only client-added rows have.
        if (Editing)
        {
            writer.Write(@"
                    <td width=""20"" align=""center"" class=""stippel""><a href=""" + relationId + @""" rel=""" + relationId + @""" class=""deleteUserRelation""><img width=""16"" height=""16"" valign=""top"" style=""margin-top:2px;"" src=""" + path + @"images/delete16.png""/></a></td>
                    <td class=""lef"">&nbsp;</td>
                ");
        }
        writer.Write("\r\n            </tr>  \r\n\r\n            ");
    }

    /// <summary>
    /// Writes one date cell. A null date gives an empty span and an empty hidden value; a set date
    /// is formatted with the user's DateFormat. When editing, the hidden input carries exactly the
    /// displayed text, so the value posted is in that format unless a picker replaces it.
    /// </summary>
    private void WriteDateCell(HtmlTextWriter writer, DateTime? date, string fieldName, string relationId, string alterTitle)
    {
        string text = HttpUtility.HtmlEncode(date.HasValue ? date.Value.ToString(LS.User.Current().DateFormat) : "");

        writer.Write(@"
                <td align=""left"" class=""stippel reldate lef"" " + alterTitle + @">
                    <div style=""width: 95px;"">
                        <span>" + text + @"</span>
                        ");
        if (Editing)
            writer.Write("<input id=\"" + fieldName + relationId + "\" name=\"" + fieldName + relationId + "\" type=\"hidden\" value=\"" + text + "\"/>");
        writer.Write("\r\n                    </div>\r\n                </td>");
    }

    /// <summary>
    /// Writes the add form. Each type option has the type id as value and its icon name in
    /// data-icon, which the add handler reads for the new row's type image; the label is
    /// ReverseName, not Name.
    /// </summary>
    private void WriteAddRelationForm(HtmlTextWriter writer)
    {
        writer.Write(@"
    <div id=""addUserRelation"" style=""margin-top: 5px; width: 1000px; margin-bottom: 45px;"">
        <input id=""startdate"" class=""datepicker required stylish"" type=""text"" name=""startdate"" style=""width: 92px; vertical-align: top; margin-left: 24px;""/>
        <input id=""enddate"" class=""datepicker stylish"" type=""text"" name=""enddate"" style=""width: 92px; margin-left: 11px; vertical-align: top;""/>
        <select id=""addUserRelationTypeSelect"" class=""stylish"" style=""margin-right: 16px; width: 160px; font-size: 12px; margin-left: 27px; vertical-align: top;"">
            ");
        foreach (AssetRelationType relationType in RelationTypes)
        {
            writer.Write("\r\n                <option value=\"");
            writer.Write(relationType.RelationTypeId);
            writer.Write("\" data-icon=\"" + HttpUtility.HtmlEncode(relationType.RelationTypeIcon16) + "\">" + HttpUtility.HtmlEncode(relationType.ReverseName) + "</option>\r\n            ");
        }
        // The asset select always starts with two fixed options: '-1' means nothing chosen and
        // blocks Add, and '0' opens the asset dialog. The hidden newUserRelations and
        // removeUserRelations inputs below are the ones the editing script fills.
        writer.Write(@" 
        </select>
        <select id=""addUserRelationAssetSelect"" class=""stylish"" style=""margin-right: 5px; width: 172px; font-size: 12px; margin-left: 5px; vertical-align: top;"">
            <option value=""-1"">None selected</option>
            <option value=""0"">Select asset...</option>
        </select>
        <textarea id=""addUserRelationComments"" cols=""24"" rows=""4"" class=""stylish"" style=""width: 320px;""></textarea>
        <input id=""addUserRelationHiddenAssetIcon"" type=""hidden"" />
        <input id=""newUserRelations"" name=""newUserRelations"" type=""hidden""/>
        <input id=""removeUserRelations"" name=""removeUserRelations"" type=""hidden""/>
        <a id=""addUserRelationButton"" class=""btn"" href=""#"" style=""float: right; margin-top: 5px; margin-right: 15px;"">Add</a>
    </div>
");
    }
}
