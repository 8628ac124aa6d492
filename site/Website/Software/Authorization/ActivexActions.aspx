<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="true" Inherits="software_ActiveX_ActivexActions" %><%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
    if (!IsPostBack && Request["action"] == "frmaddactivex")
        { %><form runat=server id="Form1" class="frmConfigPopup">
       
       <label style="width:100px;">Active-X GUID:</label>
       <asp:TextBox runat="server" ID="guid" class="required" Style="width: 260px;"></asp:TextBox>
       <br class="clear"/>
       <label style="width:100px;">Remark:</label>
       <asp:TextBox runat="server" ID="remark" style="width: 260px;" CssClass="nospecialsigns"></asp:TextBox>

   </form>
<%} %>
