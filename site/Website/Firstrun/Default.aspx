<%@ Page Language="C#" AutoEventWireup="true" Inherits="Firstrun_Default" EnableEventValidation="false" EnableViewState="false" ValidateRequest="false" %><%
    Response.CacheControl = "no-cache";
    Response.AddHeader("Pragma", "no-cache");
    Response.Expires = -1;
%>

<!DOCTYPE html>
<% if (!IsPostBack) { %>
<html>
    <head>
        <title>Miletra First Run Wizard Flow</title>
        <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
        <link rel="shortcut icon" href="<%= LS.General.PathPrefix() %>favicon.ico" type="image/x-icon" />    
        <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/style.aspx?<%: LS.General.GetWebversion(false) %><%: LS.User.Current().DarkMode ? "dark" : "" %>" />
        <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/miletra/jquery-ui-1.14.1.custom.css" />
        <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/firstrun.css?<%: LS.General.GetWebversion(false) %>" />
        <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/Tickbox.css?<%: LS.General.GetWebversion(false) %>" />
        <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/firstrun-admincredentials.css.aspx?<%: LS.General.GetWebversion(false) %>" />
        <link rel="stylesheet" type="text/css" href="<%= LS.General.PathPrefix() %>css/managementType.css?<%: LS.General.GetWebversion(false) %>" />
        <script src="<%= LS.General.PathPrefix() %>js/jquery.min.js" type="text/javascript" language="javascript"></script>
        <script src="<%= LS.General.PathPrefix() %>js/jquery-ui.min.js?<%: LS.General.GetWebversion(false) %>" type="text/javascript" language="javascript"></script>
        <script src="<%= LS.General.PathPrefix() %>js/jquery.browser.min.js" type="text/javascript"></script>
        <script type="text/javascript" src="<%= LS.General.PathPrefix() %>js/miletra.js.aspx?<%: LS.General.GetWebversion(false) %><%: LS.User.Current().DarkMode ? "dark" : "" %>"></script>
        <script src="<%= LS.General.PathPrefix() %>js/jquery.validate.js.aspx?<%: LS.General.GetWebversion(false) %>" type="text/javascript" language="javascript"></script>
        <script src="<%= LS.General.PathPrefix() %>js/Validate-additional-methods-v6.js?<%: LS.General.GetWebversion(false) %>" type="text/javascript"></script>
        <script src="<%= LS.General.PathPrefix() %>js/Firstrun.js.aspx" type="text/javascript"></script>
        <script type="text/javascript">
            var adminCredentialsFilledIn = <% if (ViewModel.AreAdminCredentialsFilledIn) { %>true<% } else { %>false<% } %>;
            window.classic = '<%: ViewModel.Classic ? 1 : 0 %>';
            window.classicOption = '<%: ViewModel.ClassicOption ? 1 : 0 %>'
            window.advancedScanningConfig = '<%: ViewModel.AdvancedScanningConfig || ViewModel.ClassicOption || ViewModel.Classic ? 1 : 0 %>';
            window.showCloudLogin = '<%: ViewModel.IsCloudTokenFileFound ? "0" : "1" %>';
            window.UseLogin = '<%: string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings[LS.Utility.AppSettings.CreateLinkingCode]) && System.Configuration.ConfigurationManager.AppSettings[LS.Utility.AppSettings.CreateTrial] != "1" ? 0 : 1 %>';
            window.license = '<%: ViewModel.IsLicenseFilledIn ? "1" : "0" %>';
            window.adminCredentials = '<%: ViewModel.AreAdminCredentialsFilledIn ? "1" : "0" %>';
        </script>
    </head>
    <body>
        <div id="loadingDialog" class="ui-widget-overlay" style="position:fixed;text-align: center; width: 100%; height: 100%; z-index: 1000001; display: none;"></div>
        <div id="loadingDialog2" style="padding: 5px;border: 1px solid black; background-color: white;color: black; font-size: 20px;position:fixed;top:50%;left:45%; z-index: 1000009; display: none;">
            <img class="loadingGif" style="float:left;margin-right:5px;" src="<%= LS.General.PathPrefix() %>images/loading.gif" />
            <div style="float:left;">Processing ...</div>
        </div>

        <div id="managementTypeOverlay" <% if (ViewModel.Classic || ViewModel.IsCloudTokenFileFound) { %>style="display: none;"<% } %>>
            <div class="lsHeader">
                <img src="<%: LS.General.PathPrefix() %>images/logoManagementType.png" alt="Miletra Logo" width="279px" height="48px"/>
            </div>
            <div id="managementTypeModel">
                <div id="managementTypeWelcome" class="managementTypeTopic">
                    <div id="managementTypeWelcomeText">
                        <h3>How will you use Miletra?</h3>
                        <div class="managementTypeInstallOption" id="cloudManagementOption">
                            <h4>Cloud-based</h4>
                            <ul>
                                <li>I manage my asset inventory completely from the Cloud.</li>
                                <li>My subscription plan is attached to a <%: "Cloud site" %>.</li>
                            </ul>
                            <div class="managementTypePathButtons" id="cloudManagementChoice" style="float: left;">
                                <table>
                                    <tr>
                                        <td>
                                            <div>
                                                <a href="#" class="btn managementTypeSelect" data-classic="0" data-testid="button-cloud-management-choice">Choose Cloud management</a>
                                            </div>
                                        </td>
                                    </tr>
                                </table>
                            </div>
                            <p>This option will automatically start syncing with your Cloud site after the installation.</p>
                        </div>
                        <div class="managementTypeInstallOption" id="onpremManagementOption">
                            <h4>On-premises</h4>
                            <ul>
                                <li>I need local management of my asset inventory.</li>
                                <li>I have a license key to activate my on-premise installation.</li>
                            </ul>
                            <div class="managementTypePathButtons" id="onpremManagementChoice" style="float: left;">
                                <table>
                                    <tr>
                                        <td>
                                            <div>
                                                <a href="#" class="btn managementTypeSelect" data-classic="1" data-testid="button-onprem-management-choice">Choose on-premise management</a>
                                            </div>
                                        </td>
                                    </tr>
                                </table>
                            </div>
                            <p>This option lets you link to a Cloud site in classic mode afterward.</p>
                        </div>
                    </div>
                </div>
                <div id="managementTypeNavigation">
                   <div id="managementTypePages" data-pages="0,1">
                        <ol>
                            <li class="is-active" data-step="1" data-menuItem="0" style="width: 270px">
                                <span>Management type</span>
                            </li>
                            <li data-step="2" data-menuItem="1" style="width: 270px">
                                <span>...</span>
                            </li>
                        </ol>
                    </div>
                </div>
            </div>
        </div>

        <div id="firstrunOverlay" <% if (!ViewModel.Classic && !ViewModel.IsCloudTokenFileFound) { %>style="display: none;"<% } %>>
            <div class="lsHeader">
                <img src="<%: LS.General.PathPrefix() %>images/logoManagementType.png" alt="Miletra Logo" width="279px" height="48px"/>
            </div>
            <div id="firstrunModel">
                <form id="firstrunform" runat="server">
                    <%
                        foreach (var page in ViewModel.AllPages)
                        {
                            if (page.Name != LS.Models.FirstRunPages.ManagementType.Name)
                            {
                                Server.Execute(LS.General.PathPrefix() + page.Page);
                            }
                        }
                    %>
                    <div id="firstrunValidation"></div>
                    <div id="infoBalloon" style="display: none;">
                        <div style="width: 16px; height: 16px; position: fixed"></div>
                        <p style="padding: 0px 10px; *padding: 10px; font-family: Helvetica; float: left;"></p>
                    </div>
                    <%= LS.General.GetCsrfHtml() %>
                    <input type="hidden" id="serverName" value="<%: ViewModel.ServerName %>"/>
                    <input type="hidden" id="cloudUrl" value="<%: LS.Utility.EnvironmentHelper.GetCurrentEnvironment() == LS.Enums.ConfigurationEnvironment.Staging ? "appstag" : "app" %>"/>
                </form>
                <div class="firstrunButtons" id="firstrunButtonsPrevious" style="float: left;">
                    <table>
                        <tr>
                            <td>
                                <div>
                                    <a href="#" class="btn" id="previousBtn" style="display: none;" data-testid="button-firstrun-buttons-previous" onmousedown="return false">Previous</a>
                                </div>
                            </td>
                        </tr>
                    </table>
                </div>
                <div id="firstrunNavigation"></div>
            </div>
        </div>

        <div id="load">
            <div id="arrow"></div>
            <div id="ac"></div>
        </div>
    </body>
</html>
<% } %>
