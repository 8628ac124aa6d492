/*
 * Serves a fixed client-side JavaScript library as an ASP.NET page that has no markup of its own.
 * FrameworkInitialize marks the response as UTF-8 script, turns off view state and event
 * validation, and sends all rendering to RenderScript through SetRenderMethodDelegate.
 * RenderScript sets a one-week client expiry and writes the whole script in a single Write call.
 * The script turns table elements into jQuery DataTables and makes their cells editable in place.
 * Each edit, checkbox, dropdown, delete or push is posted as a JSON object built from the row's
 * cells, and rows returned by the server are added using a row marked dummy as the template. The
 * only parts that change per request are the strings returned by LS calls and spliced into the
 * literal.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASP
{
/// <summary>
/// Implementing IReadOnlySessionState gives the request read-only session access. ASP.NET then
/// takes no exclusive session lock for it, so loading this script does not serialize with other
/// requests of the same session. Writes to the session made here would not be kept.
/// </summary>
public class js_configtable_js_aspx : System.Web.UI.Page, System.Web.SessionState.IReadOnlySessionState // the generated page class carried the session marker
{
    /// <summary>
    /// ASP.NET calls this early in the page lifecycle, before any rendering. All response settings
    /// are fixed here, so nothing later in the lifecycle has to know that the page emits script
    /// rather than HTML.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        // Runs the inherited setup first, so the settings below are applied on top of it and not
        // overwritten by it.
        base.FrameworkInitialize();
        // Sets the Content-Type header to a script type, so browsers accept the output when it is
        // loaded through a script tag rather than treating it as an HTML document.
        ContentType = "text/javascript";
        // WebName of UTF-8 is "utf-8". Setting it here keeps the charset in the header and the
        // encoding of the written text the same, so non-ASCII characters in the spliced strings
        // survive the trip.
        ResponseEncoding = System.Text.Encoding.UTF8.WebName;
        // With view state off, no serialized state is produced or expected for a response that is
        // plain script.
        EnableViewState = false;
        // Event validation data only matters for postbacks from rendered form controls, and this
        // output contains none.
        EnableEventValidation = false;
        // Page.InitializeCulture is the hook for setting the thread culture and UI culture. It
        // runs here, before rendering, so the culture-dependent calls made while the script text
        // is built see whatever culture it establishes.
        InitializeCulture();
        // After this call, rendering the page's children invokes RenderScript instead of rendering
        // a control tree, so the response body is exactly what RenderScript writes.
        SetRenderMethodDelegate(RenderScript);
        // Enables request validation for the form, query string and cookie collections. Checking
        // happens when those collections are first read, and dangerous-looking input then throws
        // HttpRequestValidationException rather than returning the value.
        Request.ValidateInput();
    }

    /// <summary>
    /// Matches the RenderMethod delegate signature of HtmlTextWriter and Control, which is why it
    /// can be passed to SetRenderMethodDelegate. The output is one script that defines global
    /// functions and registers sort types. Every function works on tables located by element id.
    /// MakeConfigtablesArray calls Configtable for each matched table and stores the result under
    /// the table id. The add-form, push and delete handlers later look tables up through
    /// window.tables[id], so the caller has to assign the returned array to window.tables before
    /// those handlers fire.
    /// </summary>
    private void RenderScript(HtmlTextWriter writer, Control container)
    {
        // Response.Expires is in minutes, so 10080 / 60 / 24 = 7 days. Browsers may reuse a cached
        // copy for a week, which means changes to the script or to the LS-derived strings can
        // reach clients only after that copy expires.
        Response.Expires = 10080;
        // In this verbatim literal each doubled quote is written out as a single quote character.
        // The literal is interrupted only where LS results are concatenated in, and those calls
        // run on every request. Inside the script, Configtable picks a sort type for each column
        // from the matching cell of the first body row. A cell holding a select gets
        // dropdown-allformat, text matching the date pattern gets date-allformat, and anything
        // else keeps the default. For date-allformat, parseDate splits the text into day, month
        // and year parts and joins them as year, month, day into one number, so numeric order
        // follows calendar order. AddtoTable pads each returned row with cells cloned from the
        // dummy row before adding it. Both Configtable and Delete treat a table with one remaining
        // row as empty and hide it.
        writer.Write(
        @"
/*
    * return = array dataTable[table.id]
    * EDITABLE
        action = table.id || CHK+table.id || SELECT+table.id
        POST object =   -table>td where title isset =>td.title:value
                        -checkbox.title:1|0

    * DELETE LINK ->    .table-action-deletelink
                        action = this.rel

    * PUSH LINK -> .table-action-push
                    add to table = this.rel
                    actionsrc = this.href


    * ADDFORM ->    src = dialog-formsrc, 
                    title = dialog-title, 
                    this.rel = table-id
*/
Array.prototype.remove = function () {
    var what, a = arguments, L = a.length, ax;
    while (L && this.length) {
        what = a[--L];
        while ((ax = this.indexOf(what)) != -1) {
            this.splice(ax, 1);
        }
    }
    return this;
};
//FIX IE5-6-7
if (!Array.prototype.indexOf) {
    Array.prototype.indexOf = function (what, i) {
        i = i || 0;
        var L = this.length;
        while (i < L) {
            if (this[i] === what) return i;
            ++i;
        }
        return -1;
    };
}

function MakeConfigtablesArray(selector, actionsrc, options, pushdelete, callback, functions, customoptions) {
var tables = new Array();
    //make DataTables + push to array
    $(selector).each(function (key, value) {
        //push array
        var id = $(value).attr(""id"");
        var tbl = Configtable(id, actionsrc, options, pushdelete, callback, functions, customoptions);
        tbl.actionsrc = actionsrc;
        tbl.id = id;
        tables[id] = tbl;
        $(value).find('select').each(function() {
            $(this).attr('data-prev', $(this).val());
        });
    });

    //Add form links
    //Get buttons by rel
    $(selector).each(function(){
        var tableID = $(this).attr(""id"");
        $("".AddForm[rel="" + tableID + ""]"").each(function(){
            $(this).off(""click"");
            $(this).on('click', function (event) {
                event.preventDefault();
                var src = this.href;
                var title = this.title;
                var tableid = this.rel;
                //Show standard dialog
                if (tableid.indexOf(""configTbl"") >= 0){
                    if(options.shareFilledIn== ""true""){
                        StandardDialog(src, title, function (data) {
                        if(functions != undefined && functions.addCallback) {
                            functions.addCallback();
                        }

                        return AddtoTable(window.tables[tableid], $.parseJSON(data), callback, functions, customoptions); //add data to table                  //TODO:Performance fix???
                        }, undefined, undefined,undefined, functions);
                    }else{
                        CustomAlert(""Provide an account with read-execute rights only on the shared folder.<br/>Using an administrator account is a severe security risk!<br/>This password will be accessible to all users. Click <a href='" + LS.General.PathPrefix() + @"deployment/packageshares.aspx'>here</a> to enter the details."",""Warning"",""warning"");
                    }
                }else{
                    
                    StandardDialog(src, title, function (data) {
                        if(functions != undefined && functions.addCallback) {
                        functions.addCallback();
                        }

                        return AddtoTable(window.tables[tableid], $.parseJSON(data), callback, functions, customoptions); //add data to table                  //TODO:Performance fix???
                    }, undefined, undefined,undefined, functions);
                }
            }); 
        });
    });
    
    return tables;
}


/* GENERAL FUNCTIONS (NOT FOR DATATABLE) */

function GetCredentialType(nr) {
    switch (nr) {
        case '1':
            return ""Windows"";
        case '2':
            return ""SNMP"";
        case '3':
            return ""SSH"";
        case '4':
            return ""VMware"";
    }
    return ""Windows"";
}

/* FUNCTION FOR LOADING AJAX */
function LoadWithEffect(target, src) {

    $(target).append(""<img class='loadingGif' src='" + LS.General.PathPrefix() + @"images/loading.gif'>"");
    $(target).load(src,'', function(event) {
        //load finished
        
    });
    
}


/* function for indiviual table */
function Configtable(id, src, options, pushdelete, callback, functions, customoptions) {

    //if table = empty -> hide
    if($('#' + id + "" tbody tr"").length == 1) $('#' + id).hide();
    
    var sortingcols = new Array();
    
    var sortcolsteller = 0;
    $('#' + id + "" thead tr:first-child th"").each(function() {
        var checkdatehtml = $('#' + id + ' tbody tr:first-child td:nth-child(' + (sortcolsteller + 1) + ')').html();
        var nodate = checkdatehtml === undefined ? null : checkdatehtml.match(/^((\d\d)?\d\d)[\/\.-](\d\d?)[\/.-]((\d\d)?\d\d)((\s?)(\d\d?)[\:](\d\d?))?$/) === null;
        var isdropdowncol = $('#' + id + ' tbody tr:not(.dummy):first td:nth-child(' + (sortcolsteller + 1) + ')').find('select').length >0;
        sortingcols[sortcolsteller++] = isdropdowncol? { ""sType"": ""dropdown-allformat"" } : nodate ? null : { ""sType"": ""date-allformat"" };
    });

    var opts = {
        ""bPaginate"": false,
        ""bScrollCollapse"": true,
        ""binfo"": false,
        ""bFilter"": false,
        ""bDestroy"": true,
        ""aaSorting"" : [],
        ""aoColumns"": sortingcols,

        ""fnInitComplete"": function () {
            //MAKE EDITABLE
            if(functions != undefined){
                if(functions.noPostCallback == undefined){
                    if(functions.editCallback == undefined){
                        MakeEditable('#' + id + ' tr td:not(:has(img),:has(input),:has(a),:has(select),.lock,.dataTables_empty)', src, callback, undefined, customoptions);
                    }else{
                        MakeEditable('#' + id + ' tr td:not(:has(img),:has(input),:has(a),:has(select),.lock,.dataTables_empty)', src, functions.editCallback, undefined, customoptions);
                    }
                }else{
                    if(functions.editCallback == undefined){
                        MakeEditable('#' + id + ' tr td:not(:has(img),:has(input),:has(a),:has(select),.lock,.dataTables_empty)', functions.noPostCallback, callback, undefined, customoptions);
                    }else{
                        MakeEditable('#' + id + ' tr td:not(:has(img),:has(input),:has(a),:has(select),.lock,.dataTables_empty)', functions.noPostCallback, functions.editCallback, undefined, customoptions);
                    }
                }
            }else{
            MakeEditable('#' + id + ' tr td:not(:has(img),:has(input),:has(a),:has(select),.lock,.dataTables_empty)', src, callback, undefined, customoptions);
            }
            //ON SELECT/CHECKBOX change

            $(document).off(""change"",'#' + id + "" tr td:not(.lock)>input[type=checkbox], #"" + id + "" tr td:not(.lock)>select""); // clear fix
            $(document).on(""change"",'#' + id + "" tr td:not(.lock)>input[type=checkbox], #"" + id + "" tr td:not(.lock)>select"", function () {
            
                var that = $(this);

                /* update selected attribute for dropdown on change */
                var isSelect = that.is('select');
                if(isSelect) {
                    $(""option[value='"" + this.value + ""']"", this).attr(""selected"", ""selected"").siblings().removeAttr(""selected"");
                }

                var act = """";   
                var isCheckbox = $(this).is(""input[type=checkbox]"");
                if (isCheckbox) { //get action
                    act = ""CHK"" + $(this).closest(""table"").attr(""id"");
                } else if ($(this).is(""select"")) {
                    act = ""SELECT"" + $(this).closest(""table"").attr(""id"");
                }
                var ret = GetSubmitJSONrow(this, act); //get jsonRow data
                //POST!!!
                $.ajaxSetup({ cache: false });
                $.post(src, ret, function(data){
                    var json = """";

                    try{
                        json = JSON.parse(data);
                    } catch(error){}

                    if(json == """" || !json.Error){ 
                        that.attr('data-prev', that.val());
                        if(functions != undefined){
                            if(functions.tableSaveCallback != undefined){
                                functions.tableSaveCallback($(that))
                            }
                        }
                    }else{
                        CustomAlert(json.Emsg, """", ""error"");
                        if(isCheckbox){
                            that.prop(""checked"", !that.is("":checked""))
                        }
                    }
                    
                    /* update cached data */
                    if(isSelect) {
                        var oTable = that.closest(""table"").dataTable();
                        var pos = oTable.fnGetPosition(that.closest(""td"")[0]);
                        oTable.fnUpdate(that[0].outerHTML, pos[0], pos[1], false);
                    }

                }).fail(function (xhr, status, error) { //Save changes
                    if(that.attr('data-prev') != undefined) that.val(that.attr('data-prev'));
                    CustomAlert(xhr.responseText);
                });
            });
            //DELETE links
            $(document).off('click', '#' + id + "" .table-action-deletelink""); //clear fix
            $(document).on('click', '#' + id + "" .table-action-deletelink"",function (event) {
                event.preventDefault();
                var ret = GetSubmitJSONrow(this, this.rel);
                var from = this;
                var row = $(this).closest(""tr"").get(0);
                var rowid = $(row).children().filter("".dummy"").text();
                if(this.rel == ""delPackage"") rowid = $(row).children().filter("".dummy[axis='packageID']"").text();
                var text = ""Are you sure you want to delete this row?"";
                var extratext = """";
                
                switch(this.rel){
                    case ""delassetgroup"" :
                        var nrassets = $(this).parent().prev().prev().html();
                        if (nrassets == 1) extratext = ""This group contains "" + nrassets + "" member... \n\r"";
                        else if (nrassets > 1) extratext = ""This group contains "" + nrassets + "" members... \n\r"";
                        Delete(extratext + text, rowid, from, ret,src, id, callback, functions); 
                        break;
                    case ""delStep"" : 
                        text = ""Are you sure you want to delete this step?"";
                        $.post(""" + LS.General.PathPrefix() + @"deployment/DeploymentActions.aspx?action=isReferenced&id=""+rowid,function(response){
                            if(response == ""True""){
                                extratext = ""This step is referenced by other steps. Deleting it will replace all references with 'Next'. <br>"";
                            }
                            Delete(extratext + text, rowid, from, ret, src, id, callback, functions); 
                        })
                        break;
                    default : 
                        Delete(extratext + text, rowid, from, ret, src, id, callback, functions); 
                        break;
                }

            });

            //PUSH links
            $(document).off(""click"",'#' + id + "" .table-action-push""); //clear fix
            $(document).on('click', '#' + id + "" .table-action-push"",function (event) {
                event.preventDefault();
                var ret = GetSubmitJSONrow(this, ""PUSH"" + id);

                var addtoid = this.rel; //addtotableID
                var serveraction = this.href;

                var row = $(this).closest(""tr"").get(0);
                var from = this;
                $.post(serveraction, ret, function (data) {
                    //Remove Row from GUI
                    if (pushdelete != false) $(from).closest('#' + id).dataTable().fnDeleteRow(row);
                    //add to table 
                    AddtoTable(window.tables[addtoid], data, callback, functions);

                }, ""json"").fail(function (xhr, status, error) {
                    alert(xhr.responseText);
                });
            });
        }
    };

    $.extend(opts, options);


    var oTable = $('#' + id).dataTable(opts);
    return oTable;
}

function Delete(text, id, deleteBtn, ret, src, datatable,callback, functions){
    var row = $(deleteBtn).closest(""tr"").get(0);
    CustomConfirmdialog(text, function (da) {
        if(da) {
            $.post(src, ret, function (data) {
                    //try parse json if error -> return + show message
            try{
                if(data != undefined && data != """"){

                    data = $.parseJSON(data);
                                    
                    if(data.Error){
                        if(data.ErrorType === ""Cascade""){
                        var succes = false;
                            CustomConfirmdialog(data.Emsg , function (succes){
                                if(succes){
                                    $.post(src,{action : data.Action, id: id},
                                        function(){
                                            if(functions.cascadeCallback!=undefined) 
                                            {functions.cascadeCallback()};
                                        });
                                                
                                        //if selected row -> select next or previous
                                        if ($(row).hasClass(""selectedrow"")) {
                                            var next = $(row).next().find(""td:first"");
                                            if (next.length != 0) next.trigger(""click"");
                                            else if ($(row).prev().find(""td:first"").length != 0) $(row).prev().find(""td:first"").trigger(""click"");
                                            //if empty do nothing
                                        }
                                                    
                                        //Remove Row from GUI
                                            var datatble = $(deleteBtn).closest('#' + datatable).dataTable();
                                            var rowIndex = $(row).index();
                                            datatble.fnDeleteRow(row);
                                            if(callback != undefined) callback(ret,""delete"","""",rowIndex);
                                            
                                            //if no rows -> hide table
                                            if (datatble.fnGetData().length == 1) {
                                                $('#' + datatable).hide();
                                            }
                                }
                            }); 
                            if(!succes) return false;
                        }else{
                            CustomAlert(data.Emsg,""Server Error!"", ""error"");
                            return false;
                        }
                    }
                }
            }catch(e){}


                //if selected row -> select next or previous
                if ($(row).hasClass(""selectedrow"")) {
                    //if licensetable: remove title
                    if (deleteBtn.rel == ""delLicense"") $(""#licensetitle"").text("""");
                    //if oslicenszetable remove title
                    if (deleteBtn.rel == ""delosLicense"") $(""#Osdetailstitle"").text("""");

                    var next = $(row).next();
                    var prev = $(row).prev();

                    if (prev.length != 0){
                        if(!prev.hasClass(""dummy"")){
                            prev.children().eq(0).trigger(""click"");
                        }else if(prev.index()-1 >= 0){
                            prev.prev().children().eq(0).trigger(""click"");
                        }else{
                            if (next.length != 0) {
                                if(!next.hasClass(""dummy"")){
                                    next.children().eq(0).trigger(""click"");
                                }else if(next.index()+1 >= next.parent().children().length-1){
                                    next.next().children().eq(0).trigger(""click"");
                                }else{
                                    $(deleteBtn).parents().eq(2).find('.dummy').children().eq(0).trigger(""click"");
                                }
                            }else{
                                $(deleteBtn).parents().eq(2).find('.dummy').children().eq(0).trigger(""click"");
                            }
                        }
                    }else if (next.length != 0) {
                        if(!next.hasClass(""dummy"")){
                            next.children().eq(0).trigger(""click"");
                        }else if(next.index()+1 <= next.parent().children().length-1){
                            next.next().children().eq(0).trigger(""click"");
                        }else{
                            $(deleteBtn).parents().eq(2).find('.dummy').children().eq(0).trigger(""click"");
                        }
                    }else{
                        $(deleteBtn).parents().eq(2).find('.dummy').children().eq(0).trigger(""click"");
                    }
                }


                //Credentials check if in use
                if (deleteBtn.rel == ""delIP"" || deleteBtn.rel == ""delDomain"") {
                    //loop
                    $(""a.liDelete"", row).each(function () {
                        var id = this.rel;
                        if (id != """") {
                            $("".credname"" + id, row).remove();
                            if (!Checkcredinuse(id)) $(""#CredentialsTable tr#"" + id + "" td:nth-child(5)"").html(""<span class='rred'>Not mapped</span>"");
                        }
                    });



                }




                var datatble = $(deleteBtn).closest('#' + datatable).dataTable();
                var rowIndex = $(row).index();
                if (datatable != ""cloudConfigTable"") {
                    datatble.fnDeleteRow(row);
                    if(callback != undefined) callback(ret,""delete"","""",rowIndex);
                    if(functions != undefined && functions.deleteCallback != undefined) functions.deleteCallback();
                    
                    //if no rows -> hide table
                    if (datatble.fnGetData().length == 1) {
                        $('#' + datatable).hide();
                    }
                }




        }).fail(function (xhr, status, error) {
                CustomAlert(xhr.responseText, ""Error"", ""error"");
            });

        }
    });
}

/* This function adds data to table and makes td's editable*/
function AddtoTable(table, data, callback,functions, customoptions) {
    //append error to dialog, no alert
    if (data.Error == true) {

        //width = width - 155px;
        var width = Math.round($(""div[aria-describedby='DialogLoader'] .ui-dialog-buttonpane"").width() - 155);
        $(""div[aria-describedby='DialogLoader'] .ui-dialog-buttonpane .verror"").remove();
        $(""div[aria-describedby='DialogLoader'] .ui-dialog-buttonpane"").prepend(""<div style='float: left;width: ""+width+""px;' class='verror' data-cy='errormessage'><span class='rred'>Error while saving:<br /> "" + data.Emsg + ""</span><br/></div>"");
        
        //reset position to center


       // CustomAlert(""Error while adding data: "" + data.Emsg);
        return false;
    }



    //add delete link + image td
    var dellink = $(""#"" + table.id).find("".dummy td:last-child"").clone();
    var firsticon = $(""#"" + table.id).find("".dummy td:first-child"").clone();
    for (var i = 0; i < data.AddedRows.length; i++) {
        if (table.id != ""widgettable"" && table.id != ""edittsysactions"" && table.id != ""editTsysuseractions"" && table.id != ""edittsysassettypes"" && table.id != ""tblAlertDetails"" && table.id != ""dashboardtable"" && table.id != ""acteditEventlogscan"" && table.id != ""relationtypestable"" && table.id != ""tbltickettypes"" && table.id != ""tblticketstates"" && table.id != ""tblpriorities"" && table.id != ""displayedclientrelations"" && table.id != ""tblnews"" && table.id != ""tbldeadlines"" && table.id != ""typeExclusionTable"" && table.id != ""conditionTbl"" && table.id != ""edittsysreports""  && table.id != ""acteditexclusion"" && table.id != ""actaddscanningtarget"" && table.id != ""actDatabaseReplication"" && table.id != ""tblticketsources"") data.AddedRows[i].unshift(firsticon.html());
        var secondlast = $(""#"" + table.id).find("".dummy td.secondlast"").clone();
        if(secondlast.html() != undefined) data.AddedRows[i].push(secondlast.html());
        if(table.id != 'tblcustomfields') data.AddedRows[i].push(dellink.html());
    }

    //Table.add datata
    var addedData = table.fnAddData(data.AddedRows);
    //add TD title
    var oSettings = table.fnSettings();
    
    if(addedData.length != 0){
        //set display table
        $(""#"" + table.id).show();
    }

    var nTr = undefined;
    for (var j = 0; j < addedData.length; j++) { //foreach added row
      
        nTr = oSettings.aoData[addedData[j]].nTr;

        if(table.newRowCount != undefined){
        $(nTr).attr(""tempID"",table.newRowCount+1);
        table.newRowCount++;
        }
        
        var teller = 0;
        $(nTr).find('td').each(function (index, value) {//loop columns
            teller++;
            $(this).find('select').each(function() {
                $(this).attr('data-prev', $(this).val());
            });
            var title = $(""#"" + table.id).find("".dummy td:nth-child("" + teller + "")"").attr(""axis"");
            var cclass = $(""#"" + table.id).find("".dummy td:nth-child("" + teller + "")"").attr(""class"");
            $(this).attr(""axis"", title);
            $(this).attr(""class"", cclass);
            if ($(this).find(""img"").length == 0 && $(this).find(""input"").length == 0 && $(this).find(""a"").length == 0 && $(this).find(""select"").length == 0) {
                //Make Editable
                if (!$(this).hasClass(""dummy"") && !$(this).hasClass(""lock"")){
                    if(functions != undefined){
                        if(functions.noPostCallback == undefined){
                            if(functions.editCallback == undefined){
                                MakeEditable($(this), table.actionsrc, callback, undefined, customoptions);
                            }else{
                                MakeEditable($(this), table.actionsrc, functions.editCallback, undefined, customoptions);
                            }
                        }else{
                            if(functions.editCallback == undefined){
                                MakeEditable($(this), functions.noPostCallback, callback, undefined, customoptions);
                            }else{
                                MakeEditable($(this), functions.noPostCallback, functions.editCallback, undefined, customoptions);
                            }
                        }
                    }else{
                        MakeEditable($(this), table.actionsrc, callback, undefined, customoptions);
                    }
                }
            } else {//copy style
                var style = $(""#"" + table.id).find("".dummy td:nth-child("" + teller + "")"").attr(""style"");
                $(this).attr(""style"", style);
            }
        });

        // odd/even classes fix (dummy problem)
        if($(""#"" + table.id + "" tbody tr.dummy"").length > 0) {
            if(($(""#"" + table.id + "" tbody tr"").length > 2 && $(""#"" + table.id + "" tbody tr:last-child"").prev().hasClass('dummy')) || $(""#"" + table.id + "" tbody tr:last-child"").attr('class') == $(""#"" + table.id + "" tbody tr:last-child"").prev().attr('class')) {
                if($(""#"" + table.id + "" tbody tr:last-child"").hasClass('even'))  {
                        $(""#"" + table.id + "" tbody tr:last-child"").removeClass('even').addClass('odd');
                }
                else {
                    $(""#"" + table.id + "" tbody tr:last-child"").removeClass('odd').addClass('even');
                }
            }
            else if ($(""#"" + table.id + "" tbody tr:not(.dummy)"").length == 1) {
                $(""#"" + table.id + "" tbody tr:last-child"").removeClass('even').addClass('odd');
            }
        }
    }
    //click for selectable
    if ($(""#"" + table.id).hasClass(""selectable"")) $(nTr).find(""td:first"").trigger(""click"");
    
    if(callback != undefined) callback(table.id, ""insert"", data.AddedRows[0], nTr);

    if(table.id == ""actaddscanningtarget""){
        $(nTr).find(""td:last"").css(""border"",""none"");
        $(nTr).find(""td:last"").css(""background-color"",""#FFF"");
    }

    //if email group -> reload emaillist
    try{
    if(table.id == ""edittsysmailgroups"" || table.id == ""edittsysreports"" || table.id == ""edittsyseventalerts"") reloadEmailGroups();
    }catch(e){}
}
function HighlightObject(object) {
    $(object).effect(""highlight"", 2000); //animation
}

/* This function makes an object editable for the table */
function MakeEditable(object, src, callback, editCallback, customoptions) {
    
    //TODO: Use function instead of src -> for handling JSON return -> ERROR message

    $(object).editable(src,
            {
               
                height: ""16px"",
                ""submitdata"": function (value, settings) {
                    //get action
                    var act = $(this).closest(""table"").attr(""id"");
                    var newValue = $(this).find('input').val();
                    if(callback != undefined) callback(act + '||' + value + '||' + newValue, this);
                    if(editCallback != undefined) editCallback(this);
                    var trRow = $(this).closest(""tr"");
                    if (customoptions && customoptions.bUsesStringAsId) 
                        trRow.attr('id', newValue);

                    return GetSubmitJSONrow(this, act); //get and return jsonRow data
                },
                onerror: function (settings, original, xhr) { CustomAlert(xhr.responseText, ""Error"", ""error""); },
                ""select"": true,
                ""tooltip"": ""Click to edit"",
                ""onsubmit"": function (settings, original) {
                    //var input = $(this).children().first();
                    //$(this).children().first().attr(""class"", $(this).parent().attr(""class""));
                    if(!$(this).children().first().hasClass(""specialsigns"")) $(this).children().first().addClass(""nospecialsigns""); //auto add specialsign checking

                    //Validate !!!
                    $(this).validate();
                    var isValid = $(this).valid();
                    if (!isValid) return false;

                    var val = $("".netbios"", this).attr(""value"") || """";
                    var t = val[0] != ""."";
                    if ($("".netbios"", this).hasClass(""windowslogin"")) val = val.substr(1, val.length);
                    if (val.indexOf(""."") != -1) {
                   
                        settings.onblur = ""ignore""; //LOST FOCUS FIX
                        var v = confirm(""A netbiosname normally doesn't contains a '.',\n\r are you sure this is correct?"");
                        if (!v) isValid = false;
                    }

                    return (isValid);
                },
                ""callback"": function (data) {
                    HighlightObject(this); //animate
                },
                intercept: function (jsondata) {
                try{
                    var obj = jQuery.parseJSON(jsondata);


                    // do something with obj.status and obj.other

                    if (!obj.Error) {
                        return (obj.AddedRows[0][0]);

                    } else {
                        CustomAlert(obj.Emsg, ""Error"", ""error"");
                        if (customoptions && customoptions.bUsesStringAsId)
                        {
                            var trRow = $(this).closest(""tr"");
                            trRow.attr('id', this.revert);
                        }

                        return this.revert;
                    }
                    }catch(err){

                    }
                }

            });
    $(object).css(""cursor"",""pointer"")

}



/* This function find closest table row and returns JSON data (td.title:value) */
function GetSubmitJSONrow(from, action) {

   
    //from = this
    //get table Json
    var row = """";
    $(from).closest(""tr"").map(function () {
        return $(this).find('td').map(function () {

            var title = $(this).attr(""axis"");

            
            var v = """";
            if($(this).children(""select"").length > 0){
               v = $(this).children().filter(""select"").val() ? $(this).children().filter(""select"").val().replace(/\\/g, ""\\\\"") : '';
            }else{
                v = $(this).html().replace(/\\/g, ""\\\\""); // replace escape char !!!
            }
            v = v.replace(/""/g, '\\""'); // replace "" char !!!
            if ((title != undefined && title != """") && $(this).has('form').length == 0) { //IE7 title BUG """"
               
                row += '""' + $.trim(title) + '"":""' + $.trim(v) + '"",'; //FIX "",,""
                return '""' + $.trim(title) + '"":""' + $.trim(v) + '"",';
            }
        }).get();
    }).get();
    //Add original value=>PK issues
    var orv = $.trim(from.revert).replace(/\\/g, ""\\\\"");
    orv = orv.replace(/""/g, '\\""'); // replace "" char !!!
    row += '""originalvalue"":""' + orv + '"",';
    //addrowid
    var rowid = $(from).closest(""tr"").attr(""id"");
    if(rowid) 
    {
        rowid = rowid.replace(/\\/g, ""\\\\"").replace(/""/g, '\\""');
        row += '""row_id"":""' + rowid + '"",';
    }

    var value = '';
    //if is checkbox or select ADD value
    if ($(from).is(""input:checkbox"")) {
        value = $(from).prop(""checked"") ? 1 : 0;
        row += '""' + $(from).prop(""title"") + '"":""' + value + '"",';
    } else if ($(from).is(""select"")) {
        value = $(from).val();
        row += '""' + $(from).prop(""title"") + '"":""' + value + '"",';
    }

    var secret = $(from).closest('table').attr('data-ctsecret');
    var chksm = orv + value + secret;

    var chksm2 = '';
	for(var j = 0; j < chksm.length; j++) {
        var tempj = j;
        if(j > 14) j = chksm.length;
		chksm2 += chksm.charCodeAt(tempj);
	}
    row += '""chksm"":""' + (((chksm2 / 15) + """").replace('.', '').replace(',', '').substring(0, 10)) + '"",';

    row += '""action"":""' + $.trim(action) + '""}';//Add action
    var ret = ""{"" + row;
    ret = $.parseJSON(ret.replace(/[\x00-\x1F\x7F]/g, ''));

    return ret;
}

function Confirmdialog(message) {



    //open loading dialogscreen
    $(""#loadingDialog"").remove();
    $(""body"").append(""<div id='loadingDialog' class='ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001;'><img class='loadingGif' style='position:fixed;top:50%;left:50%; z-index: 1003;' src='" + LS.General.PathPrefix() + @"images/loading.gif' /></div>"");


   
    $(""#DialogLoader"").remove();
    $(""body"").append(""<div id='DialogLoader' style='min-width: 280px;' >"" + message + ""</div>"");


    $(""#DialogLoader"").dialog({
     maxHeight: $(window).height(),
        autoOpen: true,
        modal: ""true"",
        width: ""auto"",
        title: """ + LS.Tr.Do("Confirmation", LS.Tr.TranslationEncoding.JavaScript) + @""",
        resizable: false,
        draggable: false,
     
        buttons: {
            """ + LS.Tr.Do("Ok", LS.Tr.TranslationEncoding.JavaScript) + @""": function () {
                return true;

            },
            """ + LS.Tr.Do("Cancel", LS.Tr.TranslationEncoding.JavaScript) + @""": function () {
                $(this).dialog(""close"");
                $(""#DialogLoader"").remove();
                $(""body"").css(""overflow"", ""auto"");
                return false;
            }

        },
        close: function (event, ui) {
            $(""#DialogLoader"").remove();
            $(""body"").css(""overflow"", ""auto"");

        }

    });
}

/* date & dropdown sorting */
function parseDate(a) {
    if(a.toString().indexOf('/') < 1 && a.toString().indexOf('-') < 1) return a;
    var ukDatea  = a.toString().split('/');
    var dateconvert = (ukDatea[2] + ukDatea[1] + ukDatea[0]) * 1; 
    if(window.dateFormat.replace(/\'/g, '') === 'MM/dd/yyyy') dateconvert = (ukDatea[2] + ukDatea[0] + ukDatea[1]) * 1; 
    if(window.dateFormat.replace(/\'/g, '') === 'yyyy-MM-dd') {
        ukDatea = a.toString().split('-');
        dateconvert = (ukDatea[0] + ukDatea[1] + ukDatea[2]) * 1;
    }
    return dateconvert;
}

jQuery.extend(jQuery.fn.dataTableExt.oSort, {
    ""date-allformat-pre"": function (a) {
        return parseDate(a);
    },

    ""date-allformat-asc"": function (a, b) {
        a = parseDate(a);
        b = parseDate(b);
        return ((a < b) ? -1 : ((a > b) ? 1 : 0));
    },

    ""date-allformat-desc"": function (a, b) {
        a = parseDate(a);
        b = parseDate(b);
        return ((a < b) ? 1 : ((a > b) ? -1 : 0));
    },
    
    ""dropdown-allformat-asc"": function (a, b) {
        if (a != undefined && a != """" && /<[a-z][\s\S]*>/i.test(a) && $(a).is('select')) a = $(a).find( "":selected"" ).text().toLowerCase();
        if (b != undefined && b != """" && /<[a-z][\s\S]*>/i.test(b) && $(b).is('select')) b = $(b).find( "":selected"" ).text().toLowerCase();
        return ((a < b) ? -1 : ((a > b) ? 1 : 0));
    },

    ""dropdown-allformat-desc"": function (a, b) {
        if (a != undefined && a != """" && /<[a-z][\s\S]*>/i.test(a) && $(a).is('select')) a = $(a).find( "":selected"" ).text().toLowerCase();
        if (b != undefined && b != """" && /<[a-z][\s\S]*>/i.test(b) && $(b).is('select')) b = $(b).find( "":selected"" ).text().toLowerCase();
        return ((a < b) ? 1 : ((a > b) ? -1 : 0));
    }
});
");
    }
}
}
