<%@ Page Title="Helpdesk Look"   Language="C#" MasterPageFile="~/configuration/Config.master" AutoEventWireup="true" EnableEventValidation="false" EnableViewState="false" Inherits="configuration_HelpdeskLook_Default" Debug="false" ResponseEncoding="utf-8" %>


<asp:Content ID="head" ContentPlaceHolderID="HeadContent" runat="Server">
    <title>Helpdesk Look | Configuration</title>
    <link rel="stylesheet" media="screen" type="text/css" href="<%=LS.General.PathPrefix()%>css/colorpicker/colorpicker.css" />
    <script type="text/javascript" src="<%=LS.General.PathPrefix()%>js/colorpickerv2.js"></script>
    <style type="text/css">
        .colorSelect 
        {
            width: 23px;   
            cursor: pointer;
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
    </style>
    <script type="text/javascript">
        $(document).ready(function () {

            $('#headerexample').load('HeaderExample.aspx');

            $("#navigationLeft a#hdlook").addClass("active");
            if ($('input[name=headertype]:checked').val() == '1') $('#singlecolor').show();
            else $('#gradient').show();

            $('.colorSelect').each(function () {
                var dit = $(this);
                initiateColorpicker(dit, function (colpkr) {
                    $.post("<%=LS.General.PathPrefix()%>configuration/HelpdeskLook/HelpdeskLookActions.aspx?action=editlook&id=" + dit.prop('id'), { "color": rgb2hex(dit.css('backgroundColor')) }, function (data) {
                            $(colpkr).fadeOut(500);
                            $('#headerexample').load('HeaderExample.aspx');
                            return false;
                    });
                });
            });

            $("#frfileupload iframe").attr("src", $("#frfileupload iframe").attr("src"));

            $("#frfileupload").dialog({
                autoOpen: false,
                title: "Upload logo",
                width: "440px",
                close: function (event, ui) { UploadLogo(event, ui); },
                modal: true,
                draggable: false,
                buttons: {
                    "Ok": function () {
                        //access iframe trick
                        $('#frfileupload iframe').contents().find('#btnOK').click();
                        $('#frfileupload iframe').contents().find('#loading').css("visibility", "visible");

                    },
                    "Cancel": function () {
                        $(this).dialog("close");
                    }
                }
            });

            $(document).off('click', '#uploadlogo');
            $(document).on('click', '#uploadlogo', function (event) {
                event.preventDefault();
                $("#frfileupload iframe").attr("src", $("#uploadlogo").attr("href"));
                $('#frfileupload iframe').contents().find('#btnOK').css("display", "none");
                $("#frfileupload").dialog('open');
            });
        });

        $(document).on('change', 'input[name=headertype]', function () {
            var value = $(this).val();
            $.post("<%=LS.General.PathPrefix()%>configuration/HelpdeskLook/HelpdeskLookActions.aspx?action=editlook", { id: 'singlebg', color: value }, function (data) {   
                if (value == '1') {
                    $('#gradient').hide();
                    $('#singlecolor').show();
                }
                else {
                    $('#singlecolor').hide();
                    $('#gradient').show();
                }
                $('#headerexample').load('HeaderExample.aspx');
            });
        });

        $(document).on('focusout', '.lookinput', function () {
            var element = $(this);
            if ($(this).val().indexOf('<') > -1 || $(this).val().indexOf('>') > -1) {
                CustomAlert('HTML tags are not allowed.', 'Error', 'error');
            }
            else $.post("<%=LS.General.PathPrefix()%>configuration/HelpdeskLook/HelpdeskLookActions.aspx?action=editlook", { id: $(this).attr('id'), color: $(this).val() }, function (data) {
                data = JSON.parse(data);
                if (data.Error) CustomAlert(data.Emsg, 'Error', 'error');
                else {
                    if (element.attr('id') === 'name') element.val(element.val().trim());
                    $('#headerexample').load('HeaderExample.aspx');
                }
            });
        });

        $(document).on('change', '#fontSelect', function (e) {
            $.post("<%=LS.General.PathPrefix()%>configuration/HelpdeskLook/HelpdeskLookActions.aspx?action=editlook&id=font", { "color": $('#fontSelect').val() }, function (data) { $('#headerexample').load('HeaderExample.aspx'); });
        });

        function UploadLogo(event, ui) {
            //reload iframe
            $("#frfileupload iframe").attr("src", $("#frfileupload iframe").attr("src"));
        }


        function closeIframe(data) {

            if (data == "error: no file selected") {
                CustomAlert("please select file", "Error", "error");
                //reload iframe
                $("#frfileupload iframe").attr("src", $("#frfileupload iframe").attr("src"));
                $('#frfileupload iframe').contents().find('#btnOK').css("display", "none");
            } else if (data == "Error: during uploading script") {
                CustomAlert("error during uploading file", "Error", "error");
                //reload iframe
                $("#frfileupload iframe").attr("src", $("#frfileupload iframe").attr("src"));
                $('#frfileupload iframe').contents().find('#btnOK').css("display", "none");
            } else if (data == "Error: filesize exeeded") {
                CustomAlert("Max size exceeded(standard 4MB)", "Error", "error");
                $("#frfileupload iframe").attr("src", $("#frfileupload iframe").attr("src"));
                $('#frfileupload iframe').contents().find('#btnOK').css("display", "none");
            }
            else {
                $('#headerexample').load('HeaderExample.aspx');
                $('#frfileupload').dialog('close');
            }
        }

        $(document).on('click', '#examplebar a', function (e) {
            e.preventDefault();
        });

        $(document).on('click', '#deletelogo', function (e) {
            e.preventDefault();
            CustomConfirmdialog('Are you sure you want to remove the helpdesk logo?', function (data) {
                if (data) {
                    $.post('<%=LS.General.PathPrefix()%>configuration/HelpdeskLook/HelpdeskLookActions.aspx?action=deletelogo', function (data) {
                        data = JSON.parse(data);
                        if(data.Error) CustomAlert("Error deleting logo", 'Error', 'error');
                        else $('#headerexample').load('HeaderExample.aspx');
                    });
                }
                else return false;
            });
        });

        $(document).on('change', '#nameshadow, #showname, #customheader', function (e) {
            var ele = $(this);
            if ($(this).attr('id') == 'customheader') {
                if ($(this).prop('checked')) $('#usecustomheader').slideDown('500');
                else $('#usecustomheader').slideUp('500');
            }
            $.post('<%=LS.General.PathPrefix()%>configuration/HelpdeskLook/HelpdeskLookActions.aspx?action=editlook&id=' + ele.attr('id') + '&description=' + ele.attr('data-description') + '&color=' + (ele.prop('checked') ? '1' : '0'), function (data) { $('#headerexample').load('HeaderExample.aspx'); });
        });

        
    </script>
</asp:Content>
<asp:Content ID="content" ContentPlaceHolderID="MainContent" Runat="Server">    
    <script>
        $(document).on('focusout', '#name', function () {
            if ($('#name').val().length > 100) {
                $('#name').addClass('verror');
            } else $('#name').removeClass('verror');
        });
    </script>
    <% =new LS.CustomControls.LsConfigBarControl() {Title = "Helpdesk look", Top = true} %>

    <label><input type="checkbox" id="customheader" class="customswitch" data-description="Use custom header" name="customheader" <% if (bool.Parse(look.Rows[0]["customheader"].ToString())) {%>checked="checked"<%} %>/>Use custom header</label>

    <div id="usecustomheader" style="margin-left: 15px; margin-top: 15px; <% if (!bool.Parse(look.Rows[0]["customheader"].ToString())) {%>display: none;<%} %>">
        <div id="headerexample" style="width: 100%;"></div>

        <br/>
        <br/>

        <a href="<%=LS.General.PathPrefix()%>configuration/HelpdeskLook/HelpdeskLookActions.aspx?action=hdlogo" class="btn" id="uploadlogo"><img width="16" height="16" border="0" style="margin-left: -3px;" src="<%=LS.General.PathPrefix()%>images/108.png">&nbsp;Select logo</a>
        <a href="#" class="btn" id="deletelogo"><img border="0" style="margin-left: -3px;" src="<%=LS.General.PathPrefix()%>images/delete16.png" align="absbottom" width="16" height="16">&nbsp;Remove logo</a>
        <div id="frfileupload">
            <iframe marginheight="0" marginwidth="0" frameborder="0"></iframe>
        </div>

        <br/><br/>

        <table>
            <tr>
                <td><label for="name">Name helpdesk:</label></td>
                <td><input type="text" style="width: 250px;" id="name" value="<%: look.Rows[0]["name"]%>" class="lookinput stylish"/></td>
            </tr>
            <tr>
                <td><label for="headertype">Background:</label></td>
                <td>
                    <label><input type="radio" name="headertype" <%if (bool.Parse(look.Rows[0]["singlebg"].ToString())) {%>checked="checked"<%} %> value="1" id="headertype1"/>Single color</label>
                    <label><input type="radio" name="headertype" <%if (!bool.Parse(look.Rows[0]["singlebg"].ToString())) {%>checked="checked"<%} %> value="0" id="headertype2"/>Gradient</label>
                </td>
            </tr>
            <tr>
                <td>&nbsp;</td>
                <td>
                    <div id="singlecolor" style="display: none; width: 100px; height: 55px; margin-top: 5px;">
                    <label>Color: <input type="text" class="colorSelect stylish" style="background-color: <%: look.Rows[0]["colorbg"]%>; color: <%: look.Rows[0]["colorbg"]%>;" id="colorbg"/></label>
                </div>
                <div id="gradient" style="display: none; width: 100px; height: 55px; margin-top: 5px;">
                    <label>Color 1: <input type="text" class="colorSelect stylish" style="background-color: <%: look.Rows[0]["colorgradient1"]%>; color: <%: look.Rows[0]["colorgradient1"]%>;" id="colorgradient1"/></label>
                    <label>Color 2: <input type="text" class="colorSelect stylish" style="background-color: <%: look.Rows[0]["colorgradient2"]%>; color: <%: look.Rows[0]["colorgradient2"]%>; margin-top: 3px;" id="colorgradient2"/></label>
                </div>
                </td>
            </tr>
            <tr>
                <td><label for="showname">Show title:</label></td>
                <td><input type="checkbox" data-description="Show title" id="showname" name="showname" <%if (bool.Parse(look.Rows[0]["showname"].ToString())) {%>checked="checked"<%} %>/></td>
            </tr>
            <tr>
                <td><label for="colortext">Text color:</label></td>
                <td><input type="text" class="colorSelect stylish" style="background-color: <%: look.Rows[0]["colortext"]%>; color: <%: look.Rows[0]["colortext"]%>;" id="colortext"/></td>
            </tr>
            <tr>
                <td valign="top"><label for="fontSelect">Text font:</label></td>
                <td>
                    <select id="fontSelect" name="fontSelect" style="height: 20px;">
                        <%foreach (System.Drawing.FontFamily font in fontFamilies) {%>
                            <option value="<%=Server.HtmlEncode(font.Name)%>" style="font-family: <%=Server.HtmlEncode(font.Name)%>;" <%if (look.Rows[0]["font"].ToString() == font.Name) {%>selected="selected"<%}%>><%=Server.HtmlEncode(font.Name)%></option>  
                        <%}%>
                    </select>
                </td>
            </tr>
            <tr>
                    <td><label for="nameshadow">Shadow under title:</label></td>
                <td><input type="checkbox" data-description="Shadow under title" id="nameshadow" name="nameshadow" <%if (bool.Parse(look.Rows[0]["nameshadow"].ToString())) {%>checked="checked"<%} %>/></td>
            </tr>
        </table>

        <br/>
        <br/>

        <table>
            <tr>
                <td><label for="selectedtabcolor">Active tab color:</label></td>
                <td><input type="text" class="colorSelect stylish" style="background-color: <%: look.Rows[0]["selectedtabcolor"]%>; color: <%: look.Rows[0]["selectedtabcolor"]%>;" id="selectedtabcolor"/></td>
            </tr>
            <tr>
                <td><label for="selectedtabtext">Active tab text color:</label></td>
                <td><input type="text" class="colorSelect stylish" style="background-color: <%: look.Rows[0]["selectedtabtext"]%>; color: <%: look.Rows[0]["selectedtabtext"]%>;" id="selectedtabtext"/></td>
            </tr>
            <tr>
                <td><label for="tabcolor">Inactive tab color:</label></td>
                <td><input type="text" class="colorSelect stylish" style="background-color: <%: look.Rows[0]["tabcolor"]%>; color: <%: look.Rows[0]["tabcolor"]%>;" id="tabcolor"/></td>
            </tr>
            <tr>
                <td><label for="tabtext">Inactive tab text color:</label></td>
                <td><input type="text" class="colorSelect stylish" style="background-color: <%: look.Rows[0]["tabtext"]%>; color: <%: look.Rows[0]["tabtext"]%>;" id="tabtext"/></td>
            </tr>
        </table>

        <br />
        <% Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + LS.Models.InfoBlocks.StaticInfoBlock.CustomHeader.Type + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.CustomHeader.InfoBlockId);%>
    </div>

</asp:Content>
