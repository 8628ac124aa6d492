<%@ Page Language="C#" MasterPageFile="~/Scanning/Scanning.master" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" Inherits="Scanning_OidExplorer_Default" Title="" %>
<%@ MasterType virtualPath="~/Scanning/Scanning.master" %>

<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="Server">
    <title>MIB Library | Scanning</title>
    <script type="text/javascript">
        function ShowLoading() {
            $("#loadingDialog").show();
            $("#loadingDialog2").show();
        }
        function HideLoading() {
            $("#loadingDialog").hide();
            $("#loadingDialog2").hide();
        }
        $(document).ready(function () {
            $("#navigationLeft a#OidExplorer").addClass("active");
        });
        function featureAllowed() {
            <% if(!License.HasAccessToFeatures()) { %>
                CustomAlert("This feature is disabled for your license type.", "Warning", "warning");
            <% } else { %> return true; <% } %>
        }
        $(document).on('click', '#addNewOIDGroup', function (e) {
            e.preventDefault();
            StandardAppendDialog('<%=LS.General.PathPrefix()%>configuration/Assetgroups/AssetgroupsActions.aspx?action=frmAddGroup', 'Add Assetgroup', function (data) {
                var obj = jQuery.parseJSON(data);
                if (!obj.Error) {
                    $('#typeselection').append($('<option selected="selected"></option>').val(obj.AddedRows[0][2]).attr('title', obj.AddedRows[0][0]).text(obj.AddedRows[0][0]));
                    $('#frmEditCustomOidScanningTarget').parent().parent().parent().find(".ui-dialog-buttonset button:first-child").removeClass("ui-state-disabled");
                    $('#frmEditCustomOidScanningTarget').parent().parent().parent().find(".ui-dialog-buttonset button:first-child").prop("disabled", false);
                } else {
                    $('#DialogLoaderAppend' + window.numberOfAppendDialogs).parents(".ui-dialog").first().find(".ui-dialog-buttonpane .verror").remove();
                    $('#DialogLoaderAppend' + window.numberOfAppendDialogs).parents(".ui-dialog").first().find(".ui-dialog-buttonpane").append("<div class='verror' data-cy='errormessage'><span class='rred'>Error while saving:<br /> " + obj.Emsg + "</span><br></div>");
                    return false;
                }
            });
        });
    </script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="Server">
    <div id='loadingDialog' class='ui-widget-overlay' style='position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1001; display: none;'></div>
    <div id='loadingDialog2' style='padding: 5px;border: 1px solid black; background-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:40%; z-index: 1009; display: none;'><img class='loadingGif' style='float:left;margin-right:5px;' src='<%= LS.General.PathPrefix() %>images/loading.gif' width="24" height="24"/><div style='float:left;'>Processing ...</div></div>

    <%= new LS.CustomControls.LsConfigBarControl
        {
            Title = "MIB Library",
            OnlineHelp = "https://help.example/knowledgebase/mib-browser/",
            Top = true
        } %>
    
    <div id="LoadOidExplorer">
        <form></form>
        <% Server.Execute(LS.General.PathPrefix() + "Scanning/CustomOidScanning/CustomOidScanningActions.aspx?action=OidExplorer"); %>
    </div>
</asp:Content>
