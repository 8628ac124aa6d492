<%@ Page Language="C#" Debug="True" ContentType="text/html" EnableSessionState="ReadOnly" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="System.Data" %>
<% 
LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ViewAssets);
    
string subdet = Request["subdet"] ?? "";
if (!System.Text.RegularExpressions.Regex.IsMatch(subdet, "^[A-Za-z0-9_]*$")) subdet = "";

DataTable dt = DB.ExecuteObject("Web50hw" + subdet,true, 
	DB.NewDBParameter("@assetid",Request["assetid"])); 
%>
<table width="100%" border="0" cellspacing="1" cellpadding="0">
<%
int idx;
int i = 0;

if (Request["long"] == "1") 
{
%>
  <tr>
    <td>
	<table border="0" cellpadding="1" cellspacing="1">
	  <% foreach (DataRow dr in dt.Rows)
      {i++;idx = 1;
      foreach (DataColumn dc in dt.Columns) {
        if (dc.Caption.ToLowerInvariant() != "notscanned") {%>
              <tr <% if (idx % 2 == 0) { %>class="ne"<% } %>>
                <td align="right" class="lijntje"><b><%= Server.HtmlEncode(dc.Caption) %>:</b>&nbsp;</td>
                <td class="lijntje"><%= HttpUtility.HtmlEncode(dr[dc.Caption]) %>&nbsp;</td>
              </tr>
              <% idx++;
        }
      }
      }
%>
    </table></td>
  </tr>
<%}
else
{%>  <tr>
    <td><% idx = 1; %>
    <table border="0" cellpadding="1" cellspacing="0">
      <tr><td width="16" class="sorttable_nosort">&nbsp;</td>
      <% 
      DataColumn lastdc = null;
      foreach (DataColumn dc in dt.Columns) {
      lastdc = dc; 

         %>
        <td valign="middle" class="tblcell">
		<%// Whenever the column is one of these, it becomes the date.
        if (dc.Caption.ToLowerInvariant() == "lastseen" || dc.Caption.ToLowerInvariant() == "last scanned" ||
            dc.Caption.ToLowerInvariant() == "last changed" || dc.Caption.ToLowerInvariant() == "lastchanged" ||
            dc.Caption.ToLowerInvariant() == "last seen" || dc.Caption.ToLowerInvariant() == "lastscanned") { %>Date<%} else { %><%= Server.HtmlEncode(dc.Caption) %><% } %></td>
		<% } %>
        </tr>		
     <% foreach (DataRow dr in dt.Rows)
      {
      if (lastdc.Caption.ToLowerInvariant() != "notscanned") { // dc == last column
    %>	
              <tr <% if (idx % 2 == 0) { %>class="ne"<% } %>>
		      <td width="16" class="lijntje">
              <% 
              try 
              {
                  if (Request["subdet"].ToLowerInvariant() == "users" && dr["Disabled"].ToString() == "True")
                  { %>
                   <img src="<%= LS.General.PathPrefix()%>images/userdis.gif" width="16" height="16" />
		        <% }
                  else
                  { %>
                    <img src="<%= LS.General.PathPrefix()%>images/<%= Server.HtmlEncode(Request["subdet"]) %>.gif" />
                  <%}
              }
              catch 
              {
                   %>
                <img src="<%= LS.General.PathPrefix()%>images/<%= Server.HtmlEncode(Request["subdet"]) %>.gif" />
			    <%
             }
          %>
		      </td>
		    <% foreach (DataColumn dc in dt.Columns) {%>		  
            <td class="lef"><% if (dc.Caption.ToLowerInvariant() == "lastseen" || dc.Caption.ToLowerInvariant() == "last scanned" || 
            dc.Caption.ToLowerInvariant() == "lastchanged" || dc.Caption.ToLowerInvariant() == "last changed" ||
            dc.Caption.ToLowerInvariant() == "lastscanned" || dc.Caption.ToLowerInvariant() == "last seen")
											{%><%= ((DateTime)dr[dc.Caption]).ToString(LS.User.Current().DateFormat.ToString())%>
            <%} else {%> <%= HttpUtility.HtmlEncode(dr[dc.Caption]) %>&nbsp;<%}%></td>
		    <%}%>
            </tr><% idx ++;
            }
      }%>
    </table></td>
  </tr>
<%}%>
</table>
