<%@ Page Language="C#" CodeFile="SelectCredential.aspx.cs" Inherits="Configuration_Credentials_SelectCredential" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Enums" %>
<%@ Import Namespace="LS.Extensions" %>
<%@ Import Namespace="LS.Models.AWS" %>
<%@ Import Namespace="LS.Models.Azure" %>
<%@ Import Namespace="LS.Models.AzureAd" %>
<%@ Import Namespace="LS.Models.Intune" %>
<%@ Import Namespace="LS.Models.Office365" %>
<%@ Import Namespace="Miletra.FeatureToggles" %><%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;

    if (!IsPostBack)
    { %>
 <script type="text/javascript">
     $(".ui-dialog-buttonset").children().first().addClass("ui-state-disabled");
     $(".ui-dialog-buttonset").children().first("button").prop("disabled", true);

    <% if (MappingType == CredentialMappingType.WindowsComputer) { %> 
        $('#DialogLoader').parent().find(".ui-dialog-buttonset").children().first().find(".ui-button-text").html("Change");
    <% } else { %>
        $('#DialogLoader').parent().find(".ui-dialog-buttonset").children().first().find(".ui-button-text").html("Add");
    <% } %>

     makeSelectable();
    
     function recountCredentials(isNew) {
         if (isNew && !$("#iprangetd").hasClass("hide") && !$('#iprangeselect').length > 0) {
             $(".popupselect li").removeClass("selected");
         }
          
         var selectedrows = new Array();
         $(".popupselect li.selected").each(function(key, value) {
             selectedrows.push($(this).prop("id"));
         });
         $("#selected").prop("value", JSON.stringify(selectedrows)); //add to form
         <% if (MappingType != CredentialMappingType.WindowsComputer) { %> $('#DialogLoader').parent().find(".ui-dialog-buttonset").children().first().find(".ui-button-text").html("Add (" + selectedrows.length + ")"); <% } %>
         
         if (selectedrows.length > 0  ) {
          
             $('#DialogLoader').parent().find(".ui-dialog-buttonset").children().first().removeClass("ui-state-disabled");
             $('#DialogLoader').parent().find(".ui-dialog-buttonset").children().first("button").prop("disabled", false);
         }
         else {
             $('#DialogLoader').parent().find(".ui-dialog-buttonset").children().first().addClass("ui-state-disabled");
             $('#DialogLoader').parent().find(".ui-dialog-buttonset").children().first("button").prop("disabled", true);
         }
     } 
     
     $(".loadnewcred").off("click");
     $(".loadnewcred").on("click", function (event) {
        event.preventDefault();
        StandardAppendDialog(this.href, "Add new credential", function (data) {
            data = JSON.parse(data);
            if (data.Error) { 
                        $(".ui-button").removeClass("ui-button-disabled");
                        $(".ui-button").removeClass("ui-state-disabled");
                        $(".ui-button").removeAttr("disabled");
                        $(".ui-dialog-buttonpane .verror").remove();
                        $(".ui-dialog-buttonpane").prepend("<div style='float: left;' class='verror' data-cy='errormessage'><span class='rred'>Error while saving:<br /> " + data.Emsg + "</span><br></div>");
                        return false;
            }
            $(".ui-dialog-buttonpane .verror").remove();

            var classToAdd;
            switch (data.AddedRows[0][1]) {
                case 'Windows':
                    classToAdd = 'windowscredential';

                    if( $('#iprangetd').length  && !$('#iprangetd').hasClass("hide") )            
                    {
                        if( $('#iprangeselect').length )            
                        {
                            classToAdd = 'windowscredential';
                        } else { 
                            classToAdd = 'windowscredential notclickable';
                        } 
                    } 
                    break;
                case 'AWS': 
                    if( $('#awsregionselect').length )            
                    {
                        classToAdd = 'awscredential';
                    } else { 
                        classToAdd = 'awscredential notclickable';
                    }   
                    break;
                case 'Azure':
                    classToAdd = 'azurecredential';
                    break;
                case 'Microsoft Cloud Service':
                    classToAdd = 'mscCredential';
                    break;
                default:
                    classToAdd = '';
                    break;
            }

            $('#popupcont .popupselect').append('<li id="' + data.AddedRows[0][0] + '" class="' + classToAdd + '" style="padding-bottom:2px;padding-top:2px; height: 100%;"><img alt="" src="<%=LS.General.PathPrefix()%>images/' + data.AddedRows[0][4] + '" align="absbottom"/>&nbsp;<span>' + data.AddedRows[0][2] + '</span></li>');
            $('#nocredentialsyet').hide();

            $('#popupcont .popupselect li#' + data.AddedRows[0][0]).addClass("selected");

            makeSelectable();
            recountCredentials(false);
            RefreshCredentials(false);
            $('#mtype').trigger('change');
        });
     });

     $(document).on('change', '#mtype', function () {
         $('.popupselect li').show();
         $('#awsregiontd').addClass('hide');
         $('#office365td').addClass('hide');
         $('#intunetd').addClass('hide');
         $('#azuretd').addClass('hide');
         $('#office365v2td').addClass('hide');
         $('#intunev2td').addClass('hide');
         $('#azureAdtd').addClass('hide');


         var currentMappingType = $(this).val();
         $("#nocredentialsyet a").attr("href", "<%=LS.General.PathPrefix()%>Scanning/Credentials/credentialsactions.aspx?action=addcred&to=<%:Request["type"] %>&toid=<%:Request["id"] %>&mtype=" + currentMappingType);

         switch (currentMappingType) {
             case '<%:CredentialMappingType.WorkgroupOrDomain%>':
                 $('.lbln').html('Domain or Workgroup:');
                 $('#newID').attr('class', 'required netbios');
                 $('#newID').parent().removeClass('hide');
                 $('#iprangetd').addClass('hide');
                 $('.popupselect li.windowscredential').removeClass('notclickable');
                 makeSelectable();
                 $('.popupselect li').not('.windowscredential').hide(); 
                 break;
             case '<%:CredentialMappingType.WindowsComputer%>':
                 $('.lbln').html('"Domain\\Computername":');
                 $('#newID').attr('class', 'required netbios uniquewindows');
                 $('#newID').parent().removeClass('hide');
                 $('#iprangetd').addClass('hide');
                 $('.popupselect li.windowscredential').removeClass('notclickable');
                 makeSelectable();
                 $('.popupselect li').not('.windowscredential').hide();
                 break;
             case '<%:CredentialMappingType.IPAddress%>':
                 $('.lbln').html('IP Address:');
                 $('#newID').attr('class', 'required ipv4');
                 $('#newID').parent().removeClass('hide');
                 $('#iprangetd').addClass('hide');
                 $('.popupselect li.windowscredential').removeClass('notclickable');
                 makeSelectable();
                 $('.popupselect li.awscredential').hide();
                 $('.popupselect li.office365credential').hide();
                 $('.popupselect li.azurecredential').hide();
                 $('.popupselect li.intunecredential').hide();
                 $('.popupselect li.chromeoscredential').hide();
                 $('.popupselect li.vmwareworkspaceoneuemcredential').hide();
                 $('.popupselect li.mscCredential').hide();

                 break;
             case '<%:CredentialMappingType.AwsRegion%>':
                 ResetNewId();
                 $('.lbln').html('Region:');
                 $('.popupselect li').not('.awscredential').hide();
                 $('#awsregiontd').removeClass('hide');
                 addMappingTypeSlimSelect($('#awsregionselect'));
                 break;
             case '<%:CredentialMappingType.Office365Legacy%>':
                 ResetNewId();
                 $('.lbln').html('Scanserver:');
                 $('.popupselect li').not('.office365credential').hide();
                 $('#office365td').removeClass('hide');
                 break;
             case '<%:CredentialMappingType.Azure%>':
                 ResetNewId();
                 $('.lbln').html('Subscription ID:');
                 $('.popupselect li').not('.azurecredential').hide();
                 $('#azuretd').removeClass('hide');
                 addMappingTypeSlimSelect($('#azureselect'));
                 break;
             case '<%:CredentialMappingType.IntuneLegacy%>':
                 ResetNewId();
                 $('.lbln').html('Username:');
                 $('.popupselect li').not('.intunecredential').hide();
                 $('#intunetd').removeClass('hide');
                 break;
             case '<%:CredentialMappingType.Office365%>':
                 ResetNewId();
                 $('.lbln').html('Target:');
                 $('.popupselect li').not('.mscCredential').hide();
                 $('#office365v2td').removeClass('hide');
                 addMappingTypeSlimSelect($('#office365v2select'));
                 break;
             case '<%:CredentialMappingType.Intune%>':
                 ResetNewId();
                 $('.lbln').html('Target:');
                 $('.popupselect li').not('.mscCredential').hide();
                 $('#intunev2td').removeClass('hide');
                 addMappingTypeSlimSelect($('#intunev2select'));
                 break;
             case '<%:CredentialMappingType.AzureAd%>':
                 ResetNewId();
                 $('.lbln').html('Target:');
                 $('.popupselect li').not('.mscCredential').hide();
                 $('#azureAdtd').removeClass('hide');
                 addMappingTypeSlimSelect($('#azureAdSelect'));
                 break;
             default: 
                 $('.lbln').html('IP Range:');
                 $('#newID').attr('class', '');
                 $('#newID').parent().attr('class', 'hide');
                 $('#newID').val($('#iprangeselect').val());
                 $('#iprangetext').val($('#iprangeselect option:selected').text());
                 $('#iprangetd').removeClass('hide');
                 $('.popupselect li.awscredential').hide();
                 $('.popupselect li.office365credential').hide();
                 $('.popupselect li.azurecredential').hide();
                 $('.popupselect li.intunecredential').hide();
                 $('.popupselect li.chromeoscredential').hide();
                 $('.popupselect li.vmwareworkspaceoneuemcredential').hide();
                 $('.popupselect li.mscCredential').hide();

                 if (!$('#iprangeselect').length) {
                    $('.popupselect li.windowscredential').addClass(' notclickable');
                    makeSelectable();
                 }
                 addMappingTypeSlimSelect($('#iprangeselect'));
                 break;
         }

         $('#newID').val('');
         $(".popupselect li").removeClass('selected');

         if($('.popupselect li[style*="display: none"]').length == $('.popupselect li').length) $('#nocredentialsyet').show();
         else $('#nocredentialsyet').hide();

         recountCredentials(true);
     });

     function addMappingTypeSlimSelect(element) {
         if (element.length > 0) {
             element.show().next('.ss-main').remove();
             element.LSSlimSelect(true, 'min-width: 220px;');
         }
     }

     function ResetNewId() {
         $('#iprangetd').addClass('hide');
         $('#newID').attr('class', '');
         $('#newID').parent().attr('class', 'hide');
         $('.popupselect li').removeClass('hide');
     }

     $(document).on('change', '#iprangeselect', function () {
         $('#newID').val($('#iprangeselect').val());
         $('#iprangetext').val($('#iprangeselect option:selected').text());
     });

    <% if (Request["new"] == "1") { %>
        $(document).ready(function(e) {
            $('.popupselect li').not('.windowscredential').hide();
        });
    <% }
       if (MappingType == CredentialMappingType.WindowsComputer || MappingType == CredentialMappingType.WorkgroupOrDomain) { %>
         $(document).ready(function(e) {
             $('.popupselect li').not('.windowscredential').hide();
         });
     <% } else if (MappingType == CredentialMappingType.Azure) { %>
         $(document).ready(function(e) {
             $('.popupselect li').not('.azurecredential').hide();
         });
     <% } else if (MappingType == CredentialMappingType.AwsRegion) { %>
         $(document).ready(function(e) {
             $('.popupselect li').not('.awscredential').hide();
         });
     <% } else if (MappingType == CredentialMappingType.Office365 || MappingType == CredentialMappingType.Intune || MappingType == CredentialMappingType.AzureAd) { %>
         $(document).ready(function (e) {
             $('.popupselect li').not('.mscCredential').hide();
         });
     <% } %>

    $(document).ready(function() {
        <% if (MappingType == CredentialMappingType.WindowsComputer || MappingType == CredentialMappingType.Azure || MappingType == CredentialMappingType.AwsRegion) {
               if (!string.IsNullOrEmpty(Request["currentCred"])) { %>
            $(".popupselect li[id='<%=HttpUtility.JavaScriptStringEncode(Request["currentCred"])%>']").trigger('click');
        <% } } %>

        if ($('#Form1 #mtype').length > 0) {
            $('#Form1 #mtype').LSSlimSelect(true, '', true);
        }
        
        $('#mtype').trigger('change');
        $("#dialogOK").attr("data-testid", "button-ok");
     });
     
    jQuery.expr[':'].Contains = function (a, i, m) {
        return (a.textContent || a.innerText || "").toUpperCase().indexOf(m[3].toUpperCase()) >= 0;
    };
    
    function makeSelectable() {
        $(".popupselect li:not(.notclickable)").off("click");
        $(".popupselect li:not(.notclickable)").on("click", function (event) {
            event.preventDefault();
            <% if (Request["new"] == "1") { %>
                if ($('#mtype').val() === "<%:CredentialMappingType.WindowsComputer%>") {
                    $(".popupselect li").removeClass("selected");
                }
            <% } else if (MappingType == CredentialMappingType.WindowsComputer) { %>
                $(".popupselect li").removeClass("selected");
            <% } %>

            if ($(this).hasClass("selected")) {
                $(this).removeClass("selected"); 
            }
            else {
                $(this).addClass("selected");
            }

            recountCredentials(false);
        });
     }

 </script>
  <style type="text/css">
      #popupcont .selected {
          color: HighlightText;         
          background: Highlight;
      }   
      
      .popupselect li:hover:not(.selected):not(.notclickable) {
          color: #FF6600;         
      }      
      #DialogLoader {
          overflow-x: hidden;           
      }
      .popupselect {
        width: 405px;
        list-style: none;
        padding: 0px;
        margin: 0px;
        cursor: pointer;
        -webkit-touch-callout: none;
        user-select: none;
      }
      
      .popupselect li
      {
        padding-left: 5px;
        display: block;
        float: left;
        width: 400px;
        height: 18px;
        text-overflow:ellipsis; 
        overflow:hidden;
        color: var(--text-primary);
      }
      .notclickable {
        padding-left: 5px;
        display: block;
        float: left;
        width: 400px;
        height: 18px;
        text-overflow:ellipsis; 
        overflow:hidden;
        color: black;
        cursor: default !important;
      }
      .notclickable span {
          opacity:0.5;   
      }

      .clickable{
        pointer-events:all !important; 
        opacity:1;   
      }
      

      #DialogLoader {
          padding: 0px;
      }
      #popupcont {
          min-height: 200px;          
      }
      .hide 
      {
        display: none;   
      } 
        #Form1 input
        {
        width: 220px;   
        }

        #Form1 #popupcont {
            display: inline-block;
        }
</style>
  <div id="loader" style="margin:4px">
  <form id="Form1" runat="server">
        <input type="hidden" name="selected" id="selected"/>
        <table>
        <% if (Request["new"] == "1")
           {
               if (Request["type"] == "mapping")
               { %>
                <tr>
                    <td>
                        <div style="width: 160px;">
                            <label for="mtype">Mapping type:</label>
                        </div>
                    </td>
                    <td>
                        <select id="mtype" name="mtype" data-cy="map-credential-mapping-type-selection">
                            <option value="<%:CredentialMappingType.AwsRegion%>" data-cy="select-aws" style="background-image: url(<%=LS.General.PathPrefix()%>images/cloud_aws16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;">AWS Region</option>
                            <option value="<%:CredentialMappingType.Azure%>" data-cy="select-azure" style="background-image: url(<%=LS.General.PathPrefix()%>images/azure16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;">Azure</option>
                            <% if (FeatureTogglesProvider.IsMsGraphAzureAdScanningEnabled) { %>
                                <option value="<%:CredentialMappingType.AzureAd%>" data-cy="select-azuread" style="background-image: url(<%=LS.General.PathPrefix()%>images/azureAd16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;"><%:"Microsoft Entra ID (Azure Active Directory)"%></option>
                            <% } %>
                            <option value="<%:CredentialMappingType.IPAddress%>" data-cy="select-ipaddress" style="background-image: url(<%=LS.General.PathPrefix()%>images/network.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;">IP Address</option>
                            <option value="<%:CredentialMappingType.IPRange%>" data-cy="select-iprange" style="background-image: url(<%=LS.General.PathPrefix()%>images/scanning-ip-range-16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;" data-cy="select-mtype-iprange">IP Range</option>
                            <option value="<%:CredentialMappingType.Office365%>" data-cy="select-office365v2" style="background-image: url(<%=LS.General.PathPrefix()%>images/office365_16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;"><%:"Microsoft 365"%></option>
                            <option value="<%:CredentialMappingType.Intune%>" data-cy="select-intunev2" style="background-image: url(<%=LS.General.PathPrefix()%>images/intune16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;">Intune</option>
                            <option value="<%:CredentialMappingType.WindowsComputer%>" data-cy="select-windowscomputer" style="background-image: url(<%=LS.General.PathPrefix()%>images/evsuccess.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;">Windows Computer</option>
                            <option value="<%:CredentialMappingType.WorkgroupOrDomain%>" data-cy="select-workgroupordomain" style="background-image: url(<%=LS.General.PathPrefix()%>images/scanning-ad-domain-16.png); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;">Workgroup or Domain</option>
                        </select> 
                    </td>
                </tr>
            <% } %>
          
          <tr>
              <td>
                  <% if(Request["type"] == "Windows" || Request["type"] == "mapping") {%>
                        <label class="lbln" style="width: 140px;">Domain or Workgroup:</label>
                  <%}else if (Request.QueryString["type"] == "uniquewin") {%>

 
                        <label class="lbln" style="width: 140px;">"Domain\Computername":</label>
                  <% }else{ %>
                        <label class="lbln" style="width: 140px;">IP Address:</label>
                  <% } %>
              </td>
              <td>
                <input type="text" id="newID" class="required <% if(Request["type"] == "Windows" || Request["type"] == "mapping"){ %>netbios<% }else if (Request.QueryString["type"] == "uniquewin") { %> uniquewindows netbios <% } else { %>ipv4<% } %>" name="newID" data-cy="map-credential-text-field"/>
              </td>
              <td class="hide" id="iprangetd">
                <% if (IpRanges.Rows.Count > 0) { %>
                      <select id="iprangeselect" name="iprangeselect">
                          <% foreach(System.Data.DataRow dr in IpRanges.Rows) { %>
                              <option value="<%:dr["IprangeID"] %>" data-cy="option-<%:dr["IprangeID"] %>"><%:dr["Ipstart"] %> - <%:dr["Ipend"] %>&nbsp;<%: (ScanServers.Rows.Count > 1) ? "(" + dr["Servername"] + ")" : "" %></option>
                          <% } %>
                      </select>
                    <% } else { %>
                        No IP Ranges have been submitted for scanning. <br/>Click <a href='\Scanning/ScanningMethods'>here</a>  to add some to your scanning targets.                    
                    <% } %>    
              </td>
              <td class="hide" id="awsregiontd">
                  <% if (AwsScanningRegions.Count > 0) { %>
                      <select id="awsregionselect" name="awsregionselect">
                          <% foreach (AwsScanningRegion scanningRegion in AwsScanningRegions) { AwsRegion region = AwsRegions.Find(x => x.RegionId == scanningRegion.RegionId); string displayName = region.Name + ((ScanServers.Rows.Count > 1) ? " (" + scanningRegion.Servername + ")" : "");%>
                              <option value="<%:scanningRegion.ScanningRegionId %>" data-cy="option-<%: scanningRegion.ScanningRegionId %>" style="background-image: url(<%=LS.General.PathPrefix()%>images/<%:region.Icon%>); background-repeat: no-repeat; background-position-y: center; padding-left: 20px; margin-left: 5px;"><%:displayName%></option>    
                          <% } %>
                      </select>
                  <% } else { %>
                      No AWS Regions have been submitted for scanning. <br/>Click <a href='\Scanning/ScanningMethods'>here</a>  to add some to your scanning targets.                    
                  <% } %>                                       
              </td>
              <td class="hide" id="office365td">
                  <% if (Office365ScanningTargets.Count > 0) { %>
                      <select id="office365select" name="office365select">
                          <% foreach (Office365ScanningTarget scanningRegion in Office365ScanningTargets) { %>
                              <option value="<%:scanningRegion.ScanningTargetId%>"><%:scanningRegion.Servername%></option>    
                          <% } %>
                      </select>
                  <% } else { %>
                      No Office 365 targets have been submitted for scanning. <br/>Click <a href='\Scanning/ScanningMethods'>here</a>  to add some to your scanning targets.                    
                  <% } %>    
              </td>
              <td class="hide" id="azuretd">
                  <% if (AzureScanningTargets.Count > 0) { %>
                        <select id="azureselect" name="azureselect">
                          <% foreach (AzureScanningTarget scanningRegion in AzureScanningTargets) { %>
                              <option value="<%:scanningRegion.ScanningTargetId%>"><%:scanningRegion.Name%></option>    
                          <% } %>
                        </select>
                      <% } else { %>
                        No Azure targets have been submitted for scanning. <br/>Click <a href='\Scanning/ScanningMethods'>here</a>  to add some to your scanning targets.                    
                      <% } %>
              </td>
              <td class="hide" id="intunetd">
                  <% if (IntuneScanningTargets.Count > 0) { %>
                      <select id="intuneselect" name="intuneselect">
                          <% foreach (IntuneScanningTarget scanningRegion in IntuneScanningTargets) { %>
                              <option value="<%:scanningRegion.Id%>"><%:scanningRegion.Servername%></option>    
                          <% } %>
                      </select>
                  <% } else { %>
                      No Intune targets have been submitted for scanning. <br/>Click <a href='\Scanning/ScanningMethods'>here</a>  to add some to your scanning targets.                    
                  <% } %>                                  
              </td>
              <td class="hide" id="office365v2td">
                  <% if (Office365V2ScanningTargets.Count > 0) { %>
                      <select id="office365v2select" name="office365v2select">
                          <% foreach (Office365V2ScanningTarget scanningRegion in Office365V2ScanningTargets) { %>
                              <option value="<%:scanningRegion.ScanningTargetId%>"><%:scanningRegion.Name%></option>
                          <% } %>
                      </select>
                  <% } else { %>
                      No <%:"Microsoft 365"%> targets have been submitted for scanning. <br/>Click <a href='\Scanning/ScanningMethods'>here</a>  to add some to your scanning targets.                    
                  <% } %>    
              </td>
              <td class="hide" id="intunev2td">
                  <% if (IntuneV2ScanningTargets.Count > 0) { %>
                      <select id="intunev2select" name="intunev2select">
                          <% foreach (IntuneV2ScanningTarget scanningRegion in IntuneV2ScanningTargets) { %>
                              <option value="<%:scanningRegion.ScanningTargetId%>"><%:scanningRegion.Name%></option>
                          <% } %>
                      </select>
                  <% } else { %>
                      No Intune targets have been submitted for scanning. <br/>Click <a href='\Scanning/ScanningMethods'>here</a>  to add some to your scanning targets.                    
                  <% } %>    
              </td>
              <td class="hide" id="azureAdtd">
                  <% if (AzureAdScanningTargets.Count > 0) { %>
                      <select id="azureAdSelect" name="azureAdSelect">
                          <% foreach (AzureAdScanningTarget scanningRegion in AzureAdScanningTargets) { %>
                              <option value="<%:scanningRegion.ScanningTargetId%>"><%:scanningRegion.Name%></option>
                          <% } %>
                      </select>
                  <% } else { %>
                      No <%:"Microsoft Entra ID (Azure Active Directory)"%> targets have been submitted for scanning. <br/>Click <a href='\Scanning/ScanningMethods'>here</a>  to add some to your scanning targets.                    
                  <% } %>    
              </td>
          </tr>
      </table>
      <input type="hidden" id="iprangetext" name="iprangetext"/>
        <br />
      <% } %>

    <div style="margin-top:4px;margin-bottom:4px;border-top:1px solid #999;width:100%;"></div>
          <div id="popupcont" >
            <ul class="popupselect">    
              <% foreach(System.Data.DataRow dr in Result.Rows) { 
                    LS.License licenseObject = (LS.License)LS.Controllers.CacheController.GetFromCache(CacheItem.License);
                    var credType = (CredentialType) dr["Credtype"];
                    var numberOfCloudTenants = Office365V2ScanningTargets.Count + IntuneV2ScanningTargets.Count + AzureAdScanningTargets.Count;
              
                    if(FeatureTogglesProvider.IsLapsEnabled || credType != CredentialType.Laps) 
                    {%>
                  <li id="<%=dr["CredID"]%>" style="padding-bottom:2px;padding-top:2px; height: 100%;" class="
                               <% if(credType.Equals(CredentialType.Windows) || credType.Equals(CredentialType.Laps)) { %> windowscredential <%} else if(!licenseObject.HasAccessToFeatures()){ if (credType.Equals(CredentialType.Esxi) || credType.Equals(CredentialType.WMI) || credType.Equals(CredentialType.AwsApi) || credType.Equals(CredentialType.Office365Api) || credType.Equals(CredentialType.O365NA)) { %> notclickable <%} }
                                  if(credType.Equals(CredentialType.AwsApi)){ %> awscredential <%if(AwsScanningRegions.Count == 0){%> notclickable <%}}
                                  if(credType.Equals(CredentialType.Office365Api)){ %> office365credential <%if(Office365ScanningTargets.Count == 0){%> notclickable <%}}
                                  if(credType.Equals(CredentialType.O365NA)){ %> azurecredential <%if(AzureScanningTargets.Count == 0){%> notclickable <%}}
                                  if(credType.Equals(CredentialType.IntuneAPI)){ %> intunecredential <%if(IntuneScanningTargets.Count == 0){%> notclickable <%}}
                                  if(credType.Equals(CredentialType.VMwareWorkspaceOneUemAPI)){ %> vmwareworkspaceoneuemcredential <%if(VMwareWorkspaceOneUEMScanningTargets.Count == 0){%> notclickable <%}}
                                  if(credType.Equals(CredentialType.AdbAPI)){ %> chromeoscredential <%if(ChromeOsScanningTargets.Count == 0){%> notclickable <%}}
                                  if(credType.Equals(CredentialType.McsCredential)){ %> mscCredential 
                               <% if(numberOfCloudTenants == 0){%> notclickable <%}} %>" data-cy="credential-<%=((CredentialType)dr["Credtype"]).GetDescription()%>-<%= dr["CredID"] %>">
                           <img alt="" src="<%=LS.General.PathPrefix()%>images/<%= LS.Enums.CredentialTypeMethods.GetIcon((CredentialType)dr["Credtype"]) %>" align="absbottom"/>&nbsp;
                           <span><%:dr["Credname"]%></span>
                   
                           <%if(!licenseObject.HasAccessToFeatures()){
                               if(credType.Equals(CredentialType.Esxi) || credType.Equals(CredentialType.WMI) || credType.Equals(CredentialType.AwsApi) || credType.Equals(CredentialType.Office365Api) || credType.Equals(CredentialType.McsCredential) || credType.Equals(CredentialType.IntuneAPI) || credType.Equals(CredentialType.O365NA) || credType.Equals(CredentialType.PidefAPI) ) {%>
                        
                           <div class="clickable" style="display:inline;">
                               <img alt="" src="<%= LS.General.PathPrefix() %>images/Warning16.png" width="16" height="16"  align="absbottom" />
                               <% int errorMessage = (credType.Equals(CredentialType.AwsApi) || credType.Equals(CredentialType.O365NA)) ? 21 : (credType.Equals(CredentialType.Office365Api) ? 26 : (credType.Equals(CredentialType.McsCredential) ? 44 : (credType.Equals(CredentialType.IntuneAPI) ? 27 : (credType.Equals(CredentialType.PidefAPI) ? 37 : 14))));
                                  Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?feature=" + errorMessage); %>                         
                            </div>
                           <% }}%>
                       </li>
              <% } } %>
            </ul>
            <div id="nocredentialsyet" <% if(Result.Rows.Count != 0) { %>style="display: none;"<%}%>>
                <p>No Credentials available. Please add a new credential.</p>
                <a href="<%=LS.General.PathPrefix()%>Scanning/Credentials/credentialsactions.aspx?action=addcred&to=<%:Request["type"] %>&toid=<%:Request["id"] %>&mtype=<%:Request["mtype"] %>" class="btn loadnewcred"><img src="<%=LS.General.PathPrefix()%>images/plus.png" width="10" height="10" style="padding-top:2px"/>&nbsp;Add new credential</a>
            </div>
          </div>
    </form>
    </div>  
<% } %>
