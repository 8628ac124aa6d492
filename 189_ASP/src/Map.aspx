<%@ Page Title="" Language="C#" MasterPageFile="~/main.master" AutoEventWireup="true" ResponseEncoding="utf-8" EnableViewState="false" Inherits="Maps" EnableEventValidation="false" %>

<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="server">
    <title><%= Request["AssetID"] != null && Request["AssetID"].ToString() != "" && Request["new"] != "1" ? Server.HtmlEncode(assetdata.Rows[0]["Assetname"].ToString()) : "Miletra | New location" %></title>
    <link rel="stylesheet" type="text/css" href="<%=LS.General.PathPrefix()%>css/Navigation.css.aspx?<%: LS.General.GetWebversion()%><%: LS.User.Current().DarkMode?"dark":"" %>" />
    <style type="text/css">
        #items 
        {
            width: 140px;
            height: 330px;   
            float: left;
            overflow-y: auto;
        }
        #items div 
        {
            float: left;   
            height: auto;
            margin: 2px;
            padding: 3px;
            border: dashed 1px #09f;
        }
        #items div span, #items div img 
        {
            float: left; 
            margin-right: 2px;  
        }
        .draggable 
        {
            box-shadow: 7px 6px 8px #777777;
            border-radius: 5px;
        }
        .draggable:hover, .draggable a:hover, .draggable img:hover
        {
            cursor: move;   
        }
        .delmapasset {
            float: right;
            margin-left: 3px;
            cursor: pointer;
        }
        .delmapasset img:hover {
            cursor: pointer !important;
        }
        #map 
        {
            float: left;
            position: relative;
            width: 100%;
        }
        .assetpin
        { 
            height: auto;
            margin: 2px;
            padding: 3px;
            z-index: 4;
            background:#121212;
	        background:linear-gradient(#666666, #121212);
	        border: 1px solid #555555;
        }
        .assetpin span, .assetpin img 
        {
            margin-right: 2px;   
        }
        #map a
        {
            color: #ffffff !important;
        }
        
        #usercontent {
            border-top: medium none;
            float: none;
            left: auto;
            margin: 0 0 10px 110px;
            min-height: 575px;
            padding: 0 0 10px <%: (LS.General.GetNavigationLeftWidth()+11) %>px;
            position: static;
            top: auto;
            width: auto;
        }
        
        #frfileupload iframe {
            border: none;
            width: 100%;
            height: 130px;
            overflow: hidden;  
            border:0;
            width: 100%;
            height: 100%; 
        }
        .hidden {
            display: none;
        }
        #doarrow 
        {
            position: absolute; 
            behavior:url(-ms-transform.htc); 
            transform:rotate(-42deg); 
            top: 170px; 
            left: 152px;
            z-index: 5;
            display: none;
        }
        
        div.assetpin:after {
	        content:"";
	        position:absolute;
	        bottom:-15px; /* value = - border-top-width - border-bottom-width */
	        left:2px; /* controls horizontal position */
	        border-width:15px 10px 0; /* vary these values to change the angle of the vertex */
	        border-style:solid;
	        border-color: #121212 transparent;
            display:block; 
            width:0;
        }
        
        div.positionedasset:after
        {
            content:"";
	        position:absolute;
	        bottom:-14px; /* value = - border-top-width - border-bottom-width */
	        left:2px; /* controls horizontal position */
	        border-width:15px 10px 0; /* vary these values to change the angle of the vertex */
	        border-style:solid;
	        border-color: #00333E transparent;
            display:block; 
            width:0;
        }
        #map div.positionedasset
        { 
            height: auto;
            margin: 2px;
            padding: 3px;
            z-index: 9;
            background:#00333E;
	        background:linear-gradient(#0077ff, #00333E);
	        border: none;
        }
        .hiddenpin {
            font-size:0px;
            line-height:0;
            margin:0;
            padding:0;
        }

        .dragimg {
            vertical-align: middle;
        }
    </style> 
    <script src="<%=LS.General.PathPrefix()%>js/JSON2.js" type="text/javascript"></script>
    <% if (assetdata.Rows.Count > 0 || Request["new"] == "1"/*new asset*/)
                { %>
    <script type="text/javascript">

        // will hold assets added this turn
        var addedassets = new Array();
        var addednr = 0;
        var assetid = Math.round(Math.random()*(-10000) - 1);
        var imgpercent = 100;
        <% if (Request["new"] != "1"){ %>assetid = '<%: Request["assetid"] %>';<%} %>
        var keypressed = true;
        var mapscrolling = true;
        var locationfill = false;
        var zoom = 1;
        var scale = 1;
        $(document).ready(function () {
        
            var currentMousePos = { x: -1, y: -1 };
            $(document).mousemove(function(event) {
                currentMousePos.x = event.pageX;
                currentMousePos.y = event.pageY;
            });

            // drop on the map
            $('#usercontent').droppable({
                drop: function (event, ui) {
                    ui.draggable.css('top', ui.position.top + 'px');
                    ui.draggable.css('left', ui.position.left + 'px');
                    ui.draggable.attr('data-left', ui.position.left);
                    ui.draggable.attr('data-top', ui.position.top);
                    $('#map').append(ui.draggable);
                    setDraggable();
                }, tolerance: 'touch'
            });

            $(document).on('click', '.delmapasset', function(e) {
                e.preventDefault();
                $('#relationstodelete').val($('#relationstodelete').val() + ($('#relationstodelete').val() == '' ? '' : ';') + $(this).parent().parent().data('relation'));
                $(this).parent().parent().remove();

                //Code below: remove asset from assetlist
                var assetName = $(this).parent().text();
                var oneRow = addedassets.filter(function(k) {
                    return (k[1] == assetName);
                });

                var newAssetList = addedassets;
                addedassets.filter(function (v, i) {
                    if (v == oneRow[0]) {
                        newAssetList.splice(i, 1);
                    }
                });

                addedassets = newAssetList;
            });

            $("#slider-range").slider({
                range: "min",
                min: 50,
                max: 200,
                start: 100,
                values: 0,
                slide: function (event, ui) {
                    doSliderSlide(ui.value);
                }
            });
            $("#slider-range").slider('value', 100);

            $(document).on('click', '#restslider', function(e) {
                e.preventDefault();
                $("#slider-range").slider("value", $("#slider-range").slider("option", "start") );
                imgpercent = 100;
                $('#map').css({ 'zoom': '100%', '-moz-transform': 'scale(1)' });
                $('#map').attr('data-zoom', 1);
                $('#sliderdata').html('100%');
                $(window).resize();
            });

            var shownames = true;
            $(document).on('click', '#showallnames', function (e) {
                e.preventDefault();
                if (shownames) {
                    $('#map .draggable span, #map .draggable div').addClass('hiddenpin');
                    $('#map .draggable').css('width', '18px');
                    $('#map .draggable .delmapasset').hide();
                    $(this).find('td:first-child img').attr('src', '<%= LS.General.PathPrefix() %>images/eye.png');
                    shownames = false;
                }
                else {
                    $('#map .draggable span, #map .draggable div').removeClass('hiddenpin');
                    $('#map .draggable .delmapasset').show();
                    setAllPins();
                    $(this).find('td:first-child img').attr('src', '<%= LS.General.PathPrefix() %>images/eye-red.png');
                    shownames = true;
                }
            });

            $(document).on('click', '#map .draggable .dragimg', function () {
                if (!$(this).parent().find('span').hasClass('hiddenpin')) {
                    $(this).parent().find('span, div').addClass('hiddenpin');
                    $(this).parent().css('width', '18px');
                    $(this).parent().find('.delmapasset').hide();
                }
                else {
                    $(this).parent().find('span, div').removeClass('hiddenpin');
                    $(this).parent().find('.delmapasset').show();
                    setSinglePin($(this).parent());
                }
            });

            $(document).on('click', '#resetassets', function(e) {
                e.preventDefault();
                $("#slider-range").slider("value", $("#slider-range").slider("option", "start") );
                imgpercent = 100;
                $('#map').css({ 'zoom': '100%', '-moz-transform': 'scale(1)' });
                $('#sliderdata').html('100%');
            
                if($.browser.firefox == true) $('#map').css({'margin-top': '0px', 'margin-left': '0px'});
            
                $('#map .draggable span').css('display', null);
                $('.delmapasset').css('display', null);
            
                var currentheight = $(window).scrollTop() + 5;
                var currentwidth = $(window).scrollLeft() + 5;
                var widests = 0;
            
                $('.assetpin').each(function() { 
                    $(this).css({ 'left': currentwidth + 'px', 'top': currentheight + 'px', 'border': 'dashed 1px #f11'});
                    $(this).attr('data-left', currentwidth);
                    $(this).attr('data-top', currentheight);

                    currentheight += 30 + parseInt($(this).find('div').length) * 16;
                    
                    if(widests < $(this).width() + currentwidth) widests = $(this).width() + currentwidth;
                    if(currentheight > $('#headimg').height() - 25) {
                        currentheight = 5;
                        currentwidth += widests + 5;
                    }
                });
                setAllPins();
                setDraggable();
            });

            $(document).on('click', '#savemap', function(e) {
                e.preventDefault();
                if($('#location').val() == "") {
                    CustomAlert('No location name entered.', 'Error', 'error');
                }
                else {
                    var assets = new Object();
                    var todelete = $('#relationstodelete').val().split(';');
                    $('.assetpin').each(function() {
                        var top = parseInt($(this).attr('data-top'));
                        top += parseInt($(this).find('div').length * 16);
                        assets[parseInt($(this).data('relation'))] = parseInt($(this).attr('data-left')) + ';' + top;
                    });
                    $('#items div').each(function() {
                        assets[parseInt($(this).data('relation'))] = '-1;-1';
                    });
                    $.post('<%=LS.General.PathPrefix()%>AssetActions.aspx?action=savemap&assetid=' + assetid, { "Relations": JSON.stringify(assets), "delete": JSON.stringify(todelete), "description": $('#description').val(), "location": $('#location').val(), "relationsadd": $('#relationstoadd').val() }, function(data) {
                        var dat = JSON.parse(data);
                        if(dat.Error) {
                            CustomAlert(dat.Emsg, "Error", "error");
                        }
                        else {
                            window.onbeforeunload = null;
                            window.location = "<%=LS.General.PathPrefix()%>asset.aspx?assetid=" + dat.AddedRows[0][0];
                        }
                    });
                }
            });

            $(document).on('click', '#deletemap', function(e) {
                e.preventDefault();
                CustomConfirmdialog('Are you sure you want to delete this location?', function (data) {
                    if (data) {
                        $.post('<%=LS.General.PathPrefix()%>AssetActions.aspx?action=deletemap&assetid=' + assetid,'', function(data) {
                            window.onbeforeunload = null;
                            window.location = "<%=LS.General.PathPrefix()%>Default.aspx";
                        });
                    }
                    else return false;
                });
            });
        
            $(document).on('click', '#addassets', function(e) {
                e.preventDefault();
                StandardAppendDialog('<%=LS.General.PathPrefix()%>AssetActions.aspx?action=selectasset&multiple=1&type=location', 'Add assets', function (data) {
                    var obj = jQuery.parseJSON(data);
                    if (obj.Error) {
                        CustomAlert(obj.Emsg, "Error", "error");
                    }
                    else {
                        var assets = new Array();
                        var allok = true;
                        var err = 'Some of these assets have already been added.';
                        for(var i = 0; i < obj.AddedRows.length; i++) {
                            for(var j = 0; j < addedassets.length; j++) {
                                if(addedassets[j][0] == obj.AddedRows[i][0]) {
                                    allok = false;
                                    break;
                                }
                            }
                            <% if (Request["new"] != "1"){ %> 
                                if(obj.AddedRows[i][0] == '<%: Request["assetid"] %>') {err = 'Assets cannot be placed on itself.'; allok = false; break;} 
                            <%} %>
                            if(!allok) break;
                            assets.push(obj.AddedRows[i][0]);
                        }   
                        if(allok) {
                            var currentheight = $(window).scrollTop() + 55;
                            var currentwidth = $(window).scrollLeft() + 5;
                            var widests = 50;
                            for(var i = 0; i < obj.AddedRows.length; i++) {
                                if($('.assetpin').length < 30) {
                                    while(collisionDetection(currentwidth, currentheight)) {
                                        currentheight += 5;
                                        if(currentheight > 450 || currentheight > $('#headimg').height() - 25) {
                                            currentheight = 5; 
                                            currentwidth += widests + 20;
                                        }
                                    }
                                }
                                addednr--;
                        
                                var childhtml = '<div data-left="' + (currentwidth - parseInt($('#headimg').css('left') == 'auto' ? '0' : $('#headimg').css('left'))) + '" data-top="' + (currentheight - parseInt($('#headimg').css('top') == 'auto' ? '0' : $('#headimg').css('top'))) + '" style="position: absolute; left: ' + currentwidth + 'px; top: ' + currentheight + 'px; border: dashed 1px #f11;white-space: nowrap" class="ui-widget-content draggable stippel ui-draggable assetpin" data-relation="' + addednr + '" title="' + htmlEncode(obj.AddedRows[i][1]) + '"><img class="dragimg" src="<%=LS.General.PathPrefix()%>images/' + htmlEncode(obj.AddedRows[i][2]) + '" width="16" height="16"/><span><a class="popup" style="display:inline-block" href="<%=LS.General.PathPrefix()%>asset.aspx?AssetID=' + htmlEncode(obj.AddedRows[i][0]) + '" rel="' + htmlEncode(obj.AddedRows[i][0]) + '">' + htmlEncode(obj.AddedRows[i][1]) + '</a><a href="#" title="delete" class="delmapasset" style="display:inline-block"><img alt="del" src="<%=LS.General.PathPrefix()%>images/delete.png" width="10" height="10" /></a></span>';
                                if(obj.AddedRows[i][3] != "" && obj.AddedRows[i][4] != "")
                                {
                                    childhtml += '<div class="lastlogon" style="margin-top: 2px;"><img src="<%=LS.General.PathPrefix()%>thumbnail.aspx?user=' + htmlEncode(obj.AddedRows[i][3]) + '&domain=' + htmlEncode(obj.AddedRows[i][4]) + '&size=16' + htmlEncode(obj.AddedRows[i][7]) + '" alt="" width="16" height="16" style="border-radius: 2px;"/>';
                                    if(!(obj.AddedRows[i][4] == ".." && obj.AddedRows[i][3] == "Unauthenticated")){
                                        childhtml += '<a href="<%=LS.General.PathPrefix()%>user.aspx?username=' + htmlEncode(obj.AddedRows[i][3]) + '&userdomain=' + htmlEncode(obj.AddedRows[i][4]) + '" class="popup" rel="u||' + htmlEncode(obj.AddedRows[i][4]) + '||' + htmlEncode(obj.AddedRows[i][3]) + '">' + htmlEncode(obj.AddedRows[i][5]) + '</a>';
                                    }else{
                                        childhtml += '<span>Built-in Admin</span>';
                                    }
                                    childhtml += '</div>';
                                }
                                if(obj.AddedRows[i][6] != "") {
                                    var rows = obj.AddedRows[i][6].split('|||||');
                                    for(var j = 0; j < rows.length; j++) {
                                        childhtml += '<div class="locrelation" style="margin-top: 2px;"><img src="<%=LS.General.PathPrefix()%>thumbnail.aspx?user=' + htmlEncode(rows[j].split('|||')[0]) + '&domain=' + htmlEncode(rows[j].split('|||')[1]) + '&size=16' + htmlEncode(rows[j].split('|||')[3]) + '" alt="" width="16" height="16" style=" border-radius: 2px;"/>';
                                        if(!(rows[j].split('|||')[1] == ".." && rows[j].split('|||')[0] == "Unauthenticated")){
                                            childhtml += '<a href="<%=LS.General.PathPrefix()%>user.aspx?username=' + htmlEncode(rows[j].split('|||')[0]) + '&userdomain=' + htmlEncode(rows[j].split('|||')[1]) + '" class="popup" rel="u||' + htmlEncode(rows[j].split('|||')[1]) + '||' + htmlEncode(rows[j].split('|||')[0]) + '">' + htmlEncode(rows[j].split('|||')[2]) + '</a>';  
                                        }else{
                                            childhtml += '<span>Built-in Admin</span>';
                                        }
                                        childhtml += '</div>';
                                    }
                                }

                                childhtml += '</div>';
                                $('#map').append(childhtml);

                                addedassets.push(obj.AddedRows[i]);
                                $('#relationstoadd').val($('#relationstoadd').val() + ($('#relationstoadd').val() == '' ? '' : ';') + addednr + '|' + obj.AddedRows[i][0]);
                                currentheight += 30;
                                if(widests < $("#map").find("[data-relation='" + addednr + "']").width()) widests = $("#map").find("[data-relation='" + addednr + "']").width();
                                if(currentheight > $('#headimg').height() - 25) {
                                    currentheight = 5;
                                    currentwidth += widests + 20;
                                }
                            }
                    
                            setDraggable();
                        }
                        else CustomAlert(err, 'Error', 'error');
                    }
                }, '900px');
            });
        
            $("#frfileupload iframe").attr("src", '<%=LS.General.PathPrefix()%>AssetActions.aspx?action=imgupload&assetid=' + assetid); //reload iframe FIX

            $("#frfileupload").dialog({
                autoOpen: false,
                title: "Upload image",
                width: "440px",
                close: function (event, ui) { UploadImg(event, ui); },
                modal: true,
                draggable: false,
                buttons: {
                    "Ok": function () {
                        //access iframe trick
                        $('#frfileupload iframe').contents().find('#btnOKimg').click();
                        $('#frfileupload iframe').contents().find('#loading').css("visibility", "visible");

                    },
                    "Cancel": function () {
                        $(this).dialog("close");
                    }
                }
            });
            
            $(document).off('click', '#imgUpload');
            $(document).on('click', '#imgUpload', function (event) {
                event.preventDefault();
                $('#frfileupload iframe').contents().find('#btnOKimg').css("display", "none");
                $("#frfileupload").dialog('open');
            });
        
            <% 
                    if (Request["aid"] != null && Request["aid"] != "") {
                        var adt = LS.DB.ExecuteDataset(@"SELECT tsysAssetTypes.AssetTypeIcon16, tblAssets.AssetID, tblAssets.AssetName
                            FROM tblAssets INNER JOIN tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType
                            WHERE tblAssets.AssetID=@p1", true, LS.DB.NewDBParameter("@p1", Request["aid"])); %>
                    var currentheight = 55;
                    var currentwidth = 5;
                    var widests = 50;
                    while(collisionDetection(currentwidth, currentheight)) {
                        currentheight += 5;
                        if(currentheight > $('#headimg').height() - 25) {
                            currentheight = 5;
                            currentwidth += widests + 5;
                        }
                    }
                    $('#map').append('<div style="position: absolute; left: ' + currentwidth + 'px; top: ' + currentheight + 'px; border: dashed 1px #f11;" class="ui-widget-content draggable stippel ui-draggable assetpin positionedasset" data-relation="' + (--addednr) + '" data-left="' + currentwidth + '" data-top="' + currentheight + '" title="<%: adt.Rows[0]["AssetName"].ToString() %>"><img src="<%=LS.General.PathPrefix()%>images/<%: adt.Rows[0]["AssetTypeIcon16"].ToString() %>"/><span><a class="popup" href="<%=LS.General.PathPrefix()%>asset.aspx?AssetID=<%: adt.Rows[0]["AssetID"].ToString() %>" rel="<%: adt.Rows[0]["AssetID"].ToString() %>"><%: adt.Rows[0]["AssetName"].ToString() %></a></span><a href="#" title="delete" class="delmapasset"><img alt="del" src="<%=LS.General.PathPrefix()%>images/delete.png" width="10" height="10"/></a></div>');
                    if(widests < $("#map").find("[data-relation='" + addednr + "']").width() + currentwidth) widests = $("#map").find("[data-relation='" + addednr + "']").width() + currentwidth;

                    var daasset = new Array();
                    daasset[0] = '<%: adt.Rows[0]["AssetID"].ToString() %>';
                    daasset[1] = '<%: adt.Rows[0]["AssetName"].ToString() %>';
                    daasset[2] = '<%: adt.Rows[0]["AssetTypeIcon16"].ToString() %>';
                    addedassets.push(daasset);
                    $('#relationstoadd').val($('#relationstoadd').val() + ($('#relationstoadd').val() == '' ? '' : ';') + addednr + '|' + '<%: adt.Rows[0]["AssetID"].ToString() %>');
            <% } %>
            $(window).resize();
        });
    
        function setDraggable() {
            $(document).on('mouseover', '.draggable', function() {
                $(this).draggable({
                    zIndex:10000,
                    start: function (event, ui) {
                        $('#map a').removeClass('popup');
                        $(this).css('border', '');
                    
                        // remove existing hover 
                        $('#load').hide();
                        $(this).addClass('draggedAsset');
                    },
                    drag: function(evt,ui) {
                        // zoom fix
                        if($.browser.chrome) {
                            var changeLeft = ui.position.left - ui.originalPosition.left; // find change in left
                            ui.position.left = ui.originalPosition.left + changeLeft / (( scale)); // adjust new left by our zoomScale
                            var changeTop = ui.position.top - ui.originalPosition.top; // find change in top
                            ui.position.top = ui.originalPosition.top + changeTop / scale; // adjust new top by our zoomScale
                        }
                        else {
                            var zoom = $("#map").attr('data-zoom');
                            ui.position.left = ui.position.left / (( zoom)); 
                            ui.position.top = ui.position.top / zoom; 
                        }

                        // don't let draggable to get outside of the canvas
                        if (ui.position.left < 0) 
                            ui.position.left = 0;
                        if (ui.position.left + 16 > $('#headimg').width()) {
                            ui.position.left = $('#headimg').width() - 16;
                        }   
                        if (ui.position.top < 0)
                            ui.position.top = 0;
                        if (ui.position.top + $(this).height() > $('#headimg').height())
                            ui.position.top = $('#headimg').height() - $(this).height();
                    
                    },
                    stop: function (event, ui) {
                        $(this).attr('data-left', ui.position.left);
                        $(this).attr('data-top', ui.position.top);
                        $('#map a').not('.delmapasset').addClass('popup');
                        $(this).removeClass('draggedAsset');
                    }
                });
            });
        }
    
        function UploadImg(event, ui) {
            //reload iframe
            $("#frfileupload iframe").attr("src", $("#frfileupload iframe").attr("src"));
        }


        function closeIframe(data) {

            if (data == "error: no file selected") {
                CustomAlert("please select file", "Error", "error");
                //reload iframe
                $("#frfileupload iframe").attr("src", $("#frfileupload iframe").attr("src"));
                $('#frfileupload iframe').contents().find('#btnOKimg').css("display", "none");
            } else if (data == "Error: during uploading script") {
                CustomAlert("error during uploading file", "Error", "error");
                //reload iframe
                $("#frfileupload iframe").attr("src", $("#frfileupload iframe").attr("src"));
                $('#frfileupload iframe').contents().find('#btnOKimg').css("display", "none");
            } else if (data == "Error: filesize exeeded") {
                CustomAlert("Max size exceeded(standard 4MB)", "Error", "error");
                $("#frfileupload iframe").attr("src", $("#frfileupload iframe").attr("src"));
                $('#frfileupload iframe').contents().find('#btnOKimg').css("display", "none");
            }
            else {
                $('#headimg').css({ 'width': 'auto', 'height': 'auto' });
                $('#headimg').attr('src', '<%=LS.General.PathPrefix()%>img/spinnerLarge.gif');
                $('#frfileupload').dialog('close');
                setTimeout(function() {
                    $('#headimg').attr('src', '<%=LS.General.PathPrefix()%>assetpictures/' + assetid + '(temp).jpg?ddd=' + Math.round(Math.random()*10000));
                    $('#headimg').load(function() {
                        $(window).resize();
                    });
                }, 500);
            
            }
        }

        $(document).on('click', '#goback', function(e) {
            e.preventDefault();
            if($(this).attr('href') == '#') parent.history.back();
            else window.location = $(this).attr('href');
        });
    
        window.onbeforeunload = function() {
            return "Continue without saving?";
        };

        $(window).resize(function() {
            for(var i = 1; i < 6; i++) {
                $('#relationsNewHeader td:nth-child(' + i + ')').css('width', $('#userRelationsTable tr:nth-child(2) td:nth-child(' + i + ')').width() + 'px');
            }
            $('#mapparent').css({ 'width': $('#headimg').width() + 'px', 'height': $('#headimg').height() + 'px' });
        });
        
        function setSinglePin(thiselement)
        {
            var width = thiselement.find('span').css('display') == 'none' ? 18 : thiselement.find('span').width() + 20;
            var width2 = thiselement.find('span').css('display') == 'none' ? 18 : thiselement.find('div.lastlogon a').width() + 20;
            if(thiselement.find('span').css('display') != 'none') {
                thiselement.find('div.locrelation a').each(function () {
                    if(thiselement.width() + 20 > width2) width2 = thiselement.width() + 20;
                });
            }
            thiselement.css('width', width2 > width ? width2 : width + 'px');
            thiselement.css('height', thiselement.height() + 'px');
        }

        function htmlEncode(value) {
            if (value === undefined || value === null) return '';
            return String(value).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;').replace(/"/g, '&quot;').replace(/'/g, '&#39;');
        }
    </script>
    <% } %>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="server">
</asp:Content>
