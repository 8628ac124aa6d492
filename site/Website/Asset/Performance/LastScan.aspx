<%@  Language="C#" AutoEventWireup="true" Inherits="Asset_Performance_LastScan" %>

<table width="100%" border="0" cellpadding="0" cellspacing="0">
    <tr>
        <td class="mhead">
            <table width="100%" cellspacing="0" cellpadding="0" border="0">
                <tbody>
                <tr>
                    <td>
                        <% if (LastScan.HasValue) { %>
                            Last scan attempt:&nbsp;<%: LastScan.Value.ToString(LS.User.Current().DateTimeFormat) %>
                        <%} %>                       
                    </td>
                </tr>
                </tbody>
            </table>
        </td>
    </tr>
</table>
