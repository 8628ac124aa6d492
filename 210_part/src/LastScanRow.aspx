<%@ Page Title="" EnableViewState="false" Language="C#" Inherits="Asset_Helpers_LastScanRow" %>
<%@ Import Namespace="LS.Enums" %>

<tr>
    <td class="mhead" style="border-bottom: 1px solid #CCCCCC; border-color: var(--border-subtle);">
        <table width="100%" border="0" cellspacing="0" cellpadding="0">
            <tr>
                <% if (RstScanTime.Rows.Count == 0 && SccmScanDate.Rows.Count == 0)
                    { %>
                    <td>Last scan date unknown</td>
                <% }
                else if (RstScanTime.Rows.Count == 0 || SccmScanDate.Rows.Count != 0)
                { %>
                    <td>Last scan attempt:&nbsp;<%= ((DateTime)SccmScanDate.Rows[0]["LastScanDate"]).ToString(LS.User.Current().DateTimeFormat) %></td>
                 <% }
                else
                {%>
                    <td>
                        Last scan attempt:&nbsp;<%= ((DateTime)RstScanTime.Rows[0]["Lasttime"]).ToString(LS.User.Current().DateTimeFormat) %> took 
                        <% try
                            { %><%= Convert.ToDouble(RstScanTime.Rows[0]["Scantime"]).ToString("N2") %><% }
                            catch { %>&nbsp;<% }%> 
                        seconds, 
                        <% if ((LS.Enums.ScanItemMode)RstScanTime.Rows[0]["Mode"] == ScanItemMode.Ignore)
                            {%>
                            <span class="rred">item is disabled from scanning.</span>
                        <%}
                        else
                        { %>
                            waittime is <%= RstScanTime.Rows[0]["Waitdays"] %> days.
                        <% } %>
                        <br />
                    </td>
                <% }%>
            </tr>
        </table>
    </td>
</tr>
