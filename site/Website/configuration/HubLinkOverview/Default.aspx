<%@ Page Language="C#" MasterPageFile="../Config.master" AutoEventWireup="true" Inherits="configuration_HubLinkOverview_Default" %>

<asp:Content ID="HeadContentBlock" ContentPlaceHolderID="HeadContent" runat="server">
    <style>
        .contentBlock {
            min-height: 30px;
            padding: 5px 15px;
        }

        .configtable {
            float: none;
        }

        .action {
            cursor: pointer;
        }

        .configtable th:not(.icon-header) {
            min-width: 120px;
        }

        #dialog2text {
            max-width: 450px;
        }

        #approvedHubLinksBlock td:last-child img {
            filter: invert(1);
        }
    </style>
    <script type="text/javascript">

        $(document).ready(function () {
            $("#navigationLeft a#hubLinksOverview").addClass("active");
            setInterval(reloadLinks, 10000);
        });

        $(document).on('click', '.approveButton', function () {
            var clickedRow = $(this).parents(".linkRow").eq(0);
            var linkId = $(this).parents(".linkRow").data("link-id");
            CustomConfirmdialog("Are you sure you want to approve this network discovery hub?", function (data) {
                if (data) {
                    $.post("<%= LS.General.PathPrefix() %>Configuration/HubLinkOverview/HubLinkOverviewActions.aspx?action=approveHub&id=" + linkId, function (dat) {
                        removeRecord(clickedRow);
                        reloadLinks();
                    });
                }
            }, undefined, undefined, undefined , undefined, "Confirm network discovery hub link");
        })

        $(document).on('click', '.declineButton', function () {
            var clickedRow = $(this).parents(".linkRow").eq(0);
            var linkId = clickedRow.data("link-id");
            CustomConfirmdialog("Are you sure you want to revoke this network discovery hub?", function (data) {
                if (data) {
                    $.post("<%= LS.General.PathPrefix() %>Configuration/HubLinkOverview/HubLinkOverviewActions.aspx?action=declineHub&id=" + linkId, function (dat) {
                        removeRecord(clickedRow);
                        reloadLinks();
                    });
                }
            }, undefined, undefined, undefined, undefined, "Confirm network discovery hub revoke");
        })

        $(document).on('click', '.unlinkButton', function (e) {
            var clickedRow = $(this).parents(".linkRow").eq(0);
            var linkId = clickedRow.data("link-id");
            CustomConfirmdialog("Are you sure you want to unlink this network discovery hub?", function (data) {
                if (data) {
                    $.post("<%= LS.General.PathPrefix() %>Configuration/HubLinkOverview/HubLinkOverviewActions.aspx?action=unlinkHub&id=" + linkId, function (dat) {
                        removeRecord(clickedRow);
                        reloadLinks();
                    });
                }
            }, undefined, undefined, undefined, undefined, "Confirm network discovery hub unlink");
        })


        function removeRecord(clickedRow){
            var table = $(clickedRow).parents("table").eq(0);
            clickedRow.remove();
            if(table.find("tbody tr").length == 0){
                table.remove();
            }
        }

        function reloadLinks(){
            $("#approvedHubLinksBlock").load("<%: LS.General.PathPrefix() %>Configuration/HubLinkOverview/ApprovedHubLinks.aspx");
            $("#pendingHubLinksBlock").load("<%: LS.General.PathPrefix() %>Configuration/HubLinkOverview/PendingHubLinks.aspx");
        }
    </script>
</asp:Content>
<asp:Content ID="MainContentBlock" ContentPlaceHolderID="MainContent" runat="server">
    <%= new LS.CustomControls.LsConfigBarControl(){Title = "Discovery hub active links", Top = true} %>
    <div class="contentBlock" id="approvedHubLinksBlock">
        <% Server.Execute(LS.General.PathPrefix() + "configuration/HubLinkOverview/ApprovedHubLinks.aspx"); %>
    </div>
    <%= new LS.CustomControls.LsConfigBarControl(){Title = "Scanserver with pending requests"} %>
    <div class="contentBlock" id="pendingHubLinksBlock">
        <% Server.Execute(LS.General.PathPrefix() + "configuration/HubLinkOverview/PendingHubLinks.aspx"); %>
    </div>
</asp:Content>
