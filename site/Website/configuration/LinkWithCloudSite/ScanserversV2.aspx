<%@ Page Language="C#" AutoEventWireup="true" Inherits="configuration_LinkWithCloudSite_Scanservers" EnableViewState="false" %>

<%@ Import Namespace="LS" %>
<%@ Import Namespace="LS.Controllers" %>
<%@ Import Namespace="LS.Models" %>
<%@ Import Namespace="LS.Models.Cloud" %>
<%@ Import Namespace="LS.Utility" %>

<% if (CloudConfig != null) { %>
    <style type="text/css">
        #tblscanservers tbody tr:nth-child(2n) {
            background: #f0f0f0 none repeat scroll 0 0;
        }
    </style>

    <script type="text/javascript">
        $(document).ready(function () {
            <% if (Page > 0) { %>
                $('.prevtargetpage').removeClass('lowopacity').removeAttr('disabled');
            <% } else { %>
                $('.prevtargetpage').addClass('lowopacity').attr('disabled', 'disabled');
            <% } %>

            $('.scanserversshown').html('<%= Page * Top + 1 %> - <%= Page *Top + ScanServers.Count %> of <%= Amount %> shown');

            <% if (Amount > (Page * Top + ScanServers.Count)) { %>
                $('.nexttargettpage').removeClass('lowopacity').removeAttr('disabled');
            <% } else { %>
                $('.nexttargettpage').addClass('lowopacity').attr('disabled', 'disabled');
            <% } %>

            <% if (Amount < Top + 1) { %>
                $('.scanserversshown').parent().hide();
                $('.scanserversshown').parent().next().hide();
            <% } else { %>
                $('.scanserversshown').parent().show();
                $('.scanserversshown').parent().next().show();
                $('.prevtargetpage').removeClass('notshown');
                $('.nexttargettpage').removeClass('notshown');
            <% } %>
        });
    </script>

    <div class="linkwithcloudsite__infotable">
        <table class="configtable" id="tblscanservers">
            <thead>
                <tr>
                    <th></th>
                    <th>Scanserver</th>
                    <th>Status</th>
                    <th>Current version</th>
                    <th>Minimum version&nbsp;<img class="infoImageBalloon" style="cursor: help;" src="<%= General.PathPrefix() %>images/unknown16.png" rel="1This is the minimum Miletra version a server should have to successfully <%: Constants.CloudPlatformSyncAndParticularNoun %>. Older versions are not supported." width="14" height="14" align="absbottom"></th>
                </tr>
            </thead>
            <tbody>
                <% foreach (ScanServer scanServer in ScanServers) { %>
                    <% bool isSyncServer = CloudConfig.ScanningServerName.ToLowerInvariant() == scanServer.ServerName.ToLowerInvariant(); %>
                    <% bool scanserverIsUp = (scanServer.ServiceLastPolled - DbDateTime).TotalSeconds > -90; %>
                    <tr>
                        <td>
                                <img alt="" src="<%= General.PathPrefix() %>images/server<%: isSyncServer ? "_sync" : "" %>.png" width="16" height="16"/>
                            
                        </td>
                        <td><%: scanServer.ServerName %></td>
                        <td>
                            <span class="configtable__infocell">
                                <img class="infoImageBalloon customicon" style="cursor: help;" alt="" src="<%= General.PathPrefix() %>images/Scanserver-<%: scanserverIsUp ? "up" : "down" %>.png" width="16" height="16" 
                                         <% if(!scanserverIsUp){%>
                                                <%if(isSyncServer){%>
                                                    rel="1This scan server is down and configured as the sync server for <%: Constants.CloudPlatformNoun %>. No data can be synced until the sync server is brought back up.<br/><br/><a href='https://kb.example/knowledgebase/scanserver-unavailable-or-not-listed-in-web-console/' target='_blank'>Learn more</a>"
                                                <%}else{%>
                                                    rel="1This scan server is down. Its data cannot be <%: Constants.CloudPlatformSyncedAndParticularNoun %> until it is brought back up.<br/><br/><a href='https://kb.example/knowledgebase/scanserver-unavailable-or-not-listed-in-web-console/'  target='_blank'>Learn more</a>"
                                                <%}%>
                                         <%}%>/>
                                <span style="color: <%: scanserverIsUp ? "#27c686" : "#ff5f3d" %>;"><%: scanserverIsUp ? "Up" : "Down" %></span>
                            </span>
                        </td>
                        <td <%
                               var lessTahn = General.CompareVersions(MinVersion, scanServer.Version) > 0; %>
                               <%if (lessTahn)
                              {%>
                                style="color: red"
                            <%}%> >
                            <%if (lessTahn & isSyncServer)
                              {%>
                                <%: scanServer.Version %>&nbsp;<img class="infoImageBalloon2" style="display:inline" alt="" src="<%= General.PathPrefix() %>images/everror.png" width="10" height="10" rel="1Your sync server for <%: Constants.CloudPlatformNoun %> is out-of-date. You may experience sync issues until the server is updated.<br/><br/>Minimum version required: <%: MinVersion %><br/><br/><a href='https://kb.example/knowledgebase/updating-your-installation/' target='_blank'>Learn more</a>"/>
                            <%}
                              else
                              {%>
                                <%: scanServer.Version %>
                              <%}%>
                        </td>
                        <td><%: MinVersion %></td>
                    </tr>
                <% } %>
            </tbody>
        </table>
    </div>
<% } %>
