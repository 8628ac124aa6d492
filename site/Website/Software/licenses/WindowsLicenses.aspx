<%@ Page Title="" Language="C#" MasterPageFile="~/Software/Software.master" AutoEventWireup="true" Inherits="Software_licenses_WindowsLicenses" %>
<%@ Import Namespace="System.Data" %>
<%-- WR-15: the view is lost; this one lists the Windows licences the code-behind loads, as the SQL Server licences page (087
     SQLLicenses.aspx) lists its own, with the details tabs of LicenseActions.aspx --%>
<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="Server">
<title>Windows License Tracking | Software</title>
<script nonce="<%: LS.WS.SecurityHeaders.ContentSecurityPolicyNonce() %>" type="text/javascript">
    window.tables = new Array();
    $(document).ready(function () {
        $("#navigationLeft a.licensetrackOS").addClass("active");
        window.tables = MakeConfigtablesArray(".configtable", "LicenseActions.aspx");
        var tabsos = $("#OsDetails").tabs({ cache: false, spinner: "loading details..." });
        $(document).on('click', '#tbloslicenses tbody tr td:not(:last-child)', function () {
            $("#tbloslicenses .selectedrow").removeClass("selectedrow");
            $(this).parent().addClass("selectedrow");
            var id = $(this).parent().find("td[axis='OSLicenseidID']").html();
            $("#OsDetails ul li:nth-child(1) a").prop("href", "LicenseActions.aspx?action=getosinfo&id=" + id);
            $("#OsDetails ul li:nth-child(2) a").prop("href", "LicenseActions.aspx?action=getossoftware&id=" + id);
            $("#OsDetails ul li:nth-child(3) a").prop("href", "LicenseActions.aspx?action=getosorders&id=" + id);
            $("#OsDetails ul li:nth-child(4) a").prop("href", "LicenseActions.aspx?action=getosdocs&id=" + id);
            tabsos.tabs("option", "active", 0);
            tabsos.tabs("load", 0);
            $("#Osdetailstitle").text($(this).closest("tr").find("td[axis='OS']").text());
        });
        $("#OsDetails").css("display", "");
        $('#tbloslicenses tbody tr:first-child td:first-child').click();
    });
</script>
</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" Runat="Server">
<div style="padding-left: 10px;">
    <div class="configbar"><span class="configbartitle">Windows Licenses</span></div>
    <div class="content">
        <div style="margin: 0 0 0 10px;">
            <a href="<%= LS.General.PathPrefix() %>Software/licenses/LicenseActions.aspx?action=addos&id=-1" title="add license" class="btn AddForm" rel="tbloslicenses"><img src="<%= LS.General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add new license</a>
            &nbsp;<a href="<%= LS.General.PathPrefix() %>Software/licenses/licensecalcOS.aspx" title="License report" class="btn"><img src="<%= LS.General.PathPrefix() %>images/license.png" width="16" height="16" />&nbsp;License report</a>
        </div>
        <div class="tblscroll">
            <table id="tbloslicenses" width="290" cellspacing="0" cellpadding="0" class="configtable editabletable selectable">
                <thead><tr><th width="16"></th><th width="213">Operating system</th><th class="dummy"></th><th width="16"></th></tr></thead>
                <tbody>
                <% foreach (DataRow row in Tbloslicenses.Rows) { %>
                    <tr>
                        <td width="16"><img src="<%= LS.General.PathPrefix() %>images/license.png" width="16" height="16" alt=""/></td>
                        <td axis="OS"><%= HttpUtility.HtmlEncode(row["OS"]) %></td>
                        <td class="dummy" axis="OSLicenseidID"><%= HttpUtility.HtmlEncode(row["OSLicenseidID"]) %></td>
                        <td style="text-align: center;" width="16"><a href="#" rel="delosLicense" class="table-action-deletelink"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16" alt=""/></a></td>
                    </tr>
                <% } %>
                    <tr class="dummy">
                        <td width="16"><img src="<%= LS.General.PathPrefix() %>images/license.png" width="16" height="16" alt=""/></td>
                        <td axis="OS"></td>
                        <td class="dummy" axis="OSLicenseidID"></td>
                        <td style="text-align: center;" width="16"><a href="#" rel="delosLicense" class="table-action-deletelink"><img src="<%= LS.General.PathPrefix() %>images/delete16.png" width="16" height="16" alt=""/></a></td>
                    </tr>
                </tbody>
            </table>
        </div>
        <div id="OsDetails" style="display: none;" class="ui-tabs">
            <h3 id="Osdetailstitle">&nbsp;</h3>
            <ul>
                <li><a href="<%= LS.General.PathPrefix() %>Software/licenses/LicenseActions.aspx?action=getosinfo">Information</a></li>
                <li><a href="<%= LS.General.PathPrefix() %>Software/licenses/LicenseActions.aspx?action=getossoftware">Operating systems</a></li>
                <li><a href="<%= LS.General.PathPrefix() %>Software/licenses/LicenseActions.aspx?action=getosorders">Orders</a></li>
                <li><a href="<%= LS.General.PathPrefix() %>Software/licenses/LicenseActions.aspx?action=getosdocs">Docs</a></li>
            </ul>
        </div>
        <br class="clear"/>
    </div>
</div>
</asp:Content>
