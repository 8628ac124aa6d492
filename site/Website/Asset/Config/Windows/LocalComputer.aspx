<%@ Page Language="C#" Inherits="Asset_Config_Windows_LocalComputer" EnableViewState="false" %>

<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Enums" %>

<%if (LS.User.Current().IsInRole(Permission.AssetList))
  {
      int  r = 1;
      string sColumnname = "";
      DataTable dt = new DataTable();

      try
      {
          dt = DB.ExecuteObject("Web50hwlocalcomputer", true, DB.NewDBParameter("@AssetID", Request["assetid"]));
      }
      catch
      {
      }
        %>
        
    <tr>
        <td>
            <table width="100%" border="0" cellpadding="1" cellspacing="0">
                <tr>
                    <%  foreach (var c in dt.Columns)
                        {
                            sColumnname = ((System.Data.DataColumn)c).Caption;
                            %>
                    <td valign="middle" class="tblcell" style="white-space: nowrap"><%if (!Strings.LCase(sColumnname).Equals("icon")) {%><%=sColumnname%><%}%></td>
                    <% }%>
                    <td class="tblcell" width="100%">&nbsp;</td>
                </tr>

                <%  foreach (DataRow rCatValue in dt.Rows)
                    {
                        if (Strings.LCase(sColumnname) != "notscanned")
                        {%>
                <tr <%if ((r % 2) == 0)
                      {%>class="ne"
                <%}%>>
                <%}
                     int c2 = 0;
                     int i = 0;
                     foreach (DataColumn c in dt.Columns)
                     {
                         sColumnname = Strings.LCase(c.Caption);
                         i = i + 1;
                         switch (sColumnname)
                         {
                             case "icon":
                                 c2 = c2 + 1;%>
                <td valign="top" class="stippel">
                    <%if (rCatValue[sColumnname].Equals(false))
                      {%>
                    <img width="16" src="images/certificate.png" />
                    <%} else {%>
                    <img width="16" src="images/certificatewithkey.png" />
                    <%}%>
                </td>
                <%break;
                             case "archived":%>
                <td width="16" valign="top" class="stippel">
                    <%if (rCatValue[sColumnname].Equals(false))
                      {%>
                    No
                    <%}
                      else
                      {%>
                    Yes
                    <%}%>
                </td>
                <%break;
                             default:
                                 c2 = c2 + 1;%>
                <td valign="top" <%if (c2 == 1)
                                             {%>class="stippel"
                    <%}
                                             else
                                             {%>class="shortColumnText" 
                    <%}%><%
                              if ((c.DataType.ToString() != "System.DateTime"))
                              {%>title="<%:rCatValue[sColumnname]%>"<%}%>  ><%if (c.DataType.ToString() == "System.DateTime")
                      {%><%=((DateTime)rCatValue[sColumnname]).ToString(LS.User.Current().DateTimeFormat)%> <%
                                          }
                                          else
                                          {%><%:rCatValue[sColumnname]%><%}%>                             
                </td>
                <%break;
                         }
            }%>
                <td class="lef" width="100%">&nbsp;</td>
            </tr>
            <%r = r + 1;
}%>
        </table>
    </td>
</tr>
<%}%>
