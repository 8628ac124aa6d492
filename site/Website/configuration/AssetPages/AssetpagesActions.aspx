<%@ Page Language="C#" AutoEventWireup="true" Inherits="Configuration_AssetPages_AssetpagesActions" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
    if (!IsPostBack && Request["action"] == "addtsysassetlinks")
    { %><form runat="server" class="frmConfigPopup">
    <label  style="width:90px;">Vendor:</label>
    <asp:TextBox ID="vendor" runat="server" CssClass="required" style="width:320px;" />
    <br class="clear"/>
    <label  style="width:90px;">Support link:</label>
    <asp:TextBox ID="assetlink" runat="server" CssClass="required" style="width:320px;" />
    <br class="clear"/>
</form>

<% }
    else if (!IsPostBack && Request["action"] == "addassetaction")
    { %><form runat="server" class="frmConfigPopup">
    <label  style="width:80px;">Description:</label>
    <asp:TextBox ID="description" runat="server" CssClass="required" style="width:320px;" />
    <br class="clear"/>
    <label  style="width:80px;">Action:</label>
    <asp:TextBox ID="action" runat="server" CssClass="required" style="width:320px;" />
    <br class="clear"/>
    
     <label  style="width:80px;">Icon: </label>
    <select title="Icon" name="Icon" style="width:320px;" ><%
        System.IO.DirectoryInfo actionsFolder = new System.IO.DirectoryInfo(Server.MapPath("~/actions"));
        foreach (System.IO.FileInfo iconFile in actionsFolder.GetFiles())
        {
            if (iconFile.Name != "Thumbs.db")
            { %><option value="<%: iconFile.Name %>"  <% if (iconFile.Name == "action.gif") { %> selected="selected" <% } %>  ><%: iconFile.Name %></option><% }
        } %></select><br class="clear" />
    
    <label  style="width:80px;">Sortorder:</label>
    <asp:TextBox ID="sortorder" runat="server" Text="1000" CssClass="required digits" style="width:60px;" />
    <br class="clear"/>
    
    <asp:CheckBox ID="enabled" runat="server" Text="Enabled" Checked="true" />
    <br class="clear" />    
    <asp:CheckBox ID="Confirmation" runat="server" Text="Ask for confirmation" />
    <br class="clear" />    
    <asp:CheckBox ID="advanced" runat="server" Text="Advanced action" />
    <br class="clear" />    
    <asp:CheckBox ID="ishyperlink" runat="server" Text="Render as Hyperlink" />
    <br />
    <br class="clear" />
<table border="0" cellspacing="0" cellpadding="1">
  <tr>
    <td valign="top"><strong>Action parameters:</strong></td>
    <td valign="top">{actionpath}, {smartname}, {assetname}, {dnsname},<br />
      {computer}, {domain}, {tag}, {username}, {mac},<br />
      {userdomain}, {ipaddress}, {fqdn}, {scanserver}, {assetid}<br />
      <br /></td>
  </tr>
  <tr>
    <td colspan="2" valign="top">{smartname} changes to IP address, FQDN or Assetname based on asset type.</td>
    </tr>
</table>
</form>
  
  <% }
    else if (!IsPostBack && Request["action"] == "addassetstate")
    { %><form id="frmAddAssetState" runat="server" class="frmConfigPopup">
        <table border="0" cellspacing="0" cellpadding="1">
            <tr>
                <td><label for="statename">State name:</label></td>
                <td><asp:TextBox ID="statename" runat="server" CssClass="required" style="width:320px;" /></td>
            </tr>
            <tr>
                <td><label for="preserve">Preserve on rescan</label></td>
                <td><input type="checkbox" id="preserve" name="preserve" /></td>
            </tr>
        </table>
    </form>
<% } %>
