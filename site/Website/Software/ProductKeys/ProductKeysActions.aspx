<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" Inherits="Configuration_ProductKeys_ProductKeysActions" %><% Form1.Visible = !IsPostBack && Request["action"] == "actproductkeyadd"; %>

<form id="Form1" runat="server" class="frmConfigPopup">
        
        
        <label style="width:80px;">Product: </label>
        <asp:TextBox runat="server" ID="Product" CssClass="required" style="width:280px;"></asp:TextBox>
        <br class="clear" />
        <label style="width:80px;">Regkey: </label>
        <asp:TextBox runat="server" ID="Regkey" CssClass="required" style="width:280px;"></asp:TextBox>
        <br class="clear" />
        <label style="width:80px;">Value:</label>
        <asp:TextBox runat="server" ID="value" CssClass="required"  style="width:280px;"></asp:TextBox>

            <br class="clear" />
        <label style="width:80px;">Type: </label>
        <asp:DropDownList runat="server" ID="Type" style="width:280px;">
            <asp:ListItem Value="1">Microsoft</asp:ListItem>
            <asp:ListItem Value="2">Adobe</asp:ListItem>
            <asp:ListItem Value="3">Plain Text</asp:ListItem>
        </asp:DropDownList>
    
    <br class="clear"/>
    <asp:CheckBox runat="server" ID="Variations" Text="Variations" />
        <br class="clear"/>
    <asp:CheckBox runat="server" ID="Enabled" Text="Enabled" Checked="true" />

    </form><%
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

         if (!IsPostBack && Request["action"] == "actproductkeyadd")
         {
             // Mono renders the form where it stands: the line above it shows it only for this action
       
%>
    
  <% } %>
