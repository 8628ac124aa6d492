<%@ Page Language="C#" MasterPageFile="~/configuration/Config.master" ResponseEncoding="utf-8" Title="" Inherits="configuration_DatabaseReplication_ShowSchedule" EnableViewState="False" EnableEventValidation="false" %><%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
    LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
%>  
<script type="text/javascript">
    $('.time').LSTimePicker();
</script>
<style type="text/css">
     .scanschedule td{ border: none;}
</style>

<form id="frmEditIpRangeSchedule" runat="server">


  
</form>
