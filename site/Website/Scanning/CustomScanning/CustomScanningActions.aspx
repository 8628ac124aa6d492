<%@ Page Language="C#" AutoEventWireup="true" Inherits="Scanning_CustomScanning_CustomScanningActions" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %><%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
    if (!IsPostBack && Request["action"] == "frmaddTsysfiles")
    {
%><form runat="server" class="frmConfigPopup">
    <label style="width:80px;">Filename:</label>
    <asp:TextBox ID="txtfilename" runat="server" CssClass="required" style="width:300px;"></asp:TextBox>   <br class="clear"/><label style="width:78px;">&nbsp;</label><asp:CheckBox ID="fEnabled" runat="server" Text="Enabled" Checked="true" /><br  class="clearall"/>
</form> <br />
<strong>Parameters:</strong> %windir%, %programfiles%, %programfiles(x86)%<br />
<%
    }
    else if (!IsPostBack && Request["action"] == "frmaddTsysregistry")
    {
%><form id="Form1" runat="server" class="frmConfigPopup">
    
    
    <label style="width:70px;">Rootkey:</label>
    <asp:DropDownList ID="Rrootkey" runat="server" style="width:180px;">
        <asp:ListItem Value="HKEY_LOCAL_MACHINE">HKEY_LOCAL_MACHINE</asp:ListItem>
        <asp:ListItem Value="HKEY_CURRENT_USER">HKEY_CURRENT_USER</asp:ListItem>
        <asp:ListItem Value="HKEY_USERS">HKEY_USERS</asp:ListItem>
        <asp:ListItem Value="HKEY_CURRENT_CONFIG">HKEY_CURRENT_CONFIG</asp:ListItem>
        <asp:ListItem Value="HKEY_CLASSES_ROOT">HKEY_CLASSES_ROOT</asp:ListItem>
    </asp:DropDownList>
    
    
    <br class="clear"/>
    <label style="width:70px;">Regpath:</label>
    <asp:TextBox ID="txtRegpath" runat="server" CssClass="required" style="width:340px;"></asp:TextBox>
    <br class="clear"/>
    <label style="width:70px;">Regvalue:</label>
    <asp:TextBox ID="txtRegvalue" runat="server" style="width:340px;"></asp:TextBox>   
    <br class="clear"/>
    <label style="width:68px;">&nbsp;</label><asp:CheckBox ID="REnabled" runat="server" Text="Enabled" Checked="true" />
    
</form>
<%
    }
    else if (!IsPostBack && Request["action"] == "formaddlinuxfilescanning")
    {
%><form runat="server" class="frmConfigPopup">
        <label style="width:80px;">File or directory:</label>
        <input class="required" style="width: 300px; margin-bottom: 5px;" name="linuxFilePath" /> 
        <br class="clear"/>
        <label style="width:78px;">&nbsp;</label>
        <input type="checkbox" checked="checked" name="isEnabled"/>
        <label>Enabled</label><br  class="clearall"/>
    </form> <br />
<%
    }
%>
