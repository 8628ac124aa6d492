<%@ Page Language="C#" AutoEventWireup="true" Inherits="Asset_Summary_Printer" EnableViewState="false" %>
<% string printerStatus = DsPrinter.Rows.Count > 0 ? DsPrinter.Rows[0]["Printerstatus"].ToString() : string.Empty; %>
<% if (TotalPrinted != 0 || !string.IsNullOrEmpty(printerStatus) || DsToners.Rows.Count > 0) { %>
    <table width="100%" border="0" cellpadding="3" cellspacing="1" style="border-collapse: collapse">
        <%= LS.WS.AssetPageActions.MakeSummaryHeaderRow("Printer", false, 2, "", "", "", "") %>

        <% if (TotalPrinted != 0) { %><%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Printed", Data = TotalPrinted.ToString() + " pages", Icon = "document-text.png" }) %>
        <% } %><% if (MonoPrinted > 0) { %><%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Black & White", Data = MonoPrinted.ToString() + " pages", Icon = "document-text.png" }) %>
        <% } %><% if (ColorPrinted > 0) { %><%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Color", Data = ColorPrinted.ToString() + " pages", Icon = "document-image.png" }) %>
        <% } %><%= LS.WS.AssetPageActions.MakeSummaryRow(new LS.Models.Assets.AssetSummaryRow { Title = "Status", Data = printerStatus, Icon = "printer16.png" }) %>

        <% foreach (System.Data.DataRow toner in DsToners.Rows)
           {
               double remaining, maximum;
               double barWidth = 0d;
               double percentage = 0d;
               bool unknownLevel = false;
               remaining = Convert.ToInt32(toner["tonerremaining"]);
               maximum = Convert.ToInt32(toner["tonermaximum"]);
               if (remaining < 0d || maximum < 0d)
               {
                   unknownLevel = true;
               }
               percentage = Math.Truncate(remaining / maximum * 100d);
               if (maximum > 0d)
               {
                   barWidth = remaining / maximum * 220d;
               }
        %>
            <tr>
                <td align="right" valign="bottom" ><span class="sml"><b><% if (!unknownLevel) { %><%= percentage %> %<% } else if (unknownLevel && remaining == -3d) { %>OK<% } else { %>Unknown<% } %></b></span>&nbsp;</td>
                <td align="left">
                    <table border="0" cellspacing="0" cellpadding="0">                         
                        <tr>
                            <td colspan="2"><span class="sml"><b><%: toner["Tonername"] %></b></span></td>
                        </tr>
                        <tr>
                            <td>
                                <table width="220" border="0" cellspacing="0" cellpadding="0" class="diskspace">
                                    <tr>
                                        <td>
                                        <% if (unknownLevel && remaining == -3d) { %>
                                            <img src="<%= LS.General.PathPrefix() %>images/-1.png" width="100%" height="9" />
                                        <% } else { %>
                                            <img src="<%= LS.General.PathPrefix() %>images/<%: LS.WS.AssetPageActions.GetTonerImg(toner["tonercolornr"]) %>.png" width="<%= Math.Truncate(barWidth).ToString() %>" height="9" /> 
                                        <% } %>
                                        </td>
                                    </tr>
                                </table>
                            </td>
                            <td></td>
                        </tr>      
                    </table>
                </td>
            </tr>
        <% } %>
    </table>
<% } %>
