<%@ page title="" language="C#" masterpagefile="~/configuration/Config.master" autoeventwireup="true" responseencoding="UTF-8" enableviewstate="false" inherits="configuration_ScanningSetupGeneral_Default" %>

<%@ Import Namespace="LS" %>

<asp:Content runat="server" ContentPlaceHolderID="HeadContent">
    <title>General | Configuration</title>
    <script type="text/javascript">
        $(document).ready(function () {
            $("#navigationLeft a#ScanningSetupGeneral").addClass("active");

           $('#<%= isExtendedDisplayScanningEnabled.ClientID %>').change(function () {
               var value = 0;
                if (this.checked) {
                    value = 1;
                }
               if (!this.checked) {
                   CustomConfirmdialog('Disabling this option will delete all extended display data that has been previously scanned. Do you want to continue?',
                       (proceed) => {
                           if (proceed) {
                               sendToggleExtendedDisplayScanningRequest(value);
                           } else {
                               $(this).prop("checked", true);
                           }
                       });
               } else {
                   sendToggleExtendedDisplayScanningRequest(value);
               }
               
            });
       });

       function sendToggleExtendedDisplayScanningRequest(value) {
           $.post("<% =General.PathPrefix() %>configuration/ScanningSetupGeneral/default.aspx?action=enableextendeddisplayscanning&isextendeddisplayscanningenabled=" + value);
       }
    </script>
</asp:Content>
<asp:Content runat="server" ContentPlaceHolderID="MainContent">
    <% =new LS.CustomControls.LsConfigBarControl() { Title = "Extended Display Scanning", Top = true } %>
    <% Server.Execute(LS.General.PathPrefix() + "InfoBlock.aspx?display=1&type=" + LS.Enums.InfoBlockType.StaticInfoBlock.ToString() + "&static=" + LS.Models.InfoBlocks.StaticInfoBlock.ExtendedDisplayScanning.InfoBlockId.ToString()); %>
    <br class="clear" />
    <asp:checkbox runat="server" ID="isExtendedDisplayScanningEnabled" text="Enable extended display scanning" data-cy="scanning-setup-general-extended-display-scanning" />
    <div style="margin-left: 21px;">NOTE - only displays found in our catalog will have extended data</div>
    
</asp:Content>
