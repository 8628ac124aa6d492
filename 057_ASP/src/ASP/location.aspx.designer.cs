using System;
using System.Web;
using System.Web.UI;

namespace ASP
{
    public class location_aspx : global::location, IHttpHandler
    {
        public location_aspx()
        {
            AppRelativeVirtualPath = "~/location.aspx";
        }

        private object LocationAssetId
        {
            get { return ((global::assetmaster)Master).ViewModel.Location.Rows[0]["AssetID"]; }
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();

            Title = "";
            MasterPageFile = "~/asset.master";
            ResponseEncoding = "utf-8";
            EnableViewState = false;
            EnableEventValidation = false;
            InitializeCulture();

            AddContentTemplate("assethead", new CompiledTemplateBuilder(BuildHeadContent));
            AddContentTemplate("assetdetail", new CompiledTemplateBuilder(BuildDetailContent));

            Request.ValidateInput();
        }

        private void BuildHeadContent(Control container)
        {
            container.SetRenderMethodDelegate(RenderHeadContent);
        }

        private void BuildDetailContent(Control container)
        {
            container.SetRenderMethodDelegate(RenderDetailContent);
        }

        private void RenderHeadContent(HtmlTextWriter writer, Control container)
        {
            string prefix = LS.General.PathPrefix();

            writer.Write("\r\n    ");
            LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewAssets);
            writer.Write("\r\n    <style type=\"text/css\">\r\n         ");
            if (LS.User.Current().IsInRole(LS.Enums.Permission.EditAssets))
            {
                writer.Write("\r\n            .draggable:hover, .draggable a:hover, .draggable img:hover\r\n            {\r\n                cursor: move;   \r\n            }\r\n         ");
            }
            writer.Write("\r\n        .delmapasset {\r\n            float: right;\r\n            margin-left: 3px;\r\n            cursor: pointer;\r\n        }\r\n        .delmapasset img:hover {\r\n            cursor: pointer !important;\r\n        }\r\n        #frfileupload iframe {\r\n            border: none;\r\n            width: 100%;\r\n            height: 130px;\r\n            overflow: hidden;  \r\n            border:0;\r\n            width: 100%;\r\n            height: 100%; \r\n        }\r\n\r\n        .dragimg {\r\n            vertical-align: middle;\r\n        }\r\n    </style>\r\n    <script type=\"text/javascript\">\r\n        var mapscrolling = false;\r\n        var keypressed = false;\r\n        var locationfill = false;\r\n        var addedassets = new Array();\r\n        var addednr = 0;\r\n        var savetimeout;\r\n        var scale = 1;\r\n        function showerrors()\r\n        {\r\n\t        $('#errorbox').css(\"visibility\", \"visible\");\r\n\t        $('#errorbox').css(\"height\", \"auto\");\r\n        }\r\n     \r\n         $(document).ready(function () {\r\n             \r\n            ");
            if (Request["print"] != null && Request["print"] == "1")
            {
                writer.Write("\r\n                var temp = $('#map').clone();\r\n                $('body').html(temp);\r\n            ");
            }
            writer.Write("\r\n\r\n            for(var i = 1; i < 6; i++) {\r\n                $('#relationsNewHeader td:nth-child(' + i + ')').css('width', $('#userRelationsTable tr:nth-child(2) td:nth-child(' + i + ')').width() + 'px');\r\n            }\r\n         \r\n            $(window).resize(function() {\r\n                for(var i = 1; i < 6; i++) {\r\n                    $('#relationsNewHeader td:nth-child(' + i + ')').css('width', $('#userRelationsTable tr:nth-child(2) td:nth-child(' + i + ')').width() + 'px');\r\n                }\r\n            });\r\n         \r\n            \r\n            ");
            if (relationoffset != "0;0")
            {
                writer.Write("\r\n                setAllPins();\r\n                $(window).scrollLeft('");
                writer.Write(HttpUtility.HtmlEncode(relationoffset.Split(';')[0]));
                writer.Write("' - 175);\r\n                $(window).scrollTop('");
                writer.Write(HttpUtility.HtmlEncode(relationoffset.Split(';')[1]));
                writer.Write("' - 100);\r\n            ");
            }
            writer.Write("\r\n             \r\n            $(\"#frfileupload iframe\").attr(\"src\", '");
            writer.Write(prefix);
            writer.Write("AssetActions.aspx?action=imgupload&assetid=");
            writer.Write(LocationAssetId);
            writer.Write("');\r\n            $(\"#frfileupload\").dialog({\r\n                autoOpen: false,\r\n                title: \"Upload image\",\r\n                width: \"440px\",\r\n                close: function (event, ui) { UploadImg(event, ui); },\r\n                modal: true,\r\n                draggable: false,\r\n                buttons: {\r\n                    \"Ok\": function () {\r\n                        //access iframe trick\r\n                        $('#frfileupload iframe').contents().find('#btnOKimg').click();\r\n                        $('#frfileupload iframe').contents().find('#loading').css(\"visibility\", \"visible\");\r\n\r\n                    },\r\n                    \"Cancel\": function () {\r\n                        $(this).dialog(\"close\");\r\n                    }\r\n                }\r\n            });\r\n            \r\n            $(document).off('click', '#imgUpload');\r\n            $(document).on('click', '#imgUpload', function (event) {\r\n                event.preventDefault();\r\n                $('#frfileupload iframe').contents().find('#btnOKimg').css(\"display\", \"none\");\r\n                $(\"#frfileupload\").dialog('open');\r\n            });\r\n\r\n            $(window).trigger('resize');\r\n        });\r\n        \r\n        //IE contains fix\r\n        jQuery.expr[':'].Contains = function (a, i, m) {\r\n            return (a.textContent || a.innerText || \"\").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;\r\n        };\r\n\r\n        var shownames = true;\r\n        // code for location\r\n        $(document).on('click', '#showallnames', function (e) {\r\n            e.preventDefault();\r\n            if(shownames) {\r\n                $('#map .draggable span, #map .draggable div').addClass('hiddenpin');\r\n                $('#map .draggable').css('width', '18px');\r\n                $('#map .draggable .delmapasset').hide();\r\n                $(this).find('td:first-child img').attr('src', '");
            writer.Write(prefix);
            writer.Write("images/eye.png');\r\n                shownames = false;\r\n            }\r\n            else {\r\n                $('#map .draggable span, #map .draggable div').removeClass('hiddenpin');\r\n                $('#map .draggable .delmapasset').show();\r\n                setAllPins();\r\n                $(this).find('td:first-child img').attr('src', '");
            writer.Write(prefix);
            writer.Write("images/eye-red.png');\r\n                shownames = true;\r\n            }\r\n        });\r\n\r\n        $(document).on('click', '#map .draggable .dragimg', function () {\r\n            if (!$(this).parent().find('span').hasClass('hiddenpin')) {\r\n                $(this).parent().find('span, div').addClass('hiddenpin');\r\n                $(this).parent().css('width', '18px');\r\n                $(this).parent().find('.delmapasset').hide();\r\n            }\r\n            else {\r\n                $(this).parent().find('span, div').removeClass('hiddenpin');\r\n                $(this).parent().find('.delmapasset').show();\r\n                setSinglePin($(this).parent());\r\n            }\r\n        });\r\n        \r\n        function setDraggable() {\r\n            $(document).on('mouseover', '#map .draggable', function() {\r\n                $(this).draggable({\r\n                    //helper: 'clone',\r\n                    //handle: 'img',\r\n                    zIndex:10000,\r\n                    start: function (event, ui) {\r\n                        $('#map a').removeClass('popup');\r\n                        $(this).css('border', '');\r\n                    \r\n                        // remove existing hover \r\n                        $('#load').hide();\r\n                        $(this).addClass('draggedAsset');\r\n                    },\r\n                    drag: function(evt,ui) {\r\n                        // zoom fix\r\n                        if($.browser.chrome) {\r\n                            var changeLeft = ui.position.left - ui.originalPosition.left; // find change in left\r\n                            ui.position.left = ui.originalPosition.left + changeLeft / (( scale)); // adjust new left by our zoomScale\r\n                            var changeTop = ui.position.top - ui.originalPosition.top; // find change in top\r\n                            ui.position.top = ui.originalPosition.top + changeTop / scale; // adjust new top by our zoomScale\r\n                        }\r\n                        else {\r\n                            var zoom = $(\"#map\").attr('data-zoom');\r\n                            ui.position.left = ui.position.left / (( zoom)); \r\n                            ui.position.top = ui.position.top / zoom; \r\n                        }\r\n\r\n                        // don't let draggable to get outside of the canvas\r\n                        if (ui.position.left < 0) \r\n                            ui.position.left = 0;\r\n                        if (ui.position.left + 16 > $('#headimg').width()) {\r\n                            ui.position.left = $('#headimg').width() - 16;\r\n                        }   \r\n                        if (ui.position.top < 0)\r\n                            ui.position.top = 0;\r\n                        if (ui.position.top + $(this).height() > $('#headimg').height())\r\n                            ui.position.top = $('#headimg').height() - $(this).height();\r\n                    \r\n                    },\r\n                    stop: function (event, ui) {\r\n                        ui.helper.attr('data-left', ui.position.left);\r\n                        ui.helper.attr('data-top', ui.position.top);\r\n                        $('#map a').not('.delmapasset').addClass('popup');\r\n                        $(this).removeClass('draggedAsset');\r\n                        startHighlightSave();\r\n                        window.onbeforeunload = function() {\r\n                            return \"Continue without saving?\";\r\n                        };\r\n                    }\r\n                });\r\n            });\r\n        }\r\n        \r\n        $(document).on('click', '#resetassets', function(e) {\r\n            e.preventDefault();\r\n            $(\"#slider-range\").slider(\"value\", $(\"#slider-range\").slider(\"option\", \"start\") );\r\n            imgpercent = 100;\r\n            $('#map').css({ 'zoom': '100%', '-moz-transform': 'scale(1)' });\r\n            $('#sliderdata').html('100%');\r\n            scale = 1;\r\n            \r\n            if($.browser.firefox == true) $('#map').css({'margin-top': '0px', 'margin-left': '0px'});\r\n            \r\n            $('#map .draggable span').css('display', null);\r\n            $('.delmapasset').css('display', null);\r\n            \r\n            var currentheight = $(window).scrollTop() + 5;\r\n            var currentwidth = $(window).scrollLeft() + 5;\r\n            var widests = 0;\r\n            \r\n            $('.assetpin').each(function() {\r\n                $(this).css({ 'left': currentwidth + 'px', 'top': currentheight + 'px', 'border': 'dashed 1px #f11', 'width': $(this).find('span').width() + 40 + 'px', 'width': $(this).find('span').width() + 40 + 'px' });\r\n                $(this).attr('data-left', currentwidth);\r\n                $(this).attr('data-top', currentheight);\r\n                currentheight += 30 + parseInt($(this).find('div').length) * 16;\r\n                if(widests < $(this).width() + currentwidth) widests = $(this).width() + currentwidth;\r\n                if(currentheight > $('#headimg').height() - 25) {\r\n                    currentheight = 5;\r\n                    currentwidth += widests + 5;\r\n                }\r\n            });\r\n            setAllPins();\r\n            setDraggable();\r\n            startHighlightSave();\r\n            window.onbeforeunload = function() {\r\n                return \"Continue without saving?\";\r\n            };\r\n        });\r\n        \r\n        $(document).on('click', '#addassets', function(e) {\r\n            e.preventDefault();\r\n            StandardAppendDialog('");
            writer.Write(prefix);
            writer.Write("AssetActions.aspx?action=selectasset&multiple=1&type=location', 'Add assets', function (data) {\r\n                var obj = jQuery.parseJSON(data);\r\n                if (obj.Error) {\r\n                    CustomAlert(obj.Emsg, \"Error\", \"error\");\r\n                }\r\n                else {\r\n                    var assets = new Array();\r\n                    var allok = true;\r\n                    var err = 'Some of these assets have already been added.';\r\n                    for(var i = 0; i < obj.AddedRows.length; i++) {\r\n                        for(var j = 0; j < addedassets.length; j++) {\r\n                            if(addedassets[j][0] == obj.AddedRows[i][0]) {\r\n                                allok = false;\r\n                                break;\r\n                            }\r\n                        }\r\n                        ");
            if (Request["new"] != "1")
            {
                writer.Write(" \r\n                            if(obj.AddedRows[i][0] == '");
                writer.Write(HttpUtility.HtmlEncode(LocationAssetId));
                writer.Write("') {err = 'Assets cannot be placed on itself.'; allok = false; break;} \r\n                        ");
            }
            writer.Write("\r\n                        if(!allok) break;\r\n                        assets.push(obj.AddedRows[i][0]);\r\n                    }   \r\n                    if (allok) {\r\n                        var currentheight = $(window).scrollTop() + 55;\r\n                        var currentwidth = $(window).scrollLeft() + 5;\r\n                        var widests = 50;\r\n                        for (var i = 0; i < obj.AddedRows.length; i++) {\r\n                            if ($('.assetpin').length < 30) {\r\n                                while (collisionDetection(currentwidth, currentheight)) {\r\n                                    currentheight += 5;\r\n                                    if (currentheight > 450 || currentheight > $('#headimg').height() - 25) {\r\n                                        currentheight = 5;\r\n                                        currentwidth += widests + 20;\r\n                                    }\r\n                                }\r\n                            }\r\n                            addednr--;\r\n\r\n                            var childhtml = '<div data-left=\"' + (currentwidth - parseInt($('#headimg').css('left') === 'auto' ? '0' : $('#headimg').css('left'))) + '\" data-top=\"' + (currentheight - parseInt($('#headimg').css('top') == 'auto' ? '0' : $('#headimg').css('top'))) + '\" style=\"position: absolute; left: ' + currentwidth + 'px; top: ' + currentheight + 'px; border: dashed 1px #f11;white-space: nowrap\" class=\"ui-widget-content draggable stippel ui-draggable assetpin\" data-relation=\"' + addednr + '\" title=\"' + obj.AddedRows[i][1] + '\"><img class=\"dragimg\" src=\"");
            writer.Write(prefix);
            writer.Write("images/' + obj.AddedRows[i][2] + '\" width=\"16\" height=\"16\"/><span><a class=\"popup\" style=\"display:inline-block\" href=\"");
            writer.Write(prefix);
            writer.Write("asset.aspx?AssetID=' + obj.AddedRows[i][0] + '\" rel=\"' + obj.AddedRows[i][0] + '\">' + obj.AddedRows[i][1] + '</a><a href=\"#\" title=\"delete\" class=\"delmapasset\" style=\"display:inline-block\"><img alt=\"del\" src=\"");
            writer.Write(prefix);
            writer.Write("images/delete.png\" width=\"10\" height=\"10\"/></a></span>';\r\n                            if (obj.AddedRows[i][3] != \"\" && obj.AddedRows[i][4] != \"\") {\r\n                                childhtml += '<div class=\"lastlogon\" style=\"margin-top: 2px;\"><img src=\"");
            writer.Write(prefix);
            writer.Write("thumbnail.aspx?user=' + obj.AddedRows[i][3] + '&domain=' + obj.AddedRows[i][4] + '&size=16' + obj.AddedRows[i][7] + '\" alt=\"\" width=\"16\" height=\"16\" style=\"border-radius: 2px;\"/>';\r\n                                if (!(obj.AddedRows[i][4] === \"..\" && obj.AddedRows[i][3] === \"Unauthenticated\")) {\r\n                                    childhtml += '<a href=\"");
            writer.Write(prefix);
            writer.Write("user.aspx?username=' + obj.AddedRows[i][3] + '&userdomain=' + obj.AddedRows[i][4] + '\" class=\"popup\" rel=\"u||' + obj.AddedRows[i][4] + '||' + obj.AddedRows[i][3] + '\">' + obj.AddedRows[i][5] + '</a>';\r\n                                } else {\r\n                                    childhtml += '<span>Built-in Admin</span>';\r\n                                }\r\n                                childhtml += '</div>';\r\n                            }\r\n                            if (obj.AddedRows[i][6] != \"\") {\r\n                                var rows = obj.AddedRows[i][6].split('|||||');\r\n                                for (var j = 0; j < rows.length; j++) {\r\n                                    childhtml += '<div class=\"locrelation\" style=\"margin-top: 2px;\"><img src=\"");
            writer.Write(prefix);
            writer.Write("thumbnail.aspx?user=' + rows[j].split('|||')[0] + '&domain=' + rows[j].split('|||')[1] + '&size=16' + rows[j].split('|||')[3] + '\" alt=\"\" width=\"16\" height=\"16\" style=\"border-radius: 2px;\"/>';\r\n                                    if (!(rows[j].split('|||')[1] == \"..\" && rows[j].split('|||')[0] == \"Unauthenticated\")) {\r\n                                        childhtml += '<a href=\"");
            writer.Write(prefix);
            writer.Write("user.aspx?username=' + rows[j].split('|||')[0] + '&userdomain=' + rows[j].split('|||')[1] + '\" class=\"popup\" rel=\"u||' + rows[j].split('|||')[1] + '||' + rows[j].split('|||')[0] + '\">' + rows[j].split('|||')[2] + '</a>';\r\n                                    } else {\r\n                                        childhtml += '<span>Built-in Admin</span>';\r\n                                    }\r\n                                    childhtml += '</div>';\r\n                                }\r\n                            }\r\n\r\n                            childhtml += '</div>';\r\n                            $('#map').append(childhtml);\r\n\r\n                            addedassets.push(obj.AddedRows[i]);\r\n                            $('#relationstoadd').val($('#relationstoadd').val() + ($('#relationstoadd').val() == '' ? '' : ';') + addednr + '|' + obj.AddedRows[i][0]);\r\n                            currentheight += 30;\r\n                            if (widests < $(\"#map\").find(\"[data-relation='\" + addednr + \"']\").width()) widests = $(\"#map\").find(\"[data-relation='\" + addednr + \"']\").width();\r\n                            if (currentheight > $('#headimg').height() - 25) {\r\n                                currentheight = 5;\r\n                                currentwidth += widests + 20;\r\n                            }\r\n                        }\r\n\r\n                        setAllPins();\r\n                        setDraggable();\r\n                        startHighlightSave();\r\n                        window.onbeforeunload = function () {\r\n                            return \"Continue without saving?\";\r\n                        };\r\n                    }\r\n                    else {\r\n                        console.info(err);\r\n                        CustomAlert(err, 'Error', 'error');\r\n                    }\r\n                }\r\n            }, '900px');\r\n        });\r\n\r\n        $(document).on('click', '.delmapasset', function(e) {\r\n            e.preventDefault();\r\n            $('#relationstodelete').val($('#relationstodelete').val() + ($('#relationstodelete').val() == '' ? '' : ';') + $(this).parent().parent().data('relation'));\r\n            $(this).parent().parent().remove();\r\n            startHighlightSave();\r\n            window.onbeforeunload = function() {\r\n                return \"Continue without saving?\";\r\n            };\r\n        });\r\n        \r\n        $(document).on('click', '#savemap', function(e) {\r\n            e.preventDefault();\r\n            ShowLoading();\r\n            $('#savemap').parent().hide();\r\n            \r\n            var assets = new Object();\r\n            var todelete = $('#relationstodelete').val().split(';');\r\n            $('.assetpin').each(function() {\r\n                var top = parseInt($(this).attr('data-top'));\r\n                top += parseInt($(this).find('div').length * 16);\r\n                assets[parseInt($(this).data('relation'))] = parseInt($(this).attr('data-left')) + ';' + top;\r\n            });\r\n            $('#items div').each(function() {\r\n                assets[parseInt($(this).data('relation'))] = '-1;-1';\r\n            });\r\n            $.post('");
            writer.Write(prefix);
            writer.Write("AssetActions.aspx?action=savemap2&assetid=");
            writer.Write(LocationAssetId);
            writer.Write("', { \"Relations\": JSON.stringify(assets), \"delete\": JSON.stringify(todelete), \"relationsadd\": $('#relationstoadd').val() }, function(data) {\r\n                var dat = JSON.parse(data);\r\n                if(dat.Error) {\r\n                    CustomAlert(dat.Emsg, \"Error\", \"error\");\r\n                }\r\n                else {\r\n                    $('#relationstodelete').val('');\r\n                    $('#relationstoadd').val('');\r\n                    window.onbeforeunload = null;\r\n                    clearTimeout(savetimeout);\r\n                    $('#savemap').parent().hide();\r\n                    $('#locationsaveinfo').parent().show();\r\n                    $('#locationsaveinfo').parent().effect('highlight', 2000);\r\n                    $('#locationsaveinfo').parent().hide(2000);\r\n                }\r\n                HideLoading();\r\n            });\r\n        });\r\n        \r\n        function ShowLoading() {\r\n            $(\"#loadingDialog\").show();\r\n            $(\"#loadingDialog2\").show();\r\n        }\r\n        function HideLoading() {\r\n            $(\"#loadingDialog\").hide();\r\n            $(\"#loadingDialog2\").hide();\r\n        }\r\n        \r\n        function UploadImg(event, ui) {\r\n        //reload iframe\r\n        $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n        //var json = $.parseJSON(data);\r\n        // alert(data);\r\n    }\r\n\r\n\r\n    function closeIframe(data) {\r\n\r\n        if (data == \"error: no file selected\") {\r\n            CustomAlert(\"please select file\", \"Error\", \"error\");\r\n            //reload iframe\r\n            $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n            $('#frfileupload iframe').contents().find('#btnOKimg').css(\"display\", \"none\");\r\n        } else if (data == \"Error: during uploading script\") {\r\n            CustomAlert(\"error during uploading file\", \"Error\", \"error\");\r\n            //reload iframe\r\n            $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n            $('#frfileupload iframe').contents().find('#btnOKimg').css(\"display\", \"none\");\r\n        } else if (data == \"Error: filesize exeeded\") {\r\n            CustomAlert(\"Max size exceeded(standard 4MB)\", \"Error\", \"error\");\r\n            $(\"#frfileupload iframe\").attr(\"src\", $(\"#frfileupload iframe\").attr(\"src\"));\r\n            $('#frfileupload iframe').contents().find('#btnOKimg').css(\"display\", \"none\");\r\n        }\r\n        else {\r\n            $('#headimg').css({ 'width': 'auto', 'height': 'auto' });\r\n            $('#headimg').attr('src', '");
            writer.Write(prefix);
            writer.Write("img/spinnerLarge.gif');\r\n            $('#frfileupload').dialog('close');\r\n            setTimeout(function() {\r\n                $('#headimg').attr('src', '");
            writer.Write(prefix);
            writer.Write("assetpictures/");
            writer.Write(LocationAssetId);
            writer.Write("(temp).jpg?ddd=' + Math.round(Math.random()*10000));\r\n                $('#headimg').load(function() {\r\n                    $(window).resize();\r\n                    startHighlightSave();\r\n                    window.onbeforeunload = function() {\r\n                        return \"Continue without saving?\";\r\n                    };\r\n                });\r\n            }, 500);\r\n            \r\n        }\r\n    }\r\n\r\n    function startHighlightSave() {\r\n        if ($('#savemap').parent().css('display') == 'none') {\r\n            $('#savemap').parent().show();\r\n            highlightSave();\r\n        }\r\n    }\r\n\r\n    function highlightSave() {\r\n        $('#savemap').parent().effect('highlight', 2000);\r\n        savetimeout = setTimeout(highlightSave, 5000);\r\n    }\r\n    \r\n    function setSinglePin(thiselement)\r\n    {\r\n        var width = thiselement.find('span').css('display') == 'none' ? 18 : thiselement.find('span').width() + 20;\r\n        var width2 = thiselement.find('span').css('display') == 'none' ? 18 : thiselement.find('div.lastlogon a').width() + 20;\r\n        if(thiselement.find('span').css('display') != 'none') {\r\n            thiselement.find('div.locrelation a').each(function () {\r\n                if(thiselement.width() + 20 > width2) width2 = thiselement.width() + 20;\r\n            });\r\n        }\r\n        thiselement.css('width', width2 > width ? width2 : width + 'px');\r\n        thiselement.css('height', thiselement.height() + 'px');\r\n    }\r\n    </script>\r\n");
        }

        private void RenderDetailContent(HtmlTextWriter writer, Control container)
        {
            writer.Write("\r\n    <div id=\"assetdata\">\r\n        <table>\r\n            <tr>\r\n                <td align=\"right\" valign=\"top\"><b>Location name:</b></td>\r\n                <td align=\"left\" class=\"stippel\" style=\"white-space: wrap; max-width:300px;\">");
            writer.Write(HttpUtility.HtmlEncode(assetdata.Rows[0]["AssetName"].ToString()));
            writer.Write("</td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n            \r\n    <br class=\"clear\"/>\r\n\r\n    <div id=\"map\" style=\"width: 100%; height: 100%; position: relative; transform-origin: 0 0 0; -webkit-transform-origin: 0 0;\" data-zoom=\"1\">\r\n        <img style=\"background-color: rgba(255,255,255,0);\" id=\"headimg\" src=\"\r\n            ");

            string assetId = "";
            try
            {
                assetId = LocationAssetId.ToString();
            }
            catch (Exception)
            {
            }

            if (System.IO.File.Exists(Server.MapPath("~/ ") + "assetpictures/" + assetId + ".jpg"))
            {
                writer.Write(LS.General.PathPrefix());
                writer.Write("assetpictures/");
                writer.Write(assetId);
                writer.Write(".jpg?ddd=");
                writer.Write(new Random().Next(0, 10000));
            }
            else
            {
                writer.Write(LS.General.PathPrefix());
                writer.Write("images/floormap.png");
            }

            writer.Write("\r\n        \"/>\r\n                    \r\n    </div>\r\n    <input type=\"hidden\" id=\"relationstodelete\" name=\"relationstodelete\"/>\r\n    <input type=\"hidden\" id=\"relationstoadd\" name=\"relationstoadd\"/>\r\n    ");
            Server.Execute(LS.General.PathPrefix() + "Asset/Location/LocationPins.aspx?deletable=1&ChildAssetID=" + HttpUtility.UrlEncode(Request["AssetID"]) + "&AssetID=" + HttpUtility.UrlEncode(ParentAssetId.ToString()));
            writer.Write("\r\n    <div id=\"frfileupload\">\r\n        <iframe marginheight=\"0\" marginwidth=\"0\" frameborder=\"0\"></iframe>\r\n    </div>\r\n");
        }
    }
}
