<%@ Page Language="C#" Inherits="configuration_TicketContent_TicketContentActions" EnableEventValidation="false" %>
<%@ Import Namespace="System.Data" %>

<% if (!IsPostBack && Request["action"] == "alterteamstypes") { %>
<style type="text/css">
    .selectedteam
    {
        background-color: lightblue;   
    }
</style>

<script type="text/javascript">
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

    <asp:PlaceHolder runat="server" ID="altteamstypes" />    

<% } else if (Request["action"] == "addtickettype" && !IsPostBack) { %>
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
<script type="text/javascript">
    $(document).ready(function () {
        $('#addtickettype #defagent').LSSlimSelect();
        $('#addtickettype #icon').LSSlimSelect();
        $('#addtickettype #defteam').LSSlimSelect();
        $('#addtickettype #defnotetype').LSSlimSelect();
        $('#addtickettype #initialdescription').LSSlimSelect();
        $('#addtickettype #extraticketoptions').LSSlimSelect();
    });
</script>

<asp:PlaceHolder runat="server" ID="addtickettype" />    
<% } else if (Request["action"] == "addticketstate" && !IsPostBack) { %>

<script type="text/javascript">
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

<style type="text/css">
    .colorpicker {
        z-index: 10000;
        position: absolute;
        left: 100px;
        top: 100px;
    }
</style>

<asp:PlaceHolder runat="server" ID="addticketstatus" />    
<% } else if (Request["action"] == "addpriority" && !IsPostBack) { %>

<script type="text/javascript">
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

<style type="text/css">
    .colorpicker {
        z-index: 10000;
        position: absolute;
        left: 100px;
        top: 100px;
    }
</style>

    <asp:PlaceHolder runat="server" ID="addpriority" />    
<% } else if (Request["action"] == "addcustomfield" && !IsPostBack) { %>

<style type="text/css">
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
<script type="text/javascript" src="<%= LS.General.PathPrefix() %>js/colorpickerv2.js"></script>
<script type="text/javascript">
    $(document).ready(function() {
        window.dialogOpen = true;
    });

    $(document).off('click', '#addvaluefield');
    $(document).on('click', '#addvaluefield', function (e) {
        e.preventDefault();
        var fieldtype = $('#fieldType').val();
        var showColorSelect = fieldtype != '10' ? 'display:none;' : '';
        var value = '<tr class="addcustomvalues"><td><div class="customfieldcolorselects" style="margin-top: -6px; float:right;' + showColorSelect + '">';
        value += '<input type="hidden" class="colors" id="color' + ($('#valuestable tr').length + 1) + '" name="color' + ($('#valuestable tr').length + 1) + '"/><input type="hidden" class="colors2" id="color2' + ($('#valuestable tr').length + 1) + '" name="color2' + ($('#valuestable tr').length + 1) + '"/>';
        value += '<img alt="" width="16" height="16" src="<%= LS.General.PathPrefix() %>images/dynamic/FFFFFF.png"/></div></td><td><input style="width: 160px;" type="text" id="Text1" class="nospecialsigns" name="val' + ($('#valuestable tr').length + 1) + '"/></td></tr>';
        $('#valuestable').append(value);
        $('#nroffields').val($('#valuestable tr').length);
    });
    
    $(document).off('change', '#fieldType');
    $(document).on('change', '#fieldType', function () {
        $('.addcustomvalues').find('input').val("");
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
        customcol.find('img').attr('src', '<%= LS.General.PathPrefix() %>images/dynamic/' + color2.replace('#', '') + '.png');
        $('#metrocolorselect').hide();
    });

    $(document).on('click', function (e) {
        if (!$(this).hasClass('customfieldcolorselects') && $(this).parent().parent().attr('id') != 'metrocolorselect') $('#metrocolorselect').hide();
    });

    

</script>
    <asp:PlaceHolder runat="server" ID="addcustomfield" />    
<% } else if (Request["action"] == "altertypecustomfields" && !IsPostBack) { %>
<style>
    .draggable {
        background: var(--surface-header);
        border: 1px solid rgb(203, 203, 203);
        border-color: var(--border-light);
        padding: 7px;
        border-radius: 3px; 
        box-shadow: 2px 2px 5px rgb(205, 205, 205);
        overflow: hidden;
        cursor: url(<%= LS.General.PathPrefix() %>images/openhand.cur) , move;
    }
    
    .draggable:active {
        cursor: url(<%= LS.General.PathPrefix() %>images/closedhand.cur) , move;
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
<script src="<%= LS.General.PathPrefix() %>js/jquery.aautoscroll.2.4.js" type="text/javascript"></script>
<%
    DataTable dt = LS.DB.ExecuteDataset(@"SELECT htblcustomfieldvalues.fieldvalueid , htblcustomfieldvalues.fieldid, value, visible FROM htblcustomfieldvalues 
    order by visible");

    DataTable available = LS.DB.ExecuteDataset(@"SELECT * FROM htblcustomfields
    WHERE fieldid NOT IN (SELECT fieldid FROM htbltickettypecustomfield WHERE tickettypeid = @typeid)
    ORDER BY name", LS.DB.NewDBParameter("@typeid", Request["id"]));

    DataTable selected = LS.DB.ExecuteDataset(@"SELECT * FROM htblcustomfields
    JOIN htbltickettypecustomfield ON htbltickettypecustomfield.fieldid = htblcustomfields.fieldid 
	LEFT JOIN htblcustomfieldvaluelinks ON htblcustomfieldvaluelinks.fieldid = htbltickettypecustomfield.tickettypecustomfieldid
	WHERE tickettypeid = @typeid
    ORDER BY orderindex", LS.DB.NewDBParameter("@typeid", Request["id"]));
    
    Dictionary<string,Dictionary<string, object>> customFields = new Dictionary<string,Dictionary<string, object>> { };
    
    foreach(DataRow select in selected.Rows)
    {
        var valuesforselectedField = dt.AsEnumerable().Where(row => row.Field<int>("fieldid") == (int)select["fieldid"]).Select(selection => new Dictionary<string, object>{
            {"id", "fieldvalue_"+ selection.Field<int>("fieldvalueid")},
            {"value", HttpUtility.HtmlEncode(selection.Field<string>("value"))},
            {"visible", selection.Field<bool>("visible")}
        }).ToList();
        
        var fieldRow = new Dictionary<string, object>();
        string id = select["parentfieldid"] !=  DBNull.Value? "custom_"+ select["parentfieldid"].ToString() : null;
        string vid = select["fieldvalueid"] !=  DBNull.Value? "fieldvalue_"+ select["fieldvalueid"].ToString() : null;
        fieldRow.Add("id", select["fieldid"]);
        fieldRow.Add("typefieldid", select["tickettypecustomfieldid"]);
        fieldRow.Add("name", HttpUtility.HtmlEncode(select["name"]));
        fieldRow.Add("type", select["type"]);
        fieldRow.Add("values", valuesforselectedField);
        fieldRow.Add("selected", true);
        fieldRow.Add("required", (bool)select["requiredOnCreation"]);
        fieldRow.Add("requiredOnClosing", (bool)select["requiredOnClosing"]);
        fieldRow.Add("agentsOnly", (bool)select["agentOnly"]);
        fieldRow.Add("parentid", id);
        fieldRow.Add("parentvalueid", vid);
        fieldRow.Add("collapsed", (bool)select["collapsed"]);
        fieldRow.Add("linked", (bool)select["linked"]);
        fieldRow.Add("order", (Byte)select["orderindex"]);
        customFields.Add("custom_"+ select["fieldid"].ToString(), fieldRow);
    }
    
    foreach (DataRow field in available.Rows)
    {
        var valuesforselectedField = dt.AsEnumerable().Where(row => row.Field<int>("fieldid") == (int)field["fieldid"]).Select(selection => new Dictionary<string, object>{
            {"id", "fieldvalue_"+ selection.Field<int>("fieldvalueid")},
            {"value", HttpUtility.HtmlEncode(selection.Field<string>("value"))},
            {"visible", selection.Field<bool>("visible")}
        }).ToList();
        
        var fieldRow = new Dictionary<string, object>();
        fieldRow.Add("id", field["fieldid"]);
        fieldRow.Add("name", HttpUtility.HtmlEncode(field["name"]));
        fieldRow.Add("type", field["type"]);
        fieldRow.Add("values", valuesforselectedField);
        fieldRow.Add("selected", false);
        fieldRow.Add("required", false);
        fieldRow.Add("requiredOnClosing", false);
        fieldRow.Add("agentsOnly", false);
        fieldRow.Add("parentid", null);
        fieldRow.Add("parentvalueid", null);
        fieldRow.Add("collapsed", false);
        fieldRow.Add("linked", false);
        fieldRow.Add("order", 1);
        customFields.Add("custom_"+ field["fieldid"].ToString(), fieldRow);
    }

    string jsoncustomFields = Newtonsoft.Json.JsonConvert.SerializeObject(customFields);
%>


<body>
    <asp:PlaceHolder runat="server" ID="altertypecustomfields" />
</body>
<script type="text/javascript">
    var customFields = JSON.parse("<%= HttpUtility.JavaScriptStringEncode(jsoncustomFields) %>");
    var sourceElement;
    var interval;
    var allCollapsed = false;

    $(document).ready(function (parameters) {
        $.each(customFields , function () {
            if(this.collapsed) {
                var element = $(".draggable[data-id='custom_"+this.id+"']");
                if(element.length != 0) {
                    minimize(element); 
                }
            }
        });

        
        $("#savedFields, #customFieldList, .fieldValue").sortable(
            {
                receive: function (event, ui) { dropAction(event, ui, $(this)); },
                connectWith:"#savedFields, .fieldValue",
                start: function (event, ui) {
                    sourceElement = ui.item.parent().attr("id");
                },
                cancel:".noSort",
                items: '> .drag:not(.noSort)',
                placeholder: {
                    element: function(currentItem) {
                        return $("<div style='background: rgb(255, 251, 198);height: 30px;opacity: 0.7;border-radius: 3px;margin: 0px 0px 0px 25px'><div>");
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
                    if(parent.attr("id") == "savedFields" || parent.is(".fieldValue")){
                        if(parent.attr("id") == "savedFields") {
                            $.each(parent.children(), function () {
                                id = $(this).data("id");
                                order = $(this).index()+1;
                                customFields[id].order = order;
                            });
                        }else {
                            $.each(parent.children(), function () {
                                id = $(this).data("id");
                                if(id != undefined){
                                    order = $(this).index();
                                    customFields[id].order = order;
                                }
                            });
                        }
                        $("#fieldsHidden").val(JSON.stringify(customFields));
                    }  
                }
            }
        ).disableSelection();

        $(".close").on("click",function () {
            var field = $(this).parents().filter(".draggable").first();
            close(field);
        });
        
        $(".minimize").on("click",function () {
            var field = $(this).parents().filter(".draggable").first();
            minimize(field);
        });
        
        $("#collapseAll").on("click",function () {
            collapseAll();
        });
        
        $('.lower').droppable(
            {
                tolerance:"pointer",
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
                tolerance:"pointer",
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

        $('.lower').on("mouseover",function () {
            clearInterval(interval);
            interval = setInterval(function(){
                var pos = $('#savedFields').scrollTop();
                $('#savedFields').scrollTop(pos+5);
            }, 10);
        });
        
        $('.lower').on('mouseout', function() {
            clearInterval(interval);
        });

        $('.upper').on("mouseover",function () {
            clearInterval(interval);
            interval = setInterval(function(){
                var pos = $('#savedFields').scrollTop();
                $('#savedFields').scrollTop(pos-5);
            }, 10);
        });
        
        $('.upper').on('mouseout', function() {
            clearInterval(interval);
        });

        
        $("#fieldsHidden").val(JSON.stringify(customFields));
        adaptDropboxSize();
    });

        
    function dropAction(event, ui, droppedOnEl) {
        var dropped = $(ui.item);
        var id = dropped.data("id");
        var droppedOn = droppedOnEl;
        $(this).removeClass("border").removeClass("over");
            
        $(droppedOn).removeClass("droppableHover");
            
        if (sourceElement == "customFieldList") {                                               //from available to selected
            dropped.css('margin','7px 0px 7px 25px');
            dropped.css('box-shadow', 'inset 0px 0px 2px rgb(205, 205, 205),1px 1px 7px rgb(207, 207, 207)');
            dropped.addClass("selected");
            var fieldContent = dropped.find(".fieldContent");
                    
            var closeImg = $('<img src="<%= LS.General.PathPrefix() %>images/close.png"/>');             //render closing Img
            closeImg.addClass("close");
            dropped.find(".titleBar").append(closeImg);
            closeImg.bind("click", function () { close(dropped)});
                
            var minimizeImg = $('<img src="<%= LS.General.PathPrefix() %>images/minus2.png"/>');             //render minimize Img
            minimizeImg.addClass("minimize");
            dropped.find(".titleBar").append(minimizeImg);
            minimizeImg.bind("click", function () { minimize(dropped)});
            
            var checkBoxContainer = $("<div></div>").css({border: "1px solid rgb(206, 206, 206)", "border-radius": "3px", "padding": "3px", 'margin': '10px 0px 10px 25px', 'box-shadow': '1px 1px 3px rgb(198, 198, 198)', 'background': 'white', "color":"black", "font-weight":"normal"});  
            checkBoxContainer.addClass("checkBoxContainer");
            var agentsOnlyElement = $("<div></div>");
            var agentsOnlyCheck = $("<input type='checkbox'/>");
            agentsOnlyCheck.addClass("agentsOnly");
            agentsOnlyElement.append(agentsOnlyCheck);
            agentsOnlyElement.append("<span>Agents Only</span>");
            checkBoxContainer.append(agentsOnlyElement);

            var requiredElement = $("<div></div>");                                             //render checkboxes
            var requiredCheck = $("<input type='checkbox'/>");
            requiredCheck.addClass("req");
            requiredElement.append(requiredCheck);
            requiredElement.append("<span>Required</span>");
            checkBoxContainer.append(requiredElement);

            var requiredForClosingElement = $("<div></div>");
            var requiredOnClosingCheck = $("<input type='checkbox'/>");
            requiredOnClosingCheck.addClass("requiredOnClosing");
            requiredForClosingElement.append(requiredOnClosingCheck);
            requiredForClosingElement.append("<span>Required for Closing</span>");
            checkBoxContainer.append(requiredForClosingElement);

            fieldContent.append(checkBoxContainer);
                
            var valuetitle = $("<p class='valueTitle'>Values</p>");
            fieldContent.append(valuetitle);
            
            $.each(customFields[id].values, function () {                       //render values
                var value;
                switch (this.value) {
                case "0":
                    if(customFields[id].type == 3) {
                        value = "Off";
                    }else {
                        value = this.value;
                    }
                    break;
                case "1":
                    if(customFields[id].type == 3) {
                        value = "On";
                    }else {
                        value = this.value;
                    }
                    break;
                default:
                    value = this.value;
                    break;

                }
                if (value != "" && value != undefined) {
                    var valueContainer = $("<div></div>");
                    var angleImage = $("<img style='float: left;margin-left:3px;  margin-top: 5px;' alt='' src='/images/angle.png' valign='absbottom' width='16' height='16'>");
                    valueContainer.append(angleImage);
                        
                    var valueElement = $("<div></div>");
                    valueElement.addClass('droppable fieldValue');
                    valueElement.attr('id',this.id);
                    var backgroundColor = 'white';
                    valueElement.css({ background: backgroundColor, padding: '3px 10px',"border-radius": "4px",border : "1px solid lightgrey", "margin-bottom": "1px",color: "rgb(255, 152, 62)","font-weight": "bold", "margin": "3px 0px 3px 25px" });
                        
                    var fieldValueTitle = $("<div></div>");
                    fieldValueTitle.addClass("titlebar noSort");
                    var titleSpan = $("<span></span>");
                    titleSpan.addClass("titleSpan");
                    titleSpan.html(value);
                    fieldValueTitle.append(titleSpan);
                    fieldValueTitle.css("margin-bottom","5px");
                        
                    var dropImage = $("<img src='<%= LS.General.PathPrefix() %>images/small_plus.png'/>");
                    dropImage.css("float","right");
                    dropImage.addClass("dropImg");
                    fieldValueTitle.append(dropImage);
                    valueElement.append(fieldValueTitle);
                    valueContainer.append(valueElement);
                    fieldContent.append(valueContainer);

                    valueElement.sortable(
                        {
                            receive: function (event, ui) { dropAction(event, ui, $(this)); },
                            start: function (event, ui) {
                                sourceElement = ui.item.parent().attr("id");
                            },
                            cancel:".noSort",
                            items: '> .drag:not(.noSort)',
                            placeholder: {
                                element: function(currentItem) {
                                    return $("<div style='background: rgb(255, 251, 198);height: 30px;opacity: 0.7;border-radius: 3px;margin: 7px 0px 7px 25px'><div>");
                                },
                                update: function(container, p) {
                                    return;
                                }
                            },
                            connectWith:"#savedFields, .fieldValue",
                            update: function (event, ui) {
                                var item = $(ui.item);
                                var parent = item.parent();
                                var order;
                                var id;
                                if(parent.attr("id") == "savedFields" || parent.is(".fieldValue")){
                                    if(parent.attr("id") == "savedFields") {
                                        $.each(parent.children(), function () {
                                            id = $(this).data("id");
                                            order = $(this).index()+1;
                                            customFields[id].order = order;
                                        });
                                    }else {
                                        $.each(parent.children(), function () {
                                            id = $(this).data("id");
                                            if(id != undefined){
                                                order = $(this).index();
                                                customFields[id].order = order;
                                            }
                                        });
                                    }
                                    $("#fieldsHidden").val(JSON.stringify(customFields));
                                } 
                            }
                        }
                    ).disableSelection();
                        
                }
            });
            adaptDropboxSize();
        }
            
        customFields[id].selected = true;

        if($(droppedOn).is(".fieldValue")){
            customFields[id].parentid = dropped.parents().filter(".draggable").first().data("id");      //set parent fields
            customFields[id].parentvalueid = $(droppedOn).attr("id") != undefined? $(droppedOn).attr("id") : -1;
            customFields[id].linked = true;
        }else{
            customFields[id].parentid = null;      //set parent fields
            customFields[id].parentvalueid = null;
            customFields[id].linked = false;
        }
            
        $("#fieldsHidden").val(JSON.stringify(customFields));
    }
        
    function close(customField) {
        customField.removeClass("selected");
        
        var fields = customField.find(".draggable").get();        //get inner custom fields
        fields.unshift(customField);                              //add this to inner custom fields
        var clone;
        
        customField.find(".close").remove() ;
        customField.find(".minimize").remove() ;
        
        
        $.each(fields.reverse(), function () {
            var id = $(this).data("id");
            clone = $("<div></div>");
            clone.addClass("draggable drag ");
            clone.attr("data-id",$(this).data("id"));

            clone.append($(this).find(".titleBar"));                 //Clone & remove
            
            var fieldContent = $("<div></div>");
            fieldContent.addClass("fieldContent");
            clone.append(fieldContent);
            
            $(this).remove();
            $("#customFieldList").append(clone);
            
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
        $("#fieldsHidden").val(JSON.stringify(customFields));
    }
    
    function minimize(field) {
        var id = field.data("id");
        var fieldContent = field.find(".fieldContent");
        fieldContent.toggle();
        if(fieldContent.is(":visible")) {
            customFields[id].collapsed = false;
        }else {
            customFields[id].collapsed = true;
        }
        $("#fieldsHidden").val(JSON.stringify(customFields));
    }
    
    function collapseAll() {
        if(allCollapsed) {
            $.each($(".selected"), function () {
                var id = $(this).data("id");
                var fieldContent = $(this).find(".fieldContent");
                fieldContent.show();
                customFields[id].collapsed = false;
                allCollapsed = false;
                $("#collapseAll").attr("src","<%= LS.General.PathPrefix() %>images/collapse_all.png");
            });
        }else {
            $.each($(".selected"), function () {
                var id = $(this).data("id");
                var fieldContent = $(this).find(".fieldContent");
                fieldContent.hide();
                customFields[id].collapsed = true;
                allCollapsed = true;
                $("#collapseAll").attr("src","<%= LS.General.PathPrefix() %>images/expand_all.png");
            });
        }
        
        $("#fieldsHidden").val(JSON.stringify(customFields));
    }

    function adaptDropboxSize() {
        var maxNestCount = countNesting($("#savedFields"), 0);
        var widthMultiplier = Math.floor(maxNestCount / 6) + 1;
        $("#savedFields").css("width", 700 * widthMultiplier + "px");
    }

    function countNesting(selector, count) {
        var highestNestCount = count;
        $.each(selector.find(".selected"),
            function() {
                var counter = count + 1;
                var childNests = countNesting($(this), counter);
                if (childNests > highestNestCount) highestNestCount = childNests;
            });
        return highestNestCount;
    }

    $(document).on("change",".req[type='checkbox']",function () {
        var field = $(this).parents().filter(".draggable").first();
        var id = field.data("id");
        customFields[id].required = $(this).is(":checked"); 
        $("#fieldsHidden").val(JSON.stringify(customFields));
    });
    
    $(document).on("change",".requiredOnClosing[type='checkbox']", function () {
        var field = $(this).parents().filter(".draggable").first();
        var id = field.data("id");
        customFields[id].requiredOnClosing = $(this).is(":checked"); 
        $("#fieldsHidden").val(JSON.stringify(customFields));
    });
    
    $(document).on("change", ".agentsOnly[type='checkbox']", function () {
        var field = $(this).parents().filter(".draggable").first();
        var id = field.data("id");
        customFields[id].agentsOnly = $(this).is(":checked"); 
        $("#fieldsHidden").val(JSON.stringify(customFields));
    });
    
</script>
<% } else if (Request["action"] == "changetemplatetext" && !IsPostBack) { %>
    <style type="text/css">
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
    <script type="text/javascript">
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

            $(".infoIcon").tooltip();

            $('#dropzonetemplatetext').css('z-index', '1');
        });

        
    </script>
    <asp:PlaceHolder runat="server" ID="changetemplatetext" />
<% } else if (Request["action"] == "addtemplate" && !IsPostBack) { %>
    <style type="text/css">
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
    <script type="text/javascript">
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

            $(".infoIcon").tooltip();

            $('#dropzonetemplatetext').css('z-index', '1');
        });

        
    </script>
    <asp:PlaceHolder runat="server" ID="addtemplate" />

<% } else if (Request["action"] == "addvalues" && !IsPostBack) { %>
    <style type="text/css">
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
    <script type="text/javascript">
        $(document).ready(function () {
            if ($('#type').val() == '10') $('.customfieldcolorselects').show();
            window.dialogOpen = true;
        });
        $(document).off('click', '#addvaluefield');
        $(document).on('click', '#addvaluefield', function (e) {
            e.preventDefault();
            var value = '<tr class="addcustomvalues"><td><div class="customfieldcolorselects" style="margin-top: -6px; display:none;float:right;">';
            value += '<input type="hidden" class="colors" id="color' + ($('#valuestable tr').length + 1) + '" name="color' + ($('#valuestable tr').length + 1) + '"/><input type="hidden" class="colors2" id="color2' + ($('#valuestable tr').length + 1) + '" name="color2' + ($('#valuestable tr').length + 1) + '"/>';
            value += '<img alt="" src="<%= LS.General.PathPrefix() %>images/dynamic/FFFFFF.png" width="16" height="16"/></div></td><td><input style="width: 160px;" type="text" id="Text1" class="nospecialsigns" name="val' + ($('#valuestable tr').length + 1) + '"/></td></tr>';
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
            customcol.find('img').attr('src', '<%= LS.General.PathPrefix() %>images/dynamic/' + $(this).attr('data-color2').replace('#', '') + '.png');
            $('#metrocolorselect').hide();
        });

        $(document).on('click', function (e) {
            if (!$(this).hasClass('customfieldcolorselects') && $(this).parent().parent().attr('id') != 'metrocolorselect') $('#metrocolorselect').hide();
        });
    </script>
    <asp:PlaceHolder runat="server" ID="addvalues" /> 

<% } else if (Request["action"] == "deltickettype" && !IsPostBack) { %>
<style type="text/css">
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
<script type="text/javascript">
    $(document).ready(function() {
        $(".ui-dialog-buttonset").children().first().addClass("ui-state-disabled");
        $(".ui-dialog-buttonset").children().first("button").prop("disabled", true);
    });

    $(document).off('click', '#replacementTypesTbl tr');
    $(document).on('click', '#replacementTypesTbl tr', function (e) {
        $('#replacementTypesTbl tr').removeClass('selectedrow');
        $('#newid').val($(this).attr('data-id'));
        $(this).addClass('selectedrow');
        $(".ui-dialog-buttonset").children().first().removeClass("ui-state-disabled");
        $(".ui-dialog-buttonset").children().first("button").prop("disabled", false);
    });
</script>
    <asp:PlaceHolder runat="server" ID="deltickettype" /> 
<% } else if (Request["action"] == "addtemplatecategory" && !IsPostBack) { %><asp:PlaceHolder runat="server" ID="addtemplatecategory" /> 
<% } else if (Request["action"] == "getcategory" && Request["id"] != "" && !IsPostBack) { %>
    <script type="text/javascript">
        window.tables["tbltemplates"] = MakeConfigtablesArray("#tbltemplates", "TicketContentActions.aspx", {
            "aoColumnDefs":
                [
                    {
                        "aTargets": [3],
                        "mData": "",
                        "mRender": function (data, type, full) {
                            return data == '1' ? '<img src="<%= LS.General.PathPrefix() %>images/icon-paperclip.png"/>' : '';
                        }
                    },
                    {
                        "aTargets": [4],
                        "mData": "",
                        "mRender": function (data, type, full) {
                            return '<a href="<%= LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx?action=changetemplatetext" class="changetemplate"><img src="<%= LS.General.PathPrefix() %>images/edit.png" /></a>';
                        }
                    },
                    {
                        "aTargets": [5],
                        "mData": "",
                        "mRender": function (data, type, full) {
                            return '<a href="#" class="altertextlanguages" data-type="template" data-id="' + full[1] + '"><img alt="lang" src="<%= LS.General.PathPrefix() %>images/translate.png" /></a>';
                        }
                    }
                ]
        })["tbltemplates"];
    </script>
    <style type="text/css">
        .ui-dialog .ui-dialog-content {
            overflow: hidden;
        }
      
    </style>
    <% DataTable dtTemplates = LS.DB.ExecuteDataset("SELECT * FROM htbltemplates WHERE categoryid=@p1 ORDER BY name ASC", LS.DB.NewDBParameter("@p1", Request["id"])); %>     
    <a href="<%= LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx?action=addtemplate&cid=<%= HttpUtility.HtmlEncode(Request["id"]) %>" rel="tbltemplates" class="btn AddForm" title="Add Template"><img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add Template</a>
    <br /><br/>
    <table id="tbltemplates" cellspacing="0" cellpadding="0" class="configtable">
        <thead>
            <tr>
                <th class="lock">&nbsp;</th>
                <th class="dummy">&nbsp;</th>
                <th>Name</th>
                <th width="16"></th>
                <th width="16"></th>
                <th width="16"></th>
                <th width="16"></th>
            </tr>
        </thead>
        <tbody>
            <% foreach (DataRow row in dtTemplates.Rows) { %>
                <%
                    System.IO.FileInfo[] files = new System.IO.FileInfo[0];
                    if (System.IO.Directory.Exists(LS.Enums.FolderMethods.GetPath(LS.Enums.LSFolder.EmailTemplates)))
                    {
                        System.IO.DirectoryInfo oDir = new System.IO.DirectoryInfo(LS.Enums.FolderMethods.GetPath(LS.Enums.LSFolder.EmailTemplates));
                        files = oDir.GetFiles(row["templateid"].ToString() + "_*");
                    }
                %>
                <tr>
                    <td><img src="<%= LS.General.PathPrefix() %>images/card-export.png" width="16" height="16" /></td>
                    <td axis="templateid" class="dummy lock"><%= HttpUtility.HtmlEncode(row["templateid"].ToString()) %></td>
                    <td axis="name" style="border-right: none;"><%= HttpUtility.HtmlEncode(row["name"].ToString()) %></td>
                    <td axis="attachments" class="lock"><% if (files.Any()) { %>1<% } %></td>
                    <td><a href="<%= LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx?action=changetemplatetext" class="changetemplate"><img src="<%= LS.General.PathPrefix() %>images/edit.png" width="16" height="16"/></a></td>
                    <td class="lock"><a href="#" class="altertextlanguages" data-type="template" data-id="<%= HttpUtility.HtmlEncode(row["templateid"]) %>"><img alt="lang" src="<%= LS.General.PathPrefix() %>images/translate.png" width="16" height="16"/></a></td>
                    <td><a href="<%= LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx" rel="deltemplate" class="table-action-deletelink"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
                </tr>
            <% } %>
                <tr class="dummy">
                    <td><img src="<%= LS.General.PathPrefix() %>images/card-export.png" width="16" height="16" /></td>
                    <td axis="templateid" class="dummy lock"></td>
                    <td axis="name" style="border-right: none;"></td>
                    <td axis="attachments" class="lock"></td>
                    <td><a href="<%= LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx?action=changetemplatetext" class="changetemplate"><img src="<%= LS.General.PathPrefix() %>images/edit.png" width="16" height="16"/></a></td>
                    <td class="lock">
                    <td><a href="<%= LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx" rel="deltemplate" class="table-action-deletelink"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
                </tr>
        </tbody>
    </table>
  
<% } else if (Request["action"] == "getCustomFields") { %>
    <a href="<%= LS.General.PathPrefix() %>configuration/TicketContent/TicketContentActions.aspx?action=addcustomfield" rel="tblcustomfields" class="btn AddForm addcustomfield" title="Add Custom Field"><img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add Custom Field</a>
                &nbsp;<a href="#" data-expanded="0" id="expandcustomvalues" class="btn"><img width="9" height="9" style="padding-top:1px;" src="<%= LS.General.PathPrefix() %>images/expand.gif">&nbsp;Expand all values</a>
                <img align="absmiddle" class="infoImageBalloon" style="cursor: help;" src="<%= LS.General.PathPrefix() %>images/unknown16.png" width="16" height="16" rel="1Custom fields are used to add more information depending on the ticket type. When using a combobox or radio buttons it is even possible to display even more custom fields, depending on the selected value. <br/><br/>A color combobox will do the same as a regular combobox but will also make it possible to give a color to all or specific values, making it easier to distinguish between similar issues. "/>
                <br/>
                <br/>
                <table id="tblcustomfields" cellspacing="0" cellpadding="0" class="configtable" data-ctsecret="<%= HttpUtility.HtmlEncode(LS.User.Current().ConfigTableSecret) %>">
                    <thead>
                        <tr>
                            <th width="16">&nbsp;</th>
                            <th class="dummy">&nbsp;</th>
                            <th>Name (label)</th>
                            <th width="115">Info (what is this?)</th>
                            <th width="105">Type</th>
                            <th width="35">Used</th>
                            <th width="455">Values</th>
                            <th width="16">&nbsp;</th>
                            <th width="16"></th>
                        </tr>
                    </thead>
                    <tbody>
                     <% foreach (DataRow row in DsCustomFields.Rows) { %>
                            <tr>
                                <td><img src="<%= LS.General.PathPrefix() %>images/customfields<%= row["name"].ToString() == "OLD_TICKET_ID" ? "2" : "" %>.png" width="16" height="16" /></td>
                                <td axis="fieldid" class="dummy lock"><%= HttpUtility.HtmlEncode(row["fieldid"].ToString()) %></td>
                                <td axis="name" <% if (row["name"].ToString() == "OLD_TICKET_ID") { %>class="lock"<% } %>><%= HttpUtility.HtmlEncode(row["name"].ToString()) %></td>
                                <td axis="labeltext" <% if (row["name"].ToString() == "OLD_TICKET_ID") { %>class="lock"<% } %>><%= HttpUtility.HtmlEncode(row["labeltext"].ToString()) %></td>
                                <td  <% if (row["name"].ToString() == "OLD_TICKET_ID") { %>class="lock"<% } %>>
                                    <% if (row["name"].ToString() == "OLD_TICKET_ID") { %>
                                        Numeric
                                    <% } else { %>
                                        <select class="customtypeselect" title="type" name="type" style="font-size:11px;">
                                            <% foreach (DataRow typerow in CustomFieldTypes.Rows) { %>
                                                <option value="<%= HttpUtility.HtmlEncode(typerow["typeid"]) %>" <% if ((int)row["type"] == (int)typerow["typeid"]) { %> selected='selected'<%} %>><%= HttpUtility.HtmlEncode(typerow["typename"]) %></option>
                                            <% } %>
                                        </select>
                                    <% } %>
                                </td>
                                <td class="lock"><%= (int)row["linkcount"] > 0 ? "Yes" : "No" %></td>
                                <td class="lock"  <% if (row["name"].ToString() == "OLD_TICKET_ID") { %>class="lock"<% } %>>
                                    <a href="#" class="showdetails" <% if ((int)row["type"] != 4 && (int)row["type"] != 5 && (int)row["type"] != 10 && (int)row["type"] != 12) { %>style="display: none;"<%} %>><img src="<%= LS.General.PathPrefix() %>images/expand.gif" width="9" height="9" style="padding-top:1px;"/>&nbsp;Show values</a>
                                    <span class="shownovalues" style="color: lightgrey; <% if ((int)row["type"] == 4 || (int)row["type"] == 5 || (int)row["type"] == 10 || (int)row["type"] == 12) { %>display: none;<%} %>">No values needed.</span>
                                    <div style="display: none;">
                                        <a href="#" class="btn addvalues" data-fid="<%= HttpUtility.HtmlEncode(row["fieldid"].ToString()) %>" style="margin-left: 5px; margin-top: 10px; margin-bottom: 5px;"><img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px;"/>&nbsp;Values</a>
                                        <% foreach (DataRow subrow in LS.DB.ExecuteDataset("SELECT * FROM htblcustomfieldvalues WHERE fieldid = @p1 AND value NOT LIKE 'Filled In'", LS.DB.NewDBParameter("@p1", row["fieldid"])).Rows) { %>
                                            <div style="width: 100%;" data-fvid="<%= HttpUtility.HtmlEncode(subrow["fieldvalueid"]) %>">
                                                <div class="lijntje" style="position: relative;">
                                                    <a href="#" style="float: right; margin-right: 10px;" class="removevalue"><img src="../../images/delete16.png" width="16" height="16"/></a>
                                                    <div class="customfieldcolorselect" style="<% if ((int)row["type"] != 10) { %>display: none;<%} %>">
                                                        <img alt="" width="16" height="16" src="<%= LS.General.PathPrefix() %>images/dynamic/<%= HttpUtility.HtmlEncode(subrow["color2"].ToString().Replace("#", "")) %>.png"/>
                                                    </div>
                                                    <span class="grr editcustomvalue" title="<%= HttpUtility.HtmlEncode(subrow["value"]) %>" ><%= HttpUtility.HtmlEncode(subrow["value"]) %></span>
                                                </div>
                                                
                                            </div>
                                        <% } %>
                                    </div>
                                </td>
                                <td class="lock" valign="top">
                                     <% if (row["name"].ToString() != "OLD_TICKET_ID") { %>
                                        <a href="#" class="alteritemlanguages" data-type="customfield" data-id="<%= HttpUtility.HtmlEncode(row["fieldid"]) %>"><img alt="lang" src="<%= LS.General.PathPrefix() %>images/translate.png" width="16" height="16"/></a>
                                    <% } %>
                                </td>
                                <td valign="top" class="lock">
                                    <% if (row["name"].ToString() != "OLD_TICKET_ID") { %>
                                        <a href="#" class="delcustomfield"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a>
                                    <% } %>
                                </td>
                            </tr>
                      <% } %>
                            <tr class="dummy">
                                <td><img src="<%= LS.General.PathPrefix() %>images/customfields.png" width="16" height="16" width="16" height="16"/></td>
                                <td axis="fieldid" class="dummy lock"></td>
                                <td axis="name"></td>
                                <td axis="labeltext"></td>
                                <td></td>
                                <td class="lock"></td>
                                <td class="lock"></td>
                                <td class="lock"  valign="top"></td>
                                <td  valign="top"><a href="#" class="delcustomfield"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a></td>
                            </tr>
                    </tbody>
                </table>
<% } else if (Request["action"] == "addticketsource" && !IsPostBack) { %>
<style type="text/css">
    #DialogLoader
    {
        overflow: visible !important;
        height: auto !important;
        max-height: none !important;
        max-width: none !important;
    }
</style>
<script type="text/javascript">
    $('#addsourcefrm #icon').LSSlimSelect();
</script>

<asp:PlaceHolder runat="server" ID="addticketsource" />    
<% } else if (Request["action"] == "delsource" && !IsPostBack) { %>
<style type="text/css">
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
<script type="text/javascript">
    $(document).ready(function () {
        $(".ui-dialog-buttonset").children().first().addClass("ui-state-disabled");
        $(".ui-dialog-buttonset").children().first("button").prop("disabled", true);
    });

    $(document).off('click', '#replacementSourceTbl tr');
    $(document).on('click', '#replacementSourceTbl tr', function (e) {
        $('#replacementSourceTbl tr').removeClass('selected');
        $('#repl').val($(this).attr('data-sid'));
        $(this).addClass('selected');
        $(".ui-dialog-buttonset").children().first().removeClass("ui-state-disabled");
        $(".ui-dialog-buttonset").children().first("button").prop("disabled", false);
    });
</script>
<asp:PlaceHolder runat="server" ID="delsource" />    
<% } else if (Request["action"] == "delticketstate" && !IsPostBack) { %>
<style type="text/css">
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
<script type="text/javascript">
    $(document).ready(function () {
        $(".ui-dialog-buttonset").children().first().addClass("ui-state-disabled");
        $(".ui-dialog-buttonset").children().first("button").prop("disabled", true);
    });

    $(document).off('click', '#replacementStatesTbl tr');
    $(document).on('click', '#replacementStatesTbl tr', function (e) {
        $('#replacementStatesTbl tr.selectedrow').each(function () {
            $(this).css('color', $(this).attr('data-color')).removeClass('selectedrow');
        });
        $('#delticketstatefrm #newid').val($(this).attr('data-id'));
        $(this).css('color', '#ffffff').addClass('selectedrow');
        $(".ui-dialog-buttonset").children().first().removeClass("ui-state-disabled");
        $(".ui-dialog-buttonset").children().first("button").prop("disabled", false);
    });
</script>
    <asp:PlaceHolder runat="server" ID="delticketstate" /> 
<% } else if (Request["action"] == "delpriority" && !IsPostBack) { %>
<style type="text/css">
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
<script type="text/javascript">
    $(document).ready(function () {
        $(".ui-dialog-buttonset").children().first().addClass("ui-state-disabled");
        $(".ui-dialog-buttonset").children().first("button").prop("disabled", true);
    });

    $(document).off('click', '#replacementPrioritiesTbl tr');
    $(document).on('click', '#replacementPrioritiesTbl tr', function (e) {
        $('#replacementPrioritiesTbl tr.selectedrow').each(function () {
            $(this).css('color', $(this).attr('data-color')).removeClass('selectedrow');
        });
        $('#delpriorityfrm #newid').val($(this).attr('data-id'));
        $(this).css('color', '#ffffff').addClass('selectedrow');
        $(".ui-dialog-buttonset").children().first().removeClass("ui-state-disabled");
        $(".ui-dialog-buttonset").children().first("button").prop("disabled", false);
    });
</script>
<asp:PlaceHolder runat="server" ID="delpriority" /> 
<% } else if (Request["action"] == "delteam" && !IsPostBack) { %>
<style type="text/css">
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
<script type="text/javascript">
    $(document).ready(function () {
        $(".ui-dialog-buttonset").children().first().addClass("ui-state-disabled");
        $(".ui-dialog-buttonset").children().first("button").prop("disabled", true);
    });

    $(document).off('click', '#replacementTeamsTbl tr');
    $(document).on('click', '#replacementTeamsTbl tr', function (e) {
        $('#replacementTeamsTbl tr.selectedrow').each(function () {
            $(this).css('color', $(this).attr('data-color')).removeClass('selectedrow');
        });
        $('#delteamfrm #newid').val($(this).attr('data-id'));
        $(this).css('color', '#ffffff').addClass('selectedrow');
        $(".ui-dialog-buttonset").children().first().removeClass("ui-state-disabled");
        $(".ui-dialog-buttonset").children().first("button").prop("disabled", false);
    });
</script>
<asp:PlaceHolder runat="server" ID="delteam" /> 
<% } %>
