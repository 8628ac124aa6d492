<%@ Page Title="" Language="C#" MasterPageFile="Config.master" AutoEventWireup="true" Inherits="Configuration_Default" ResponseEncoding="utf-8" EnableViewState="false" EnableEventValidation="false" %>
<%@ Import Namespace="LS" %>
<%@Import Namespace="LS.CustomControls" %>
<%@Import Namespace="LS.Enums" %>
<%@Import Namespace="System.Data" %>
<%@ Import Namespace="System.Collections.Generic" %>

<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" Runat="Server">
    <title>Miletra License | Configuration</title>
  <style type="text/css">
    #tblagentlicenses .licenseusage 
    {
        text-align: center; 
        width: 80px;
    }
    #tblagentlicenses tr td:nth-child(8), #tblagentlicenses tr td:nth-child(7), #tblagentlicenses tr td:nth-child(6), #tblagentlicenses tr td:nth-child(9)
    {
        text-align: center;   
    }
    #licensetable >tbody > tr > td:first-child {
        border-right: 1px solid #b6b6b6;
        border-color: var(--border-divider);
        background-color: var(--surface-sunken);
    }
  </style>
   <script type="text/javascript">

       $(document).ready(function () {
           $("#navigationLeft a#license").addClass("active");

           if ($('#tblagentlicenses tbody tr').length > 0) {
               $('#totalquantity').css('left', $('#tblagentlicenses tr:last-child td:nth-child(5)').position().left + 2 + 'px');
               $('#totalquantity').css('top', $('#tblagentlicenses tr:last-child td:nth-child(5)').position().top + 30 + 'px');
           }

           $("#showkey").on("click", function (event) {
               event.preventDefault();

               StandardDialog("licenseSaveKey.aspx", "License Key", function (data) {

                   var d = $.parseJSON(data);
                   if (d.Error == false) {
                       if (d.Emsg == '') window.location.reload(false);
                       else {
                           CustomAlert(d.Emsg, 'Warning', 'warning', true);
                       }
                   }
                   else {
                       CustomAlert(d.Emsg, "Error", "error");
                       return false;
                   }

               }, undefined, undefined, undefined, {
                   preSubmitAction: function () {
                       openActivationTab(activationUrl);
                   }
               });
           });

           $("#doUpdate").on("change", function (event) {
               event.preventDefault();
               var element = $(this);
               $.post("<%= LS.General.PathPrefix()%>configuration/updateConfig.aspx?action=update&description=" + element.attr('data-description') + "&value=" + this.checked);
           });

           $('#licenseWarningsList').css('width', parseInt($('#licensetable tr td:nth-child(2)').width()) + 'px');
       });

        $(document).on('click', '#addagentlicense', function (e) {
            e.preventDefault();
            StandardDialog($(this).attr('href'), "Add license", function (data) {
                var d = $.parseJSON(data);
                
                if (d.Error == false) {
                    if (d.Emsg == '') window.location.reload(false);
                    else {
                        CustomAlert(d.Emsg, 'Warning', 'warning', true);
                    }
                }
                else {
                    CustomAlert(d.Emsg, "Error", "error");
                    return false;
                }
            }, undefined, undefined, undefined, {
                preSubmitAction: function () {
                    openActivationTab(activationUrl);
                }
            });
        });

        $(document).on('click', '.editagentlicense', function (e) {
            e.preventDefault();
            StandardDialog($(this).attr('href'), "Editing agent license", function (data) {
                var d = $.parseJSON(data);

                if (d.Error == false) {
                    window.location.reload(false);
                }else {
                    CustomAlert(d.Emsg, "Error", "error");
                    return false;
                }
            });
        });

        $(document).on('click', '.deleteagentlicense', function (e) {
            e.preventDefault();
            var element = $(this);
            CustomConfirmdialog('Are you sure you want to delete this row?', function (data) {
                if (data) {
                    $.post(element.attr('href'), function (d) {
                        d = $.parseJSON(d);
                        if (d.Error == false) window.location.reload(false);
                        else {
                            CustomAlert(d.Emsg, "Error", "error");
                            return false;
                        }
                    });
                }
            });
        });
   </script>

</asp:Content>
<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" Runat="Server">
<%=new LsConfigBarControl(){Title = "Your Miletra License", OnlineHelp = "https://community.vendor.example/t5/installation/apply-your-license/ta-p/64310"} %>
<table cellspacing="0" cellpadding="8" style="border:1px solid #b6b6b6; border-color: var(--border-divider);" id="licensetable">
   <tr <%if(siteMode == SiteMode.Default){ %>style="display: none;"<%}%>>
     <td align="right" valign="top">
         <% if(license.DisplayName.ToLowerInvariant()  == "starter or pro"){%>
            <img align="absbottom" class="infoImageBalloon" style="cursor: help;" src="<%=General.PathPrefix()%>images/unknown16.png" width="16" height="16" rel="1Your license is specific to <%=HttpUtility.HtmlEncode("Cloud")%>. You can check the correct plan there.">
         <%} %>
         Currently using:</td>
     <td <%if(LicenseStatus != LicenseStatus.Valid){%>class="rred"<%}%>>
        <b><%=license.DisplayName%></b>
        <% if (!license.HasAccessToFeatures())
                    { %>
             <br />
             <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.LicenseType); %>
         <% } %>
     </td>
 </tr>
 <% if(LicenseEdition == LicenseType.Cloud) {%>
     <tr>
         <td>&nbsp;</td>
         <td style="font-weight:bold; color: var(--text-danger-alt);" class="lijntje"><a href="https://www.vendor.example/purchase.aspx" target="_blank" class="btn"><img src="<%=General.PathPrefix()%>images/shopping-basket.png" alt="" width="16" height="16" align="absbottom"/>&nbsp;Purchase license online</a></td>
     </tr><%} 
   else if(LicenseStatus != LicenseStatus.Valid){%>
   <tr>
     <td>&nbsp;</td>
     <td style="font-weight:bold;" class="lijntje"><a href="https://www.vendor.example/quotes/currentCustomer.aspx?customer=Current+Customer" target="_blank" class="btn"><img src="../images/shopping-basket.png" alt="" width="16" height="16" align="absbottom"/>&nbsp;Purchase upgrade online</a></td>
   </tr><%} %>

   <tr>
     <td align="right" valign="top">License valid until:</td>
       <%if(LicenseStatus == LicenseStatus.UnAuthorized){ %>
           <td style="font-weight:bold;" class="rred">You already used a trial key. This key is unauthorized.</td>
       <%} else if(LicenseStatus == LicenseStatus.Expired){ %>
     <td style="font-weight:bold;" class="rred">Expired! (<%=HttpUtility.HtmlEncode(license.Validto.ToString(LS.User.Current().DateFormat))%>)</td>
     <%} else if(LicenseStatus == LicenseStatus.Unknown){ %>
     <td style="font-weight:bold;" class="rred">No Key found!</td>
     <% } else if(LicenseStatus == LicenseStatus.Banned){ %>
     <td class="rred"><strong>Your Miletra license key with order reference number <%=HttpUtility.HtmlEncode(license.OrderReference) %> is invalid.</strong><br />
       <br />
Your data has not been deleted, but no more scanning will take place until a valid license key is applied.<br />
<br />
The key you are using has been blocked because the order associated with it has been canceled or refunded.<br />
If you upgraded to a different licensing plan or had a duplicate order refunded, it is possible that you are using the key of your old/refunded order.<br />
<br />
Contact <a href="https://www.vendor.example/contact-sales/" target="_blank">sales</a> for more information and provide your order reference number or a copy of your invalid key.</td>
     <% } else if(LicenseStatus == LicenseStatus.Valid) { %>
     <td><% if(license.Validto <= DateTime.Now.Date) { %><span style="font-weight:bold;" class="rred"><%=Validuntil %> + 10 extra days</span><% } else { %><%=Validuntil %> <% } %></td>
        
     <% } %>
   </tr>
    <%
        string assetMessage;
        if (license.Status==LicenseStatus.Unknown)
        {
            assetMessage = "Limited to 100 assets because you have no license key. You can start a trial <a href='https://www.vendor.example/classic/'>here</a>";
        }
        else if (license.Status == LicenseStatus.UnAuthorized)
        {
            assetMessage = "Limited to " + 100 + " assets because your key is unauthorized, buy a license <a href='https://www.vendor.example/price-quote/?customer=Upgrading%20Company'>here</a>";
        }
        else if (license.Status == LicenseStatus.Expired) {
            assetMessage = "Limited to " + 100 + " assets because your key is expired";
            if (license.Edition == LicenseType.Cloud)
            {
                assetMessage += ", buy a license <a href='https://www.vendor.example/price-quote/?customer=Upgrading%20Company'>here</a> for additional assets.";
            }
            else
            {
                assetMessage += ", renew <a href='https://www.vendor.example/price-quote/?customer=Upgrading%20Company'>here</a> for additional assets.";
            }
        }
        else if (license.Assets == 0)
        {
            assetMessage = "Unlimited assets";
        }
        else
        {
            assetMessage = "Limited to " + license.Assets + " assets";
            if (license.Edition == LicenseType.Cloud || license.Status == LicenseStatus.Banned || license.Status == LicenseStatus.Unknown)
            {
                assetMessage += ", buy a license <a href='https://www.vendor.example/price-quote/?customer=Upgrading%20Company'>here</a> for additional assets.";
            }
            else
            {
                assetMessage += ", <a href='https://www.vendor.example/price-quote/?customer=Upgrading%20Company'>upgrade</a> for additional assets.";
            }
        }
    %>
    <tr>
        <td align="right" valign="top">Asset limit:</td>
        <td class="lijntje">
            <%
                if (license.Above10PercentOfAssetLimitMargin((int)((Dictionary<string, object>)LS.User.Current().SessionObjects)["assetcount"]))
                {
                    Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.LicenseMargin);

                }
                else if (license.AboveAssetLimit((int)((Dictionary<string, object>)LS.User.Current().SessionObjects)["assetcount"]))
                {
                    Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.LicenseMarginReached);
                }
                else if (license.Above95PercentOfAssetLimit((int)((Dictionary<string, object>)LS.User.Current().SessionObjects)["assetcount"]))
                {
                    Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.AssetLimit95Percent);
                }
                else
                {
            %><%=assetMessage%> 
            <%
                }
            %>
        </td>
    </tr>
   <tr>
        <td align="right" style="white-space: nowrap;">
            <img class="infoType popup" width="16" height="16" align="absmiddle" title="" src="<%= General.PathPrefix() %>images/unknown16.png" style="cursor: help;" rel="i||licensedassets">
            Licensed assets:
        </td>
        <td><span <%if(!license.IsAssetScanningAllowed((int)((Dictionary<string,object>)LS.User.Current().SessionObjects)["assetcount"])){ %>class="rred"<%} %>><%=HttpUtility.HtmlEncode((int)((Dictionary<string,object>)LS.User.Current().SessionObjects)["assetcount"]) %></span></td>
   </tr>   
   <% if(license.Edition != LicenseType.Cloud && !license.AgentTrial){%>
   <tr>
        <td align="right">Licensed agents:</td>
        <td class="lijntje">
            <span><%=license.LicensedAgents %></span>&nbsp;<span>(<%=activeagents %> active agent<%=activeagents==1?"":"s" %>)</span>
        </td>
   </tr>
   <% } else if (license.AgentTrial) { %>
        <tr>
            <td align="right">Used agents:</td>
            <td class="lijntje">
                <span><%=activeagents %> active agent<%=activeagents==1?"":"s" %></span>
            </td>
       </tr>
    <% } %>
    <tr>
        <td align="right" valign="top">Licenses:</td>
        <td class="lijntje">
            <%
                if (siteMode == SiteMode.PSA)
                {
            %>
                    <a id="addlicense_disabled" class="btn AddForm popup disabled" style="cursor: help; color: #61656b; text-decoration: none; margin-right:4px" rel="hpt||<%=HttpUtility.HtmlEncode((int)HelpID.LSSiteModeRestriction) %>"><img src="<%=General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px;"/>&nbsp;Add license</a>
                    <a id="addagentlicense" href="<%=General.PathPrefix() %>configuration/HelpdeskLicensesActions.aspx?action=addagentlicense" class="btn AddForm" title="Add license"><img src="<%=General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px;"/>&nbsp;Add agent license</a>
            <%
                }
                else
                {
            %>
                    <a id="addagentlicense" href="<%=General.PathPrefix() %>configuration/HelpdeskLicensesActions.aspx?action=addagentlicense" class="btn AddForm" title="Add license"><img src="<%=General.PathPrefix() %>images/plus.png" width="10" height="10" style="padding-top:2px;"/>&nbsp;Add license</a>
            <%
                }
            %>
            <br class="clear"/>
            <br/>
        
            <table  class="configtable" id="tblagentlicenses" style="margin: 5px 0px 5px 0px;">
                <thead>
                    <th width="16">&nbsp;</th>
                    <th>Type</th>
                    <th>Status</th>
                    <th>Order reference</th>
                    <th>Ordered by</th>
                    <th># agents</th>
                    <th>Valid until</th>
                    <th>Days left</th>
                    <th>In use</th>
                    <th width="16">&nbsp;</th>
                    <th width="16">&nbsp;</th>
                </thead>
                <tbody>
                
                    
                    <tr class="globalrow">
                        <td><img alt="" src="<%= General.PathPrefix() %>images/license_key.png" width="16" height="16"/></td>
                        <td>Miletra license</td>
                        <td class="lock"><img style="margin: 0 auto;" alt="Valid" src="<%= General.PathPrefix() %>images/<%if (license.Status == LicenseStatus.Valid && !(license.Edition != LicenseType.Cloud && (license.Validto - DateTime.Now).Days < -10)){%>online<%}else{%>bug<%}%>.png" width="16" height="16"/></td>
                        <td class="loc k"><span <%if (license.Status == LicenseStatus.Expired || (license.Status == LicenseStatus.Banned)) { %>style="font-weight:bold;" class="rred"<%} %>><%=HttpUtility.HtmlEncode(license.OrderReference)%></span></td>
                        <td class="lock"><%=HttpUtility.HtmlEncode(license.Orderedby)%></td>
                        <td class="lock">1</td>
                        <td class="lock">
                            <% if(license.Status != LicenseStatus.UnAuthorized && LicenseStatus != LicenseStatus.Unknown) { %>
                                <% if(license.Validto <= DateTime.Now.Date){ %>
                                        <span style="font-weight:bold;" class="rred"><%=HttpUtility.HtmlEncode(Validuntil + " + 10 extra days") %> </span>
                                    <%}else { %>
                                        <%=HttpUtility.HtmlEncode(Validuntil) %>
                                    <%} %>
                            <% } else { %>
                            <span style="font-weight:bold;" class="rred">/</span>
                                <% } %>
                        </td>
                        <td class="lock">
                            <% if (license.Status != LicenseStatus.UnAuthorized && LicenseStatus != LicenseStatus.Unknown) { %>
                                <% if (license.Validto <= DateTime.Now.Date) { %>
                                    <span style="font-weight:bold;" class="rred"><%=license.GraceDaysLeft%></span>
                                <%}else { %>
                                    <%=HttpUtility.HtmlEncode((license.Validto - DateTime.Now).Days) %>
                                <%} %>
                            <% } else { %>
                                <span style="font-weight:bold;" class="rred">/</span>
                                <% } %>
                        </td>
                        <td class="lock"><img style="margin: 0 auto;" alt="Valid" src="<%= General.PathPrefix() %>images/<%if (license.Status != LicenseStatus.Valid){%>bug<%}else{%>online<%}%>.png" width="16" height="16"/></td>
                        <% if (siteMode == SiteMode.PSA) {%>
                            <td class="lock"><a id="showkey_disabled" class="popup" rel="hpt||<%=HttpUtility.HtmlEncode((int)HelpID.LSSiteModeRestriction) %>"><img src="<%=General.PathPrefix() %>images/edit.png" alt="" width="16" height="16" border="0" style="cursor: help; filter:grayscale(100%)" /></a></td>
                        <% }
                        else { %>
                            <td class="lock"><a href="#" id="showkey"><img src="<%=General.PathPrefix() %>images/edit.png" alt="" width="16" height="16" border="0" /></a></td>
                        <% } %>
                        <td class="lock"></td>
                    </tr>

                    
                    <% if (license.AgentTrial || license.LicensedAgents == 1)
                       {%>
                        <tr style="background-color: var(--surface-info-alt);">
                            <td><img src="<%=General.PathPrefix() %>images/agent.png" width="16" height="16" align="absbottom" /></td>
                            <td> Help Desk Agents</td>
                            <td class="lock"><img style="margin: 0 auto;" alt="Valid" src="<%= General.PathPrefix() %>images/<%if (!license.AgentTrial){%>bug<%}else{%>online<%}%>.png" width="16" height="16"/></td>
                            <% if (LicenseStatus == LicenseStatus.Unknown) { %>
                                <td class="lock"></td>
                                <td class="lock"></td>
                                <td class="lock">/</td>
                                <td class="lock rred" style="font-weight:bold;">/</td>
                                <td class="lock rred" style="font-weight:bold;">/</td>
                            <td class="lock"><img style="margin: 0 auto;" alt="Valid" src="<%= General.PathPrefix() %>images/bug.png" width="16" height="16"/></td>
                           <% }
                           else { %>
                                <td class="lock<%if(!license.AgentTrial){ %> rred<%} %>" <%if(!license.AgentTrial){ %>style="font-weight:bold;"<%} %>>Trial</td>
                                <td class="lock">&nbsp;</td>
                                <td class="lock<%if(!license.AgentTrial){ %> rred<%} %>" <%if(!license.AgentTrial){ %>style="font-weight:bold;"<%} %>>Unlimited</td>
                                <% if (license.AgentTrial) { %>
                                    <td class="lock">
                                        <% if (license.AgentTrialValidTo <= DateTime.Now) {%>
                                            <span style="font-weight:bold;" class="rred"><%=agenttrialvalidto %></span>
                                        <%} else { %>
                                            <%=agenttrialvalidto %>
                                        <%} %> 
                                    </td>
                                    <td class="lock">
                                        <% if (license.AgentTrialValidTo <= DateTime.Now) { %>
                                            <span style="font-weight:bold;" class="rred"><%=(int)(license.AgentTrialValidTo - DateTime.Now).TotalDays %></span>
                                        <%} else { %>
                                            <%=(license.AgentTrialValidTo - DateTime.Now).Days%>
                                        <%} %>
                                    </td>
                                    <td class="lock">
                                        <% if (license.AgentTrialValidTo <= DateTime.Now)
                                           { %>
                                            <img style="margin: 0 auto;" alt="Valid" src="<%= General.PathPrefix() %>images/bug.png" width="16" height="16"/>
                                        <%}
                                           else
                                           { %>
                                            <img style="margin: 0 auto;" alt="In use" src="<%= General.PathPrefix() %>images/online.png" width="16" height="16"/>
                                        <%} %>
                                    </td>
                                <% } else { %>
                                    <td class="lock"><span style="font-weight:bold;" class="rred">Expired</span></td>
                                    <td class="lock"></td>
                                    <td class="lock"><img style="margin: 0 auto;" alt="Valid" src="<%= General.PathPrefix() %>images/bug.png" width="16" height="16"/></td>
                                <% } %>
                            <% } %>
                            <td class="lock">&nbsp;</td>
                            <td class="lock"></td>
                        </tr>
                    <% } %>
                    <% 
                        int totalInvalidAgentLicenses = 0;
                        foreach (DataRow r in agentlicenses.Rows)
                        {
                        String color = "inherit";

                        Boolean isValid = r["agentlicensestatus"].ToString() == "ValidKey";

                        if (r["agentlicensestatus"].ToString() == "Banned")
                        {
                            totalInvalidAgentLicenses++;
                        }
                    %>
                        <tr style="color: <%=color%>;">
                            <td><img alt="" src="<%= General.PathPrefix() %>images/hdlicenses.png" width="16" height="16"/></td>
                            <td>Agent license</td>
                            <td>
                                <img style="margin: 0 auto;" alt="Valid" src="<%= General.PathPrefix() %>images/<%if(isValid){%>online<%}else{%>bug<%}%>.png" width="16" height="16"/>                                                                                                       
                            </td>
                            <td><%=HttpUtility.HtmlEncode(r["agentorderreference"])%></td>
                            <td><%=HttpUtility.HtmlEncode(r["agentOrderedby"])%></td>
                            <td><%=r["agentlicensequantity"]%></td>
                            <td>
                                <% 
                                    if (r["agentvalidto"] != DBNull.Value)
                                    {
                                        try
                                        {
                                            if(((DateTime)r["agentvalidto"] - DateTime.Now).Days < 11)
                                            {%>
                                            <span style="font-weight:bold;" class="rred"><%=HttpUtility.HtmlEncode(((DateTime)r["agentvalidto"]).ToString(LS.User.Current().DateTimeFormat, System.Globalization.CultureInfo.InvariantCulture).Substring(0,11)) + " + 10 extra days"%></span>
                                        <%}
                                            else
                                            {%>
                                            <%=HttpUtility.HtmlEncode(((DateTime)r["agentvalidto"]).ToString(LS.User.Current().DateTimeFormat, System.Globalization.CultureInfo.InvariantCulture).Substring(0,11))%>
                                        <%}
                                        }
                                        catch { }
                                    }
                                %>
                            </td>
                            <td>
                                <% if(r["agentvalidto"] != DBNull.Value && ((DateTime)r["agentvalidto"]).AddDays(-10) <= DateTime.Now.Date){ %>
	                                <span style="font-weight:bold;" class="rred"><%=(int)(((DateTime)r["agentvalidto"]) - DateTime.Now).TotalDays + 10 %></span>
                                <%}else if (r["agentvalidto"] != DBNull.Value) { %>
                                    <%=((DateTime)r["agentvalidto"] - DateTime.Now).Days %>
                                <%} %>
                            </td>
                            <td>
                                <% if(r["agentlicensestatus"].ToString() == "Banned") { %>
                                    <b class="rred">Blocked license key</b>    
                                <%} else {%><%=agenttrial?"no":isValid? r["assigned"].ToString() : "/"%>
                                <%} %>
                            </td>
                            <td><a href="<%= General.PathPrefix() %>configuration/HelpdeskLicensesActions.aspx?action=editagentlicense&id=<%=r["licenseid"]%>" class="editagentlicense"><img alt="" src="<%= General.PathPrefix() %>images/edit.png" width="16" height="16"/></a></td>
                            <td style="text-align: center;">        
                                <a href="<%= General.PathPrefix() %>configuration/HelpdeskLicensesActions.aspx?action=deletekey&id=<%=r["licenseid"]%>" class="table-action-deletelink deleteagentlicense"><img alt="" src="<%= General.PathPrefix() %>images/delete16.png" width="16" height="16"/></a>
                            </td>
                        </tr>  
                    <% } %>
                </tbody>
            </table>
            <% if(totalInvalidAgentLicenses > 0){ %>
                <br class="clear"/><br/>
                <div class="rred">
                    One or more of your agent license keys are invalid.<br />
                    <br />
                    The key<%=totalInvalidAgentLicenses > 1 ? "s" : "" %> you are using ha<%=totalInvalidAgentLicenses > 1 ? "ve" : "s" %> been blocked because the order associated with it has been canceled or refunded.<br />
                    If you upgraded to a different licensing plan or had a duplicate order refunded, it is possible that you are using a key of your old/refunded order.<br />
                    <br />
                    Contact <a href="https://www.vendor.example/contact-sales/" target="_blank">sales</a> for more information and provide your order reference number or a copy of your invalid key.
                </div>
            <%} %>
        </td>
    </tr>
   <tr>
     <td align="right" valign="top">Current Browser:</td>
     <td class="lijntje"><b><%=HttpUtility.HtmlEncode(General.GetIEBrowserMode()) %></b></td>
   </tr>
   <tr>
     <td align="right" valign="top">Current Database:</td>
     <td class="lijntje"><b><%if ((Boolean)Application["IsSqlServer"]) {  %>SQL server: <%=DB.GetDataSource()%><%}else {%>SQL Compact<%} %></b></td>
   </tr>
   <tr>
     <td width="110" align="right" valign="top">Current Version:</td>
     <td class="lijntje"><table border="0" cellspacing="0" cellpadding="2" style="padding:2px;">
       <tr>
         <td style="text-align:left"><strong>Website Version:</strong></td>
         <td align="right" class="stippel"><%=HttpUtility.HtmlEncode(Webversion) %></td>
       </tr>
       <% foreach (DataRow r in Dsservices.Rows) { %>
       <tr>
         <td style="text-align:left" ><strong><img src="../images/server.png" width="16" height="16" align="absbottom" />&nbsp;<%=HttpUtility.HtmlEncode(r["servername"]) %></strong></td>
         <td align="right" class="stippel"><%=HttpUtility.HtmlEncode(r["version"]) %></td>
       </tr>
       <% } %>
     </table></td>
   </tr>
   <tr>
     <td align="right" valign="top">Updates:</td>
     <td><a href="https://www.vendor.example/update.aspx?s=<%=HttpUtility.HtmlEncode(Serviceversion) %>&amp;ws=<%=HttpUtility.HtmlEncode(Webversion) %>" target="_blank" class="btn"><img src="../images/refresh.png" alt="" width="16" height="16" border="0" />&nbsp;Check for updates now</a><br />
      
       <input type="checkbox" data-description="Automatically check for updates once a week" <%if(Updates){%>checked="checked"<%}%> id="doUpdate" name="doUpdate" />
      <label for="doUpdate">Automatically check for updates once a week.</label></td>
   </tr>
 </table>
    
<% if (!license.HasAccessToFeatures())
            { %>
    <br />
    <table cellspacing="0" cellpadding="8" style="border:1px solid #b6b6b6;">
        <tr>
            <td align="right" valign="top" style="width: 114px;">License Warnings:</td>
            <td>
                <ul style="list-style: none; margin: 0px; padding: 0px;" id="licenseWarningsList">
                    <li>
                        <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.SoftwareDistributionAutoSubscribe); %>
                    </li>
                    <li>
                        <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.SoftwareWhiteblackListing); %>
                    </li>
                    <li>
                        <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.ExecutableDistribution); %>
                    </li>
                    <li>
                        <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.AutomatedInterrogation); %>
                    </li>
                    <li>
                        <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.ActiveDirectoryConnection); %>
                    </li>
                    <li>
                        <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.AssetExport); %>
                    </li>
                    <li>
                        <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.AssetDetail); %>
                    </li>
                    <li>
                        <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.AssetEdit); %>                        
                    </li>
                    <li>
                        <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.AssetAssignUsers); %>
                    </li>
                    <li>
                        <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.LDAPConnection); %>
                    </li>
                    <li>
                        <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.ComplianceCompass); %>
                    </li>
                    <li>
                        <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.BarcodeScanning); %>
                    </li>
                    <li>
                        <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.AdvancedWorkflow); %>
                    </li>
                    <li>
                        <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.SnmpConnection); %>
                    </li>
                    <li>
                        <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.Browsers); %>
                    </li>
                    <li>
                        <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.KnowledgeBase); %>
                    </li>

                    <li>
                        <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.ServiceDistributions); %>
                    </li>
                    <li>
                        <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.AssetImageTypes); %>
                    </li>
                    <li>
                        <% Server.Execute(General.PathPrefix() + "FeatureError.aspx?feature=" + (int)Features.UserAssets); %>
                    </li>
                </ul>
            </td>
        </tr>
    </table>
<% } %>

<div class="clear"></div>
<%= new LsConfigBarControl(){Title = "Miletra support"}%>
<table cellspacing="0" cellpadding="6" border="0" >
    <tbody><tr>
          <td align="left"><img src="../images/lightbulb.png" width="16" height="16" align="absbottom" /> <strong>Got a question?</strong></td>
        </tr>
        <tr>
          <td align="left"><table cellspacing="0" cellpadding="4" border="0" style="border:1px solid #b6b6b6; border-color:var(--border-divider); padding:4px;">
            <tr>
              <td><img width="16" height="16" src="../images/email.png" /></td>
              <td class="stippel"><a href="https://www.vendor.example/contact-support/" target="_blank">Contact support</a></td>
            </tr>
            <tr>
              <td><img width="16" height="16" src="../images/email.png" /></td>
              <td class="stippel"><a href="https://www.vendor.example/contact-sales/" target="_blank">Contact sales</a></td>
            </tr>
            <tr>
              <td><img src="../images/lookup.png" width="16" height="16" /></td>
              <td class="stippel"><a href="https://community.vendor.example/t5/knowledge-base/ct-p/KB_Main" target="_blank">Online knowledgebase</a></td>
            </tr>

			            <tr>
              <td><img width="16" height="16" src="../images/flag_us.png" /></td>
              <td class="stippel">+1 555 010 0100</td>
            </tr>
            <tr>
              <td><img width="16" height="16" src="../images/flag_uk.png" /></td>
              <td class="stippel">+44 20 7946 0100</td>
            </tr>
            <tr>
              <td><img width="16" height="16" src="../images/flag_belgium.png" /></td>
              <td class="stippel">+32 2 000 0100</td>
            </tr>

          </table>     </td>
        </tr>
        </tbody></table>

<div class="clear"></div>

<%= new LsConfigBarControl(){Title = "Miletra legal info"}%>
<table cellspacing="0" cellpadding="6" border="0" >
    <tbody>
    <tr>
        <td align="left">
            <table cellspacing="0" cellpadding="4" border="0" style="border:1px solid #b6b6b6; border-color:var(--border-divider); padding:4px;">
                <tr>
                    <td><img width="16" height="16" src="../images/document-text.png" /></td>
                    <td class="stippel"><a href="https://www.vendor.example/terms-of-use/" target="_blank">Terms of use</a></td>
                </tr>
                <tr>
                    <td><img width="16" height="16" src="../images/document-text.png" /></td>
                    <td class="stippel"><a href="https://www.vendor.example/privacy-policy/" target="_blank">Privacy policy</a></td>
                </tr>
                <tr>
                    <td><img width="16" height="16" src="../images/document-text.png" /></td>
                    <td class="stippel"><a href="https://www.vendor.example/third-party-software/" target="_blank">Third-party components</a></td>
                </tr>
                <tr>
                    <td></td>
                    <td class="stippel">In-product attribution notices: The Miletra product uses the NIST National Vulnerability Database (NVD) API in compliance with the NVD Terms of Use. The use of the NVD API is solely for the purpose of identifying the NVD vulnerability content and does not imply that the Miletra product is endorsed or certified by the NVD.</td>
                </tr>
            </table>
        </td>
    </tr>
    </tbody></table>

</asp:Content>
