<%@ Page Title="" MasterPageFile="~/configuration/Config.master" Language="C#" AutoEventWireup="true" EnableViewState="false" EnableEventValidation="false" CodeFile="HelpdeskApi.aspx.cs" Inherits="configuration_Api_HelpdeskApi" ResponseEncoding="utf-8" %>

<asp:Content ID="Content1" ContentPlaceHolderID="HeadContent" runat="Server">
    <title>Helpdesk API | Configuration</title>
    <link rel="stylesheet" href="../../css/codemirror.css"/>
    <script type="text/javascript" src="<%=LS.General.PathPrefix()%>js/codemirror.js"></script>
    <script type="text/javascript" src="<%=LS.General.PathPrefix()%>js/javascript.js"></script>
    <script type="text/javascript" src="<%=LS.General.PathPrefix()%>js/http.js"></script>
    <script type="text/javascript" src="<%=LS.General.PathPrefix()%>js/clike.js"></script>
    <script type="text/javascript">
        $(document).ready(function () {
            window.tables = MakeConfigtablesArray("#tblapikeys", "ApiActions.aspx");
            $("#navigationLeft a#hdapi").addClass("active");
            $(".example").each(function () {
                JSONeditor(this, true, "application/ld+json");
            });
            $(".examplenolines").each(function () {
                JSONeditor(this, false, "message/http");
            });
            $(".examplecsharp").each(function () {
                JSONeditor(this, true, "text/x-csharp");
            });
        });

        function JSONeditor(textarea, enableLineNumbers, mode) {
            CodeMirror.fromTextArea(textarea, {
                matchBrackets: true,
                lineNumbers: enableLineNumbers,
                readOnly: true,
                mode: mode,
                lineWrapping: true
            });
        }

        $(document).on('click', '.editapikey', function (e) {
            e.preventDefault();
            var element = $(this);
            StandardDialog('<%=LS.General.PathPrefix()%>configuration/Api/ApiActions.aspx?action=editapikey&id=' + element.parent().prev().html(), "Editing API key", function (data) {
                var d = $.parseJSON(data);
                var description = d.AddedRows[0][0];
                var apiKey = d.AddedRows[0][1];
                if (d.Error == false) {
                    element.parent().parent().children().eq(1).text(description);
                    element.parent().parent().children().eq(2).text(apiKey);
                    element.parent().parent().effect('highlight', 700);
                }
                else {
                    CustomAlert(d.Emsg, "Error", "error");
                    return false;
                }
            });
        });
    </script>    
</asp:Content>

<asp:Content ID="Content2" ContentPlaceHolderID="MainContent" runat="Server">

    <%=new LS.CustomControls.LsConfigBarControl {Title = "API keys", Top = true}%>
    <a href="<%=LS.General.PathPrefix()%>configuration/Api/ApiActions.aspx?action=addapikey" rel="tblapikeys" class="btn AddForm" title="Add API key" style="margin-left: 30px;"><img src="../../images/plus.png" width="10" height="10" style="padding-top:2px;"/>&nbsp;Add API key</a>
    <br class="clear"/>
    <br/>
    <table class="configtable" style="margin: 5px 0px 5px 30px;float:none" id="tblapikeys">
        <thead>
            <tr>
                <th width="16"></th>
                <th axis="description">Key Name</th>
                <th axis="key">Key</th>
                <th class="dummy" axis="keyid"></th>
                <th></th>
                <th width="16"></th>
            </tr>
        </thead>
        <tbody>
            <tr class="dummy">
                <td><img alt="" src="<%=LS.General.PathPrefix()%>images/key.png"/></td>
                <td class="lock"></td>
                <td class="lock" axis="key"></td>
                <td class="dummy lock" axis="keyid"></td>
                <td class="lock secondlast"><a href="#" class="editapikey"><img alt="" src="<%=LS.General.PathPrefix()%>images/edit.png"/></a></td>
                <td class="lock" style="text-align: center;"><a href="<%=LS.General.PathPrefix()%>configuration/HelpdeskSetup/HelpdeskSetupActions.aspx?action=deleteapikey" rel="deleteapikey" class="table-action-deletelink"><img alt="" src="<%=LS.General.PathPrefix()%>images/delete16.png"/></a></td>
            </tr> 
            <%foreach (DataRow row in apikeys.Rows)
                { %>
                <tr>
                    <td><img alt="" src="<%=LS.General.PathPrefix()%>images/key.png"/></td>
                    <td class="lock"><%: row["description"]%></td>
                    <td class="lock" axis="key"><%: row["key"]%></td>
                    <td class="dummy lock" axis="keyid"><%=row["keyid"]%></td>
                    <td class="lock secondlast"><a href="#" class="editapikey"><img alt="" src="<%=LS.General.PathPrefix()%>images/edit.png"/></a></td>
                    <td class="lock" style="text-align: center;"><a href="<%=LS.General.PathPrefix()%>configuration/HelpdeskLicenses/HelpdeskSetupActions.aspx?action=deleteapikey" rel="deleteapikey" class="table-action-deletelink"><img alt="" src="<%=LS.General.PathPrefix()%>images/delete16.png"/></a></td>
                </tr>  
            <%} %>
        </tbody>
    </table>
    <br />
    <%=new LS.CustomControls.LsConfigBarControl {Title = "Documentation"}%>
    <style>
            
            .oddBackgroundTbl
            {
                border-collapse: collapse;
                width: 50%;
                max-width: 954px;
                min-width: 700px;
            }
            
            .oddBackgroundTbl td
            {
                border-top:1px solid #C9C9C9;
                border-color: var(--border-focus);
                height:40px;
                word-break: break-word;
            }
            
            .oddBackgroundTbl th
            {
                text-align: left;
            }
            
            .oddBackgroundTbl tr:nth-child(odd) td
            {
                background: var(--surface-active);
            }

            .apiUrlRow
            {
                background: var(--surface-tooltip);
                box-shadow: var(--shadow-widget);
            }
            
            .oddBackgroundTbl td:first-child
            {
                color: var(--text-link-vivid);
                padding-left:10px;
                width: 120px;
            }
            
            .oddBackgroundTbl td:nth-child(2)
            {
                width: 150px;
            }
            
            .oddBackgroundTbl td:last-child
            {
                width: 500px;
            }
            
            .fatline
            {
                margin-top:30px;
                border-bottom: #636363 1px solid;
            }
            
            .blue {
                color: #008FFF;
            }
            
            .CodeMirror-scroll {
                width: 100%;
                min-height: 250px;
            }
            
            tr td.note:last-child{
                font-style: italic;
                color: var(--text-muted-mid);
                background: var(--surface-disabled);
            }
            
            .bookmarkSpace {
                visibility: hidden;
                position: relative;
                top: -70px;
            }
        </style>
    <div style="padding: 15px; border-radius: 3px;">
        <div style="padding: 15px; box-shadow: 1px 1px 5px;">
        <span style="font-size: x-large;">General</span>
        <p>
            The helpdesk API can be used to get or alter helpdesk information by sending requests with certain parameters to the application.
            <br />Then the application will return data in JSON-Format. With this information you are able to build your own interface.
            <br />
            <br />To use the API send your requests to the following URL:
        </p>
        <p class="apiUrlRow" style="padding: 8px;">
            URL : {scanserver}:{port}/api.aspx
        </p>
        <p>
            The API won't return any data without an API key. So add the key as following: 
        </p>
        <p class="apiUrlRow" style="padding: 8px;">
            URL : {scanserver}:{port}/api.aspx?key={key}
        </p>
        <p>
            To select the wanted function append 'action' to the URL followed by the chosen function like this: 
        </p>
        <p class="apiUrlRow" style="padding: 8px;">
            URL : {scanserver}:{port}/api.aspx?key={key}&action={function}
        </p>
        <p>
            Functions will need parameters so also append the parameter names and values to the URL like this:
        </p>
        <p class="apiUrlRow" style="padding: 8px;">
            URL : {scanserver}:{port}/api.aspx?key={key}&action={function}&{parameter}={value}
        </p>
        <p>
            Note: To add multiple parameters just add another '&' followed by the parameter name and value. Also don't use spaces but use '%20' instead.
        </p>
        </div>
        <div style="padding: 15px; box-shadow: 1px 1px 5px;margin: 20px 0;">
        <span style="font-size: x-large; margin-bottom: 15px; display: inline-block;">Function Overview</span>
        <table id="overviewTbl" class="oddBackgroundTbl">
            <thead>
                <tr>
                    <th></th>
                    <th>Function</th>
                    <th>Description</th>
                </tr>
            </thead>
            <tbody>
                <tr>
                    <td>POST</td>
                    <td><a href="#AddTicketBookmark">AddTicket</a></td>
                    <td>Create a new ticket to the system.</td>
                </tr>
                <tr>
                    <td>POST</td>
                    <td><a href="#EditTicketBookmark">EditTicket</a></td>
                    <td>Edit an existing ticket.</td>
                </tr>
                <tr>
                    <td>GET</td>
                    <td><a href="#GetTicketBookmark">GetTicket</a></td>
                    <td>Returns the requested ticket.</td>
                </tr>
                <tr>
                    <td>POST</td>
                    <td><a href="#AddNoteBookmark">AddNote</a></td>
                    <td>Add a note(reply) to a ticket. </td>
                </tr>
                <tr>
                    <td>POST</td>
                    <td><a href="#EditNoteBookmark">EditNote</a></td>
                    <td>Edit an existing reply.</td>
                </tr>
                <tr>
                    <td>GET</td>
                    <td><a href="#GetNotesBookmark">GetNotes</a></td>
                    <td>Returns all the notes of a certain ticket.</td>
                </tr>
                <tr>
                    <td>POST</td>
                    <td><a href="#AddAssetBookmark">AddAsset</a></td>
                    <td>If a ticket is about a certain asset you can add this to the ticket.</td>
                </tr>
                <tr>
                    <td>POST</td>
                    <td><a href="#RemoveAssetBookmark">RemoveAsset</a></td>
                    <td>Remove an assigned asset again from a ticket.</td>
                </tr>
                <tr>
                    <td>GET</td>
                    <td><a href="#GetAssetsBookmark">GetAssets</a></td>
                    <td>Returns all assets assigned to a ticket.</td>
                </tr>
                <tr>
                    <td>GET</td>
                    <td><a href="#SearchTicketsBookmark">SearchTickets</a></td>
                    <td>Returns all ticket id's that match the search criteria.</td>
                </tr>
                <tr>
                    <td>GET</td>
                    <td><a href="#SearchUsersBookmark">SearchUsers</a></td>
                    <td>Returns all users that match the search criteria.</td>
                </tr>
                <tr>
                    <td>POST</td>
                    <td><a href="#EditTicketCustomFieldBookmark">EditTicketCustomField</a></td>
                    <td>Fill in or edit a custom field value for a ticket.</td>
                </tr>
                <tr>
                    <td>POST</td>
                    <td><a href="#DeleteTicketCustomFieldBookmark">DeleteTicketCustomField</a></td>
                    <td>Clear a custom field value of a ticket.</td>
                </tr>
            </tbody>
        </table>
        </div>
        <div style="padding: 15px; box-shadow: 1px 1px 5px;">
        <span style="font-size: x-large;">Functions</span>
            <div class="bookmarkSpace" id="AddTicketBookmark"></div>
            <div style="overflow: hidden;">
                <p style="font-style: italic; font-size: 17px;" id="AddTicketBlock">AddTicket</p>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Parameters</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>True</td>
                        <td>The subject of the ticket.</td>
                    </tr>
                    <tr>
                        <td>Description</td>
                        <td>String</td>
                        <td>True</td>
                        <td>The description of the ticket.</td>
                    </tr>
                    <tr>
                        <td>Type</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The ticket type. Standard types are : Hardware, Internet, Intranet, Network, Operating System, Sales, Services, Support. Other types can be added in the website. When no value given the standard type will be set to default. The default type can be changed on the helpdesk setup page.</td>
                    </tr>
                    <tr>
                        <td>Priority</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The priority of a ticket. Standard priorities are : Low, Medium, High. Other priorities can be added in the website. When no value given the standard priority will be set to default. The default priority can be changed on the helpdesk setup page.</td>
                    </tr>
                    <tr>
                        <td>Team</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The agent team you want your ticket send to. Standard teams are : Sales, Information Technology, Administration. Other team can be added in the website. </td>
                    </tr>

                    <tr>
                        <td>Username</td>
                        <td>String</td>
                        <td>False*</td>
                        <td>
                            The login username (domain\username) of the user who sends the ticket.
                            <br/>
                            <br/>
                            When no user is found the API will try to create a new one with an existing AD user based on the entered username and/or email. When no AD user is found
                            the system will try to create a Non-AD user if you entered a displayname and email. If only the email is entered, the email is used as displayname. 
                            When none of these properties are given no user can be found or created and the ticket creation will fail.
                        </td>
                    </tr>
                    <tr>
                        <td>Displayname</td>
                        <td>String</td>
                        <td>False</td>
                        <td>
                            The displayname of the user who sends the ticket. The system will not search on displayname. However, it will use this when a new user is created.
                            <br/>
                            <br/>
                            When no user is found the API will try to create a new one with an existing AD user based on the entered username and/or email. When no AD user is found
                            the system will try to create a Non-AD user if you entered a displayname and email. If only the email is entered, it is used as displayname. 
                            When none of these properties are given no user can be found or created and the ticket creation will fail.
                        </td>
                    </tr>
                    <tr>
                        <td>Email</td>
                        <td>String</td>
                        <td>False*</td>
                        <td>
                            The email of the user who sends the ticket.
                            <br/>
                            <br/>
                            When no user is found the API will try to create a new one with an existing AD user based on the entered username and/or email. When no AD user is found
                            the system will try to create a Non-AD user if you entered a displayname and email. If only the email is entered, it is used as displayname. 
                            When none of these properties are given no user can be found or created and the ticket creation will fail.
                        </td>
                    </tr>
                    <tr>
                        <td>AgentUsername</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The username (domain\username) of the agent to who the ticket is send to.</td>
                    </tr>

                    <tr>
                        <td>AgentEmail</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The email of the agent to who the ticket is send to.</td>
                    </tr>
                    <tr>
                        <td>Date</td>
                        <td>DateTime</td>
                        <td>False</td>
                        <td>The creation date of the ticket. If not filled in the system will use the current time. The date should be formatted following the ISO 8601 standard. e.g. '2015-05-06T15:43:54'</td>
                    </tr>
                    <tr>
                        <td>AgentInitiated</td>
                        <td>Boolean</td>
                        <td>False</td>
                        <td>Is this ticket marked as initiated by an agent.</td>
                    </tr>
                    <tr>
                        <td>Personal</td>
                        <td>Boolean</td>
                        <td>False</td>
                        <td>Is this ticket marked as personal. Users will be allowed to see the agents name when a ticket is set to personal.</td>
                    </tr>
                    <tr>
                        <td>CustomFields</td>
                        <td>Object</td>
                        <td>False</td>
                        <td>A JSON-object containing the key-value pairs of the custom field(s). The object must be a valid JSON-object and must be URL-encoded. <br /><br /><span style="font-weight:bold;">Example with multiple custom fields:</span><br /><br />[{"name":"textBoxCustomFieldExample","value":"Textbox custom field value here."},{"name":"datetimeCustomFieldExample","value":"2015-05-06T00:00:00"},{"name":"multiSelectCustomFieldExample","values":["a","b","c","d"]}]<br /><br/>URL-encoded version of this JSON-object:<br /><br/>%7B%22customFields%22%3A%5B%7B%22name%22%3A%22textBoxCustomFieldExample%22%2C%22value%22%3A%22Textbox%20custom%20field%20value%20here.%22%7D%2C%7B%22name%22%3A%22datetimeCustomFieldExample%22%2C%22value%22%3A%222015-05-06T00%3A00%3A00%22%7D%2C%7B%22name%22%3A%22multiSelectCustomFieldExample%22%2C%22values%22%3A%5B%22a%22%2C%22b%22%2C%22c%22%2C%22d%22%5D%7D%5D%7D<br/><span style="font-weight:bold;"><br />Example with only one custom field:</span><br /><br />{"customFields":[{"name":"textBoxCustomFieldExample","value":"Textbox custom field value here."}]}<br /><br/>URL-encoded version of this JSON-object:<br /><br/>%7B%22customFields%22%3A%5B%7B%22name%22%3A%22textBoxCustomFieldExample%22%2C%22value%22%3A%22Textbox%20custom%20field%20value%20here.%22%7D%5D%7D<br /><br />Note: When using multiselect you should use "values" instead of "value".
                        <br /> <br />
                         <span style="font-size: medium; margin: 10px 0; display: inline-block;">JSON-object properties:</span>
                        <table class="oddBackgroundTbl" style="width: 300px;min-width: initial; margin-bottom: 20px;">
                            <tr>
                                <td>Name</td>
                                <td>The name of the custom field.</td>
                            </tr>
                            <tr>
                                <td>Value</td>
                                <td>The value of the custom field.</td>
                            </tr>
                             <tr>
                                <td>Values</td>
                                <td>The values of the custom field. (Only a multiselect custom field can contain multiple values).</td>
                            </tr>
                        </table>
                        
                        
                        </td>
                    </tr>
                     <tr>
                        <td>Files</td>
                        <td>File(s)</td>
                        <td>False</td>
                        <td>
                            The files you want to add as attachment to a ticket.
                            <br/><br/>
                            Note that you can not add these as parameter of a URL and you'll need to use a script to generate a post containing the files. 
                            For more information on how to do this you can check the examples underneath.
                        </td>
                    </tr>
                    <tr>
                        <td colspan="4" class="note">
                                * At least one of the user's properties is required. 
                        </td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Return Values</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>The ID of the created ticket.</td>
                    </tr>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>The subject you have submitted.</td>
                    </tr>
                    <tr>
                        <td>Description</td>
                        <td>String</td>
                        <td>The ticket description you have submitted.</td>
                    </tr>
                    <tr>
                        <td>CreationDate</td>
                        <td>DateTime</td>
                        <td>The creation date of the ticket. The date will be formatted following the ISO 8601 standard. e.g. '2015-05-06T15:43:54'</td>
                    </tr>
                    <tr>
                        <td>Type</td>
                        <td>String</td>
                        <td>The ticket type you have submitted.</td>
                    </tr>
                    <tr>
                        <td>Priority</td>
                        <td>String</td>
                        <td>The priority of the ticket you have submitted.</td>
                    </tr>
                    <tr>
                        <td>State</td>
                        <td>String</td>
                        <td>The ticket state you have submitted.</td>
                    </tr>
                    <tr>
                        <td>Team</td>
                        <td>String</td>
                        <td>The agent team you have submitted.</td>
                    </tr>
                    <tr>
                        <td>User</td>
                        <td>String</td>
                        <td>The user's displayname.</td>
                    </tr>
                    <tr>
                        <td>UserID</td>
                        <td>Int</td>
                        <td>The user's userid.</td>
                    </tr>
                    <tr>
                        <td>Agent</td>
                        <td>String</td>
                        <td>The agent's displayname.</td>
                    </tr>
                    <tr>
                        <td>AgentID</td>
                        <td>Int</td>
                        <td>The agent's userid.</td>
                    </tr>
                    <tr>
                        <td>AgentInitiated</td>
                        <td>Boolean</td>
                        <td>Is this ticket initiated by an agent.</td>
                    </tr>
                    <tr>
                        <td>Personal</td>
                        <td>Boolean</td>
                        <td>Is this a personal ticket.</td>
                    </tr>
                     <tr>
                        <td>CustomFields</td>
                        <td>Object</td>
                        <td>A JSON-object containing the inputted custom field(s) data.</td>
                    </tr>
                    <tr>
                        <td>Files</td>
                        <td>Array</td>
                        <td>An array containing the names (+extension) of the uploaded files. Note: this is only returned when files are passed.</td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Example</span>
                <div style="margin: 10px 0;">
                    <span style="padding:4px;display: block;font-weight: bold;">Request URL</span>
                    <div class="apiUrlRow" style="margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap">
                        <span style="padding:4px;display: block;font-size: 14px;font-style: italic;">http://YourServerName:81/api.aspx?<span class="blue">Action</span>=AddTicket&<span class="blue">Key</span>=123456789&<span class="blue">Subject</span>=Example&<span class="blue">Description</span>=Example&<span class="blue">Type</span>=Hardware&<span class="blue">Priority</span>=High&<span class="blue">Username</span>=MyDomain\Earl&<span class="blue">AgentUsername</span>=MyDomain\John&<span class="blue">Team</span>=Information%20Technology</span>
                    </div>
                    <span style="padding:4px;display: block;font-weight: bold;">Output JSON</span>
                    <div>
                        <textarea class="example">{
	"Success": true,
	"Message": "The creation was successful.",
	"Ticketid": 1,
	"Subject": "Example",
	"Description": "Example",
	"CreationDate": "2017-07-18T11:36:58",
	"Type": "Hardware",
	"Priority": "high",
	"State": "open",
	"Team": "Information Technology",
	"Agent": "John",
	"AgentID": 2,
	"User": "Earl",
	"UserID": 1,
	"FollowUp" : false,
	"AgentInitiated": false,
	"Personal": false
}</textarea>
                    </div>
                </div>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Example 2</span>
                <div style="margin: 10px 0;">
                    <span style="padding:4px;display: block;font-weight: bold;">Request URL</span>
                    <div class="apiUrlRow" style="margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap">
                        <span style="padding:4px;display: block;font-size: 14px;font-style: italic;">http://YourServerName:81/api.aspx?<span class="blue">Action</span>=AddTicket&<span class="blue">Key</span>=123456789&<span class="blue">Subject</span>=Example&<span class="blue">Description</span>=Example&<span class="blue">Type</span>=Development&<span class="blue">Priority</span>=High&<span class="blue">Username</span>=MyDomain\Earl&<span class="blue">AgentUsername</span>=MyDomain\John&<span class="blue">Team</span>=Information%20Technology&<span class="blue">CustomFields</span>=%7B"customFields"%3A%5B%7B"name"%3A"error"%2C"value"%3A"confirmed%20bug"%7D%5D%7D</span>
                    </div>
                    <span style="padding:4px;display: block;font-weight: bold;">Output JSON</span>
                    <div>
                        <textarea class="example">{
	"Success": true,
	"Message": "The creation was successful.",
	"Ticketid": 120258,
	"Subject": "Example",
	"Text": "Example",
	"CreationDate": "2017-07-18T11:36:58",
	"Type": "Development",
	"Priority": "high",
	"State": "open",
	"Team": "Information Technology",
	"Agent": "John",
	"AgentID": 2,
	"User": "Earl",
	"UserID": 1,
	"AgentInitiated": false,
	"Personal": false,
	"CustomFields":
	[
		{"name":"error", "value":"confirmed bug"}
	]
}</textarea>
                    </div>
                </div>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Example 3</span>
                <div style="margin: 10px 0;">
                    <span style="padding:4px;display: block;font-weight: bold;">Request URL</span>
                    <div class="apiUrlRow" style="margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap">
                        <span style="padding:4px;display: block;font-size: 14px;font-style: italic;">http://YourServerName:81/api.aspx?<span class="blue">Action</span>=AddTicket&<span class="blue">Key</span>=123456789&<span class="blue">Subject</span>=Example&<span class="blue">Description</span>=Example&<span class="blue">Type</span>=Development&<span class="blue">Priority</span>=High&<span class="blue">Username</span>=MyDomain\Earl&<span class="blue">AgentUsername</span>=MyDomain\John&<span class="blue">Team</span>=Information%20Technology&<span class="blue">CustomFields</span>=%7B%0A%20%20%20%20%22customFields%22%3A%20%5B%0A%20%20%20%20%20%20%20%20%7B%0A%20%20%20%20%20%20%20%20%20%20%20%20%22name%22%3A%20%22textCustomField%22%2C%0A%20%20%20%20%20%20%20%20%20%20%20%20%22value%22%3A%20%22text%20goes%20here.%22%0A%20%20%20%20%20%20%20%20%7D%2C%0A%20%20%20%20%20%20%20%20%7B%0A%20%20%20%20%20%20%20%20%20%20%20%20%22name%22%3A%20%22dateCustomField%22%2C%0A%20%20%20%20%20%20%20%20%20%20%20%20%22value%22%3A%20%222015-05-06T00%3A00%3A00%22%0A%20%20%20%20%20%20%20%20%7D%2C%0A%20%20%20%20%20%20%20%20%7B%0A%20%20%20%20%20%20%20%20%20%20%20%20%22name%22%3A%20%22textAreaCustomField%22%2C%0A%20%20%20%20%20%20%20%20%20%20%20%20%22value%22%3A%20%22text%20area%20content%20goes%20here.%22%0A%20%20%20%20%20%20%20%20%7D%2C%0A%20%20%20%20%20%20%20%20%7B%0A%20%20%20%20%20%20%20%20%20%20%20%20%22name%22%3A%20%22multiselectCustomField%22%2C%0A%20%20%20%20%20%20%20%20%20%20%20%20%22values%22%3A%20%5B%0A%20%20%20%20%20%20%20%20%20%20%20%20%20%20%20%20%22a%22%2C%0A%20%20%20%20%20%20%20%20%20%20%20%20%20%20%20%20%22b%22%2C%0A%20%20%20%20%20%20%20%20%20%20%20%20%20%20%20%20%22c%22%2C%0A%20%20%20%20%20%20%20%20%20%20%20%20%20%20%20%20%22d%22%0A%20%20%20%20%20%20%20%20%20%20%20%20%5D%0A%20%20%20%20%20%20%20%20%7D%2C%0A%20%20%20%20%20%20%20%20%7B%0A%20%20%20%20%20%20%20%20%20%20%20%20%22name%22%3A%20%22checkboxCustomField%22%2C%0A%20%20%20%20%20%20%20%20%20%20%20%20%22value%22%3A%20%22false%22%0A%20%20%20%20%20%20%20%20%7D%0A%20%20%20%20%5D%0A%7D</span>
                    </div>
                    <span style="padding:4px;display: block;font-weight: bold;">Output JSON</span>
                    <div>
                        <textarea class="example">{
	"Success": true,
	"Message": "The creation was successful.",
	"Ticketid": 120258,
	"Subject": "Example",
	"Text": "Example",
	"CreationDate": "2017-07-18T11:36:58",
	"Type": "Development",
	"Priority": "high",
	"State": "open",
	"Team": "Information Technology",
	"Agent": "John",
	"AgentID": 2,
	"User": "Earl",
	"UserID": 1,
	"AgentInitiated": false,
	"Personal": false,
	"CustomFields":
	[
		{"name": "textCustomField", "value": "Text goes here."},
		{"name": "dateCustomField", "value": "2015-05-06T00:00:00"},
		{"name": "textAreaCustomField", "value": "Textarea content goes here."},
		{"name": "multiSelectCustomField", "values": [ "a", "b", "c", "d" ]},
		{"name": "checkBoxCustomField", "value": "false"}
	]
}</textarea>
                    </div>
                </div>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Example 4 - Create a new ticket with 2 files attached</span>
                <div style="margin: 10px 0;">
                    <span style="padding:4px;display: block;font-weight: bold;">C# code</span>
                    <div>
                        <textarea class="examplecsharp">private static HttpWebResponse CreateHTTPPostWithFiles()
{
	String boundary = String.Format("----------{0:N}", Guid.NewGuid());
	Encoding encoding = Encoding.UTF8;
	Stream formDataStream = new System.IO.MemoryStream();

	//File
	string header = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n",
		boundary,
		"tosendtxt", //unique identifier
		"tosend.txt", //filename
		"text/plain"); // default application/octet-stream
	FileStream fs = new FileStream("C:\\tosend.txt", FileMode.Open, FileAccess.Read);
	byte[] data = new byte[fs.Length];
	fs.Read(data, 0, data.Length);
	fs.Close();

	formDataStream.Write(encoding.GetBytes(header), 0, encoding.GetByteCount(header));

	// Write the file data directly to the Stream, rather than serializing it to a string.

	formDataStream.Write(data, 0, data.Length);

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	//File
	string header2 = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n",
		boundary,
		"imagelogo", //unique identifier
		"lslogo.jpeg", //filename
		"image/jpeg"); // default application/octet-stream

	FileStream fs2 = new FileStream("C:\\lslogo.jpeg", FileMode.Open, FileAccess.Read);
	byte[] data2 = new byte[fs2.Length];
	fs2.Read(data2, 0, data2.Length);
	fs2.Close();

	formDataStream.Write(encoding.GetBytes(header2), 0, encoding.GetByteCount(header2));
	// Write the file data directly to the Stream, rather than serializing it to a string.
	formDataStream.Write(data2, 0, data2.Length);

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	//String Parameters
	string postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"Key",
		"123456789");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"action",
		"AddTicket");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"subject",
		"example");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"description",
		"Ticket description here");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		 boundary,
		"priority",
		"medium");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"email",
		"example@mail.com");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
	boundary,
	"displayname",
	"displayname here");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"username",
		"MyDomain\\Alex");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	//Insert other parameters...

	//Create footer
	string footer = "\r\n--" + boundary + "--\r\n";
	formDataStream.Write(encoding.GetBytes(footer), 0, encoding.GetByteCount(footer));

	// Dump the Stream into a byte[]
	formDataStream.Position = 0;
	byte[] formData = new byte[formDataStream.Length];
	formDataStream.Read(formData, 0, formData.Length);
	formDataStream.Close();

	//{hostname:port/api.aspx}
	HttpWebRequest request = WebRequest.Create("http://localhost:86/api.aspx") as HttpWebRequest;

	// Set up the request properties.
	request.Method = "POST";
	request.ContentType = "multipart/form-data; boundary=" + boundary;
	request.ContentLength = formData.Length;

	// You could add authentication here as well if needed:
	// request.PreAuthenticate = true;
	// request.AuthenticationLevel = System.Net.Security.AuthenticationLevel.MutualAuthRequested;
	// request.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(System.Text.Encoding.Default.GetBytes("username" + ":" + "password")));

	// Send the form data to the request.
	using (Stream requestStream = request.GetRequestStream())
	{
		requestStream.Write(formData, 0, formData.Length);
		requestStream.Close();
	}

	return request.GetResponse() as HttpWebResponse;
}</textarea>
                    </div>
                    <span style="padding:4px;display: block;font-weight: bold;">Output JSON</span>
                    <div>
                        <textarea class="example">{
	"Success": true,
	"Message": "The creation was successful.",
	"TicketID": 417478,
	"Subject": "example",
	"Description": "Ticket description here",
	"CreationDate": "2015-12-07T10:03:09",
	"Type": "[Cleverbridge] Paid",
	"Priority": "medium",
	"State": "Open",
	"Team": "CleverFollowUp",
	"Agent": "",
	"AgentID": 0,
	"User": "displayname here",
	"UserID": 65305,
	"FollowUp": false,
	"AgentInitiated": false,
	"Personal": false,
	"Custom fields": {},
	"Files":
	[
		"tosend.txt",
		"lslogo.jpeg"
	]
}</textarea>
                    </div>
                </div>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Example 5 - Create a new ticket containing an embedded image</span>
                <div style="margin: 10px 0;">
                    <span style="padding:4px;display: block;font-weight: bold;">C# code</span>
                    <div>
                        <textarea class="examplecsharp">private static HttpWebResponse CreateHTTPPostWithEmbededImage()
{
	String boundary = String.Format("----------{0:N}", Guid.NewGuid());
	Encoding encoding = Encoding.UTF8;
	Stream formDataStream = new System.IO.MemoryStream();

	//File (image to embed)
	string header = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n",
		boundary,
		"screenshottoembed", //unique identifier
		"screenshottoembed.jpg", //filename
		"image/jpeg"); // default application/octet-stream

	FileStream fs = new FileStream("C:\\screenshottoembed.jpg", FileMode.Open, FileAccess.Read);
	byte[] data = new byte[fs.Length];
	fs.Read(data, 0, data.Length);
	fs.Close();

	formDataStream.Write(encoding.GetBytes(header), 0, encoding.GetByteCount(header));
	// Write the file data directly to the Stream, rather than serializing it to a string.
	formDataStream.Write(data, 0, data.Length);

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	//String Parameters
	string postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"Key",
		"123456789");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"action",
		"AddTicket");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"subject",
		"example");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	//Put the image to embed in the description parameter (inside the src tag of an img element).
	//Notation: cid:filename.extension@****.**** (* = a-z/A-Z/0-9)
	//****.**** (for instance: 8ee61793.947a25ef) is the unique id of the image. This may be random but must consist only of a-z/A-Z/0-9 characters.

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"description",
		@"<img src=""cid:screenshottoembed.jpg@8ee61793.947a25ef"" alt=""screenshottoembed.jpg"" />");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"priority",
		"medium");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"email",
		"example@mail.com");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"displayname",
		"displayname here");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"username",
		"MyDomain\\Alex");
		formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	//Insert other parameters...

	//Create footer
	string footer = "\r\n--" + boundary + "--\r\n";
	formDataStream.Write(encoding.GetBytes(footer), 0, encoding.GetByteCount(footer));

	// Dump the Stream into a byte[]
	formDataStream.Position = 0;
	byte[] formData = new byte[formDataStream.Length];
	formDataStream.Read(formData, 0, formData.Length);
	formDataStream.Close();

	//{hostname:port/api.aspx}
	HttpWebRequest request = WebRequest.Create("http://localhost:86/api.aspx") as HttpWebRequest;

	// Set up the request properties.
	request.Method = "POST";
	request.ContentType = "multipart/form-data; boundary=" + boundary;
	request.ContentLength = formData.Length;

	// You could add authentication here as well if needed:
	// request.PreAuthenticate = true;
	// request.AuthenticationLevel = System.Net.Security.AuthenticationLevel.MutualAuthRequested;
	// request.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(System.Text.Encoding.Default.GetBytes("username" + ":" + "password")));

	// Send the form data to the request.
	using (Stream requestStream = request.GetRequestStream())
	{
	requestStream.Write(formData, 0, formData.Length);
	requestStream.Close();
	}

	return request.GetResponse() as HttpWebResponse;
}</textarea>
                    </div>
                    <span style="padding:4px;display: block;font-weight: bold;">Output JSON</span>
                    <div>
                        <textarea class="example">{
	"Success": true,
	"Message": "The creation was successful.",
	"TicketID": 417495,
	"Subject": "example",
	"Description": "<img src=\"cid:screenshottoembed.jpg@8ee61793.947a25ef\" alt=\"screenshottoembed.jpg\" />",
	"CreationDate": "2015-12-07T14:35:07",
	"Type": "[Cleverbridge] Paid",
	"Priority": "medium",
	"State": "Open",
	"Team": "CleverFollowUp",
	"Agent": "",
	"AgentID": 0,
	"User": "displayname here",
	"UserID": 65305,
	"FollowUp": false,
	"AgentInitiated": false,
	"Personal": false,
	"Custom fields": {},
	"Files":
	[
		"screenshottoembed.jpg"
	]
}</textarea>
                    </div>
                </div>
            </div>
            <div class="fatline"></div>
            <div class="bookmarkSpace" id="EditTicketBookmark"></div>
            <div id="EditTicketBlock">
                <p style="font-style: italic; font-size: 17px;">EditTicket</p>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Parameters</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>True</td>
                        <td>The ID of the ticket you want to edit. You receive the ID when creating the ticket.</td>
                    </tr>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The subject of the ticket.</td>
                    </tr>
                    <tr>
                        <td>Description</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The description of the ticket.</td>
                    </tr>
                    <tr>
                        <td>State</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The ticket state. Standard types are : Open, Pending, Closed, Awaiting Order. Other states can be added in the website.</td>
                    </tr>
                    <tr>
                        <td>Type</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The ticket type. Standard types are : Hardware, Internet, Intranet, Network, Operating System, Sales, Services, Support. Other types can be added in the website.</td>
                    </tr>
                    <tr>
                        <td>Priority</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The priority of a ticket. Standard priorities are : Low, Medium, High. Other priorities can be added in the website.</td>
                    </tr>
                    <tr>
                        <td>Team</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The agent team you want your ticket send to. Standard teams are : Sales, Information Technology, Administration. Other team can be added in the website. </td>
                    </tr>
                    <tr>
                        <td>Username</td>
                        <td>String</td>
                        <td>False*</td>
                        <td>
                            The login username (domain\username) of the user who sends the ticket.
                            <br/>
                            <br/>
                            When no user is found the API will try to create a new one with an existing AD user based on the entered username and/or email. When no AD user is found
                            the system will try to create a Non-AD user if you entered a displayname and email. If only the email is entered, the email is used as displayname. 
                            When none of these properties are given no user can be found or created and the ticket creation will fail.
                        </td>
                    </tr>
                    <tr>
                        <td>Displayname</td>
                        <td>String</td>
                        <td>False</td>
                        <td>
                            The displayname of the user who sends the ticket. The system will not search on displayname. However, it will use this when a new user is created.
                            <br/>
                            <br/>
                            When no user is found the API will try to create a new one with an existing AD user based on the entered username and/or email. When no AD user is found
                            the system will try to create a Non-AD user if you entered a displayname and email. If only the email is entered, it is used as displayname. 
                            When none of these properties are given no user can be found or created and the ticket creation will fail.
                        </td>
                    </tr>
                    <tr>
                        <td>Email</td>
                        <td>String</td>
                        <td>False*</td>
                        <td>
                            The email of the user who sends the ticket.
                            <br/>
                            <br/>
                            When no user is found the API will try to create a new one with an existing AD user based on the entered username and/or email. When no AD user is found
                            the system will try to create a Non-AD user if you entered a displayname and email. If only the email is entered, it is used as displayname. 
                            When none of these properties are given no user can be found or created and the ticket creation will fail.
                        </td>
                    </tr>
                    <tr>
                        <td>AgentUsername</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The domain and username of the assigned agent. Format: domain\username</td>
                    </tr>
                    <tr>
                        <td>AgentEmail</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The email of the assigned agent.</td>
                    </tr>
                     <tr>
                        <td>Subscribers</td>
                        <td>String</td>
                        <td>False</td>
                        <td>A comma separated list of agent names (domain\username) or agent id's to add as subscribers.</td>
                    </tr>
                     <tr>
                        <td>Unsubscribers</td>
                        <td>String</td>
                        <td>False</td>
                        <td>A comma separated list of agent names (domain\username) or agent id's to remove as subscribers.</td>
                    </tr>
                    <tr>
                        <td>FollowUp</td>
                        <td>Boolean</td>
                        <td>False</td>
                        <td>You can add a follow-up to a ticket to flag it. If no FollowUpDuration or FollowUpDate has been added then the follow-up will have no date.</td>
                    </tr>
                    <tr>
                        <td>FollowUpDuration</td>
                        <td>Integer</td>
                        <td>False</td>
                        <td>The follow-up duration in days.
                            </td>
                    </tr>
                    <tr>
                        <td>FollowUpDate</td>
                        <td>DateTime</td>
                        <td>False</td>
                        <td>The follow-up date. The date should be formatted following the ISO 8601 standard. e.g. '2017-10-06'.</td>
                    </tr>
                    <tr>
                        <td>Unassign</td>
                        <td>Boolean</td>
                        <td>False</td>
                        <td>To unassign a ticket from an agent, set this value to true. This will override setting the AgentEmail or AgentUsername.</td>
                    </tr>
                    <tr>
                        <td>Personal</td>
                        <td>Boolean</td>
                        <td>False</td>
                        <td>Users will be allowed to see the agents name in a ticket when personal is set to true.</td>
                    </tr>
                    <tr>
                        <td colspan="4" class="note">
                            * At least one of the user's properties is required. 
                        </td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Return Values</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>The ticket ID you have submitted.</td>
                    </tr>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>The subject of the ticket.</td>
                    </tr>
                    <tr>
                        <td>Description</td>
                        <td>String</td>
                        <td>The description of the ticket.</td>
                    </tr>
                    <tr>
                        <td>CreationDate</td>
                        <td>DateTime</td>
                        <td>The creation date of the ticket. The date will be formatted following the ISO 8601 standard. e.g. '2015-05-06T15:43:54'</td>
                    </tr>
                    <tr>
                        <td>Type</td>
                        <td>String</td>
                        <td>The type of the updated ticket. If updating fails this will have the old value.</td>
                    </tr>
                    <tr>
                        <td>Priority</td>
                        <td>String</td>
                        <td>The priority of the updated ticket. If updating fails this will have the old value.</td>
                    </tr>
                    <tr>
                        <td>State</td>
                        <td>String</td>
                        <td>The state of the updated ticket. If updating fails this will have the old value.</td>
                    </tr>
                    <tr>
                        <td>Team</td>
                        <td>String</td>
                        <td>The agent team of the updated ticket. If updating fails this will have the old value.</td>
                    </tr>
                    <tr>
                        <td>User</td>
                        <td>String</td>
                        <td>The user's displayname of the updated ticket. If updating fails this will have the old value.</td>
                    </tr>
                    <tr>
                        <td>UserID</td>
                        <td>Int</td>
                        <td>The user's userid of the updated ticket. If updating fails this will have the old value.</td>
                    </tr>
                    <tr>
                        <td>Agent</td>
                        <td>String</td>
                        <td>The agent's displayname of the updated ticket. If updating fails this will have the old value.</td>
                    </tr>
                    <tr>
                        <td>AgentID</td>
                        <td>Int</td>
                        <td>The agent's userid of the updated ticket. If updating fails this will have the old value.</td>
                    </tr>    
                     <tr>
                        <td>FollowUp</td>
                        <td>Boolean</td>
                        <td>Is the updated ticket followed-up or not. If updating fails this will have the old value.</td>
                    </tr>
                    <tr>
                        <td>FollowUpDate</td>
                        <td>DateTime</td>
                        <td>The follow-up date which is set. When removing the follow-up this will return '0001-01-01T00:00:00'. When setting the follow-up date to 'no date' this will return '1900-01-01T00:00:00'.</td>
                    </tr>
                    <tr>
                        <td>Subscribers</td>
                        <td>String array</td>
                        <td>The list of agent id's subscribed to this ticket.</td>
                    </tr>
                    <tr>
                        <td>Updated</td>
                        <td>DateTime</td>
                        <td>The timestamp of the successful update.</td>
                    </tr>
                    <tr>
                        <td>Personal</td>
                        <td>Boolean</td>
                        <td>Users will be allowed to see the agents name in a ticket when personal is set to true.</td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Example</span>
                <div style="margin: 10px 0;">
                    <span style="padding:4px;display: block;font-weight: bold;">Request URL</span>
                    <div class="apiUrlRow" style="margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap">
                        <span style="padding:4px;display: block;font-size: 14px;font-style: italic;">http://YourServerName:81/api.aspx?<span class="blue">Action</span>=EditTicket&<span class="blue">Key</span>=123456789&<span class="blue">TicketID</span>=1&<span class="blue">Subject</span>=Example subject&<span class="blue">Description</span>=Example description&<span class="blue">Type</span>=Network&<span class="blue">Priority</span>=Medium&<span class="blue">State</span>=Closed&<span class="blue">Username</span>=MyDomain\Jack&<span class="blue">AgentUsername</span>=MyDomain\William&<span class="blue">Team</span>=Sales&<span class="blue">Followup</span>=true&<span class="blue">Personal</span>=true</span>
                    </div>
                    <span style="padding:4px;display: block;font-weight: bold;">Output JSON</span>
                    <div>
                        <textarea class="example">{
	"Ticketid": 1,
	"Subject": "Example subject",
	"Description": "Example description",
	"CreationDate": "2017-07-18T11:36:58",
	"Type": "Network",
	"Priority": "Medium",
	"State": "Closed",
	"Team": "Sales",
	"Agent": "William",
	"AgentID": 3,
	"UserID": 4,
	"User": "Jack",
	"FollowUp": true,
	"FollowUpDate": "1900-01-01T00:00:00",
	"Subscribers":
	[
		8,
		5,
	],
	"Updated": null,
	"IsPersonal": false,
	"Success": true,
	"Message": "The update was successful."
}</textarea>
                    </div>
                </div>
            </div>
            <div class="fatline"></div>
            <div class="bookmarkSpace" id="GetTicketBookmark"></div>
            <div id="GetTicketBlock">
                <p style="font-style: italic; font-size: 17px;">GetTicket</p>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Parameters</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>True</td>
                        <td>The ID of the ticket you want. You receive the ID when creating the ticket.</td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Return Values</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>The ticket ID you have submitted.</td>
                    </tr>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>The ticket subject.</td>
                    </tr>
                    <tr>
                        <td>CreationDate</td>
                        <td>DateTime</td>
                        <td>The creation date of the ticket. The date will be formatted following the ISO 8601 standard. e.g. '2015-05-06T15:43:54'</td>
                    </tr>
                    <tr>
                        <td>Type</td>
                        <td>String</td>
                        <td>The ticket type.</td>
                    </tr>
                    <tr>
                        <td>Priority</td>
                        <td>String</td>
                        <td>The ticket priority.</td>
                    </tr>
                    <tr>
                        <td>State</td>
                        <td>String</td>
                        <td>The ticket state.</td>
                    </tr>
                    <tr>
                        <td>Team</td>
                        <td>String</td>
                        <td>The agent team the ticket belongs to.</td>
                    </tr>
                    <tr>
                        <td>User</td>
                        <td>String</td>
                        <td>The senders displayname.</td>
                    </tr>
                    <tr>
                        <td>UserID</td>
                        <td>Int</td>
                        <td>The senders userid.</td>
                    </tr>
                    <tr>
                        <td>Agent</td>
                        <td>String</td>
                        <td>The displayname of the agent to who the ticket is sent to.</td>
                    </tr>
                    <tr>
                        <td>AgentID</td>
                        <td>Int</td>
                        <td>The userid of the agent to who the ticket is sent to.</td>
                    </tr>
                    <tr>
                        <td>FollowUp</td>
                        <td>Boolean</td>
                        <td>Is the ticket followed-up or not.</td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Example</span>
                <div style="margin: 10px 0;">
                    <span style="padding:4px;display: block;font-weight: bold;">Request URL</span>
                    <div class="apiUrlRow" style="margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap">
                        <span style="padding:4px;display: block;font-size: 14px;font-style: italic;">http://YourServerName:81/api.aspx?<span class="blue">Action</span>=GetTicket&<span class="blue">Key</span>=123456789&<span class="blue">TicketID</span>=1</span>
                    </div>
                    <span style="padding:4px;display: block;font-weight: bold;">Output JSON</span>
                    <div>
                        <textarea class="example">{
	"Success": true,
	"Message": "The update was successful.",
	"Ticketid": 6,
	"Subject": "test",
	"CreationDate": "2017-07-18T11:36:58",
	"Type": "Hardware",
	"Priority": "High",
	"State": "Closed",
	"Team": "Information Technology",
	"Agent": "John",
	"AgentID": 2,
	"User": "Earl",
	"UserID": 1,
	"FollowUp": true
}</textarea>
                    </div>
                </div>
            </div>
            <div class="fatline"></div>
            <div class="bookmarkSpace" id="AddNoteBookmark"></div>
            <div id="AddNoteBlock">
                <p style="font-style: italic; font-size: 17px;">AddNote</p>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Parameters</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>True</td>
                        <td>The ID of the ticket you want to add a note to. You receive the ID when creating the ticket.</td>
                    </tr>
                    <tr>
                        <td>Text</td>
                        <td>String</td>
                        <td>True</td>
                        <td>The text of the note.</td>
                    </tr>
                    <tr>
                        <td>Username</td>
                        <td>String</td>
                        <td>False*</td>
                        <td>
                            The username (domain\username) of who sends the note. Users other than the ticket creator or agents will be added as CC user.
                            <br/>
                            <br/>
                            When no user is found the API will try to create a new one with an existing AD user based on the entered username and/or email. When no AD user is found
                            the system will try to create a Non-AD user if you entered a displayname and email. If only the email is entered, the email is used as displayname. 
                            When none of these properties are given no user can be found or created and the ticket creation will fail.
                        </td>
                    </tr>
                    <tr>
                        <td>Displayname</td>
                        <td>String</td>
                        <td>False</td>
                        <td>
                            The displayname of the user who sends the note. The system will not search on displayname. However, it will use this when a new user is created.
                            <br/>
                            <br/>
                            When no user is found the API will try to create a new one with an existing AD user based on the entered username and/or email. When no AD user is found
                            the system will try to create a Non-AD user if you entered a displayname and email. If only the email is entered, it is used as displayname. 
                            When none of these properties are given no user can be found or created and the ticket creation will fail.
                        </td>
                    </tr>
                    <tr>
                        <td>Email</td>
                        <td>String</td>
                        <td>False*</td>
                        <td>
                            The email of who sends the note. Users other than the ticket creator or agents will be added as CC user.
                            <br/>
                            <br/>
                            When no user is found the API will try to create a new one with an existing AD user based on the entered username and/or email. When no AD user is found
                            the system will try to create a Non-AD user if you entered a displayname and email. If only the email is entered, the email is used as displayname. 
                            When none of these properties are given no user can be found or created and the ticket creation will fail.
                        </td>
                    </tr>
                    <tr>
                        <td>Type</td>
                        <td>String</td>
                        <td>False</td>
                        <td>
                            The type of the note. Possible types are: Public or Internal. When no value is passed the type is public.
                        </td>
                    </tr>
                    <tr>
                        <td>Files</td>
                        <td>File(s)</td>
                        <td>False</td>
                        <td>
                            The files you want to add as attachment to a note.
                            <br/><br/>
                            Note that you can not add these as parameter of a URL and you'll need to use a script to generate a post containing the files. 
                            For more information on how to do this you can check the examples underneath.
                        </td>
                    </tr>
                    <tr>
                        <td colspan="4" class="note">
                                * At least one of the user's properties is required. 
                        </td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Return Values</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>The ticket ID you have submitted.</td>
                    </tr>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>The ticket subject.</td>
                    </tr>
                    <tr>
                        <td>NoteID</td>
                        <td>Int</td>
                        <td>The ID of the created note.</td>
                    </tr>
                    <tr>
                        <td>Text</td>
                        <td>String</td>
                        <td>The text of the note you have submitted.</td>
                    </tr>
                    <tr>
                        <td>User</td>
                        <td>String</td>
                        <td>The displayname of the user you have submitted.</td>
                    </tr>
                    <tr>
                        <td>UserID</td>
                        <td>Int</td>
                        <td>The userid of the user you have submitted.</td>
                    </tr>
                    <tr>
                        <td>CreationDate</td>
                        <td>DateTime</td>
                        <td>The creation date of the note (Current date). The date will be formatted following the ISO 8601 standard. e.g. '2015-05-06T15:43:54'</td>
                    </tr>
                    <tr>
                        <td>Type</td>
                        <td>String</td>
                        <td>The type of the note.</td>
                    </tr>
                    <tr>
                        <td>Files</td>
                        <td>Array</td>
                        <td>An array containing the names (+extension) of the uploaded files. Note: this is only returned when files are passed.</td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Example</span>
                <div style="margin: 10px 0;">
                    <span style="padding:4px;display: block;font-weight: bold;">Request URL</span>
                    <div class="apiUrlRow" style="margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap">
                        <span style="padding:4px;display: block;font-size: 14px;font-style: italic;">
                            http://YourServerName:81/api.aspx?<span class="blue">Action</span>=AddNote&<span class="blue">Key</span>=123456789&<span class="blue">TicketID</span>=1&<span class="blue">Text</span>=Example&<span class="blue">Username</span>=MyDomain\John&<span class="blue">Type</span>=Public
                        </span>
                    </div>
                    <span style="padding:4px;display: block;font-weight: bold;">Output JSON</span>
                    <div>
                        <textarea class="example">{
	"Success": true,
	"Message": "The update was successful.",
	"Ticketid": 1,
	"Subject": "Example",
	"Noteid": 1,
	"Text": "Example",
	"User": "John",
	"UserID": 2,
	"CreationDate": "2017-07-18T11:36:58"
}</textarea>
                    </div>
                </div>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Example 2 - Create a new note with 2 files attached</span>
                <div style="margin: 10px 0;">
                    <span style="padding:4px;display: block;font-weight: bold;">C# code</span>
                    <div>
                        <textarea class="examplecsharp">private static HttpWebResponse CreateHTTPPostWithFiles()
{
	String boundary = String.Format("----------{0:N}", Guid.NewGuid());
	Encoding encoding = Encoding.UTF8;
	Stream formDataStream = new System.IO.MemoryStream();

	//File
	string header = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n",
		boundary,
		"tosendtxt", //unique identifier
		"tosend.txt", //filename
		"text/plain"); // default application/octet-stream

	FileStream fs = new FileStream("C:\\tosend.txt", FileMode.Open, FileAccess.Read);
	byte[] data = new byte[fs.Length];
	fs.Read(data, 0, data.Length);
	fs.Close();

	formDataStream.Write(encoding.GetBytes(header), 0, encoding.GetByteCount(header));
	// Write the file data directly to the Stream, rather than serializing it to a string.
	formDataStream.Write(data, 0, data.Length);

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	//File
	string header2 = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n",
		boundary,
		"imagelogo", //unique identifier
		"lslogo.jpeg", //filename
		"image/jpeg"); // default application/octet-stream

	FileStream fs2 = new FileStream("C:\\lslogo.jpeg", FileMode.Open, FileAccess.Read);
	byte[] data2 = new byte[fs2.Length];
	fs2.Read(data2, 0, data2.Length);
	fs2.Close();
	
	formDataStream.Write(encoding.GetBytes(header2), 0, encoding.GetByteCount(header2));
	// Write the file data directly to the Stream, rather than serializing it to a string.
	formDataStream.Write(data2, 0, data2.Length);
	
	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	//String Parameters
	string postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"Key",
		"123456789");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"Action",
		"AddNote");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"TicketID",
		480409);
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"Text",
		"Note Text");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"Email",
		"example@mail.com");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"Type",
		"Public");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	//Insert other parameters...

	//Create footer
	string footer = "\r\n--" + boundary + "--\r\n";
	formDataStream.Write(encoding.GetBytes(footer), 0, encoding.GetByteCount(footer));

	// Dump the Stream into a byte[]
	formDataStream.Position = 0;
	byte[] formData = new byte[formDataStream.Length];
	formDataStream.Read(formData, 0, formData.Length);
	formDataStream.Close();

	//{hostname:port/api.aspx}
	HttpWebRequest request = WebRequest.Create("http://localhost:86/api.aspx") as HttpWebRequest;

	// Set up the request properties.
	request.Method = "POST";
	request.ContentType = "multipart/form-data; boundary=" + boundary;
	request.ContentLength = formData.Length;

	// You could add authentication here as well if needed:
	// request.PreAuthenticate = true;
	// request.AuthenticationLevel = System.Net.Security.AuthenticationLevel.MutualAuthRequested;
	// request.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(System.Text.Encoding.Default.GetBytes("username" + ":" + "password")));

	// Send the form data to the request.
	using (Stream requestStream = request.GetRequestStream())
	{
		 requestStream.Write(formData, 0, formData.Length);
		requestStream.Close();
	}

	return request.GetResponse() as HttpWebResponse;
}</textarea>
                    </div>
                    <span style="padding:4px;display: block;font-weight: bold;">Output JSON</span>
                    <div>
                        <textarea class="example">{
	"Success": true,
	"Message": "The creation was successful." ,
	"TicketID": 480409,
	"Subject": "Example",
	"Noteid": 839542,
	"Text": "Note Text",
	"User": "John",
	"UserID": 99486,
	"CreationDate": "2017-07-18T11:36:58",
	"Type": "Public",
	"Files":
	[
		"tosend.txt",
		"lslogo.jpeg"
	]
}</textarea>
                    </div>
                </div>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Example 3 - Create a new note containing an embedded image</span>
                <div style="margin: 10px 0;">
                    <span style="padding:4px;display: block;font-weight: bold;">C# code</span>
                    <div>
                        <textarea class="examplecsharp">private static HttpWebResponse CreateHTTPPostWithEmbedImage()
{
	String boundary = String.Format("----------{0:N}", Guid.NewGuid());
	Encoding encoding = Encoding.UTF8;
	Stream formDataStream = new System.IO.MemoryStream();

	//File (image to embed)
	string header = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"; filename=\"{2}\"\r\nContent-Type: {3}\r\n\r\n",
		boundary,
		"screenshottoembed", //unique identifier
		"screenshottoembed.jpg", //filename
		"image/jpeg"); // default application/octet-stream

	FileStream fs = new FileStream("C:\\screenshottoembed.png", FileMode.Open, FileAccess.Read);
	byte[] data = new byte[fs.Length];
	fs.Read(data, 0, data.Length);
	fs.Close();

	formDataStream.Write(encoding.GetBytes(header), 0, encoding.GetByteCount(header));
	// Write the file data directly to the Stream, rather than serializing it to a string.
	formDataStream.Write(data, 0, data.Length);

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	//String Parameters
	string postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"Key",
		"123456789");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"Action",
		"AddNote");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"TicketID",
		480409);
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	//Put the image to embed in the text parameter (inside the src tag of an img element).
	//Notation: cid:filename.extension@****.**** (* = a-z/A-Z/0-9)
	//****.**** (for instance: 8ee61793.947a25ef) is the unique id of the image. This may be random but must consist only of a-z/A-Z/0-9 characters.

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"Text",
		@"<img src=""cid:screenshottoembed.jpg@8ee61793.947a25ef"" alt=""screenshottoembed.jpg"" />");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"Email",
		"example@mail.com");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	postData = string.Format("--{0}\r\nContent-Disposition: form-data; name=\"{1}\"\r\n\r\n{2}",
		boundary,
		"Type",
		"Public");
	formDataStream.Write(encoding.GetBytes(postData), 0, encoding.GetByteCount(postData));

	formDataStream.Write(encoding.GetBytes("\r\n"), 0, encoding.GetByteCount("\r\n"));

	//Insert other parameters...

	//Create footer
	string footer = "\r\n--" + boundary + "--\r\n";
	formDataStream.Write(encoding.GetBytes(footer), 0, encoding.GetByteCount(footer));

	// Dump the Stream into a byte[]
	formDataStream.Position = 0;
	byte[] formData = new byte[formDataStream.Length];
	formDataStream.Read(formData, 0, formData.Length);
	formDataStream.Close();

	//{hostname:port/api.aspx}
	HttpWebRequest request = WebRequest.Create("http://localhost:86/api.aspx") as HttpWebRequest;

	// Set up the request properties.
	request.Method = "POST";
	request.ContentType = "multipart/form-data; boundary=" + boundary;
	request.ContentLength = formData.Length;

	// You could add authentication here as well if needed:
	// request.PreAuthenticate = true;
	// request.AuthenticationLevel = System.Net.Security.AuthenticationLevel.MutualAuthRequested;
	// request.Headers.Add("Authorization", "Basic " + Convert.ToBase64String(System.Text.Encoding.Default.GetBytes("username" + ":" + "password")));

	// Send the form data to the request.
	using (Stream requestStream = request.GetRequestStream())
	{
		requestStream.Write(formData, 0, formData.Length);
		requestStream.Close();
	}

	return request.GetResponse() as HttpWebResponse;
}</textarea>
                    </div>
                    <span style="padding:4px;display: block;font-weight: bold;">Output JSON</span>
                    <div>
                        <textarea class="example">{
	"Success": true,
	"Message": "The creation was successful.",
	"TicketID": 480409,
	"Subject": "Example",
	"Noteid": 839546,
	"Text": "<img src=\"cid:screenshottoembed.jpg@8ee61793.947a25ef\" alt=\"screenshottoembed.jpg\" style=\"max-width:900px;max-height:900px;\">",
	"User": "John",
	"UserID": 99486,
	"CreationDate": "2017-07-18T11:36:58",
	"Type": "Public",
	"Files":
	[
		"screenshottoembed.jpg"
	]
}</textarea>
                    </div>
                </div>
            </div>
            <div class="fatline"></div>
            <div class="bookmarkSpace" id="EditNoteBookmark"></div>
            <div id="EditNoteBlock">
                <p style="font-style: italic; font-size: 17px;">EditNote</p>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Parameters</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>NoteID</td>
                        <td>Int</td>
                        <td>True</td>
                        <td>The ID of the note you want to edit. You receive the ID when creating the note. </td>
                    </tr>
                    <tr>
                        <td>Text</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The text you want to edit the current text with.</td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Return Values</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>The ticket ID of the note.</td>
                    </tr>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>The subject of the ticket of the note.</td>
                    </tr>
                    <tr>
                        <td>NoteID</td>
                        <td>String</td>
                        <td>The note ID you have submitted.</td>
                    </tr>
                    <tr>
                        <td>Text</td>
                        <td>String</td>
                        <td>The updated text of the note. If updating fails this will have the old value.</td>
                    </tr>
                    <tr>
                        <td>User</td>
                        <td>String</td>
                        <td>The user's displayname of the updated note. If updating fails this will have the old value.</td>
                    </tr>
                    <tr>
                        <td>UserID</td>
                        <td>Int</td>
                        <td>The user's userid of the updated note. If updating fails this will have the old value.</td>
                    </tr>
                    <tr>
                        <td>CreationDate</td>
                        <td>DateTime</td>
                        <td>The creation date of the note. The date will be formatted following the ISO 8601 standard. e.g. '2015-05-06T15:43:54'</td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Example</span>
                <div style="margin: 10px 0;">
                    <span style="padding:4px;display: block;font-weight: bold;">Request URL</span>
                    <div class="apiUrlRow" style="margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap">
                        <span style="padding:4px;display: block;font-size: 14px;font-style: italic;">
                            http://YourServerName:81/api.aspx?<span class="blue">Action</span>=EditNote&<span class="blue">Key</span>=123456789&<span class="blue">NoteID</span>=1&<span class="blue">Text</span>=New%20Example
                        </span>
                    </div>
                    <span style="padding:4px;display: block;font-weight: bold;">Output JSON</span>
                    <div>
                        <textarea class="example">{
	"Success": true,
	"Message": "The update was successful.",
	"Noteid": 1,
	"Text": "New Example",
	"User": "John",
	"UserID": 2,
	"CreationDate": "2017-07-18T11:36:58",
	"Ticketid": 1,
	"Subject": "Example"
}</textarea>
                    </div>
                </div>
            </div>
            <div class="fatline"></div>
            <div class="bookmarkSpace" id="GetNotesBookmark"></div>
            <div id="GetNotesBlock">
                <p style="font-style: italic; font-size: 17px;">GetNotes</p>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Parameters</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>True</td>
                        <td>The ID of the ticket of which you want the notes. You receive the ID when creating the ticket.</td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Return Values</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>The ticket ID of the requested assets.</td>
                    </tr>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>The subject of the ticket of the requested assets.</td>
                    </tr>
                    <tr>
                        <td>Notes</td>
                        <td>Array</td>
                        <td>The requested notes with their note ID, text, user and creation date.</td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Example</span>
                <div style="margin: 10px 0;">
                    <span style="padding:4px;display: block;font-weight: bold;">Request URL</span>
                    <div class="apiUrlRow" style="margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap">
                        <span style="padding:4px;display: block;font-size: 14px;font-style: italic;">
                            http://YourServerName:81/api.aspx?<span class="blue">Action</span>=GetNotes&<span class="blue">Key</span>=123456789&<span class="blue">TicketID</span>=1
                        </span>
                    </div>
                    <span style="padding:4px;display: block;font-weight: bold;">Output JSON</span>
                    <div>
                        <textarea class="example">{
	"Success": true,
	"Message": "The assigned assets are successfully returned",
	"Ticketid": 1,
	"Subject": "Example",
	"Notes":
	[
		{"NoteID" : 1 , "Text" : "Example", "User": "John", "UserID": 2, "CreationDate": "2017-07-18T11:36:58"},
		{"NoteID" : 2 , "Text" : "Example2", "User": "Earl", "UserID": 1, "CreationDate": "2017-07-18T11:39:58"}
	]
}</textarea>
                    </div>
                </div>
            </div>
            <div class="fatline"></div>
            <div class="bookmarkSpace" id="AddAssetBookmark"></div>
            <div id="AddAssetBlock">
                <p style="font-style: italic; font-size: 17px;">AddAsset</p>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Parameters</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>True</td>
                        <td>The ID of the ticket you want to assign an asset to. You receive the ID when creating the ticket.</td>
                    </tr>
                    <tr>
                        <td>AssetName</td>
                        <td>String</td>
                        <td>False (Assetname or IP is Required)</td>
                        <td>The name of an asset in the system.</td>
                    </tr>
                    <tr>
                        <td>IPAddress</td>
                        <td>String</td>
                        <td>False (Assetname or IP is Required)</td>
                        <td>The ip-address of an asset in the system.</td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Return Values</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>The ticket ID you have submitted.</td>
                    </tr>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>The ticket subject.</td>
                    </tr>
                    <tr>
                        <td>AssetName</td>
                        <td>String</td>
                        <td>The name of the asset you have submitted.</td>
                    </tr>
                    <tr>
                        <td>IPAddress</td>
                        <td>String</td>
                        <td>The ip-address of the asset you have submitted.</td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Example</span>
                <div style="margin: 10px 0;">
                    <span style="padding:4px;display: block;font-weight: bold;">Request URL</span>
                    <div class="apiUrlRow" style="margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap">
                        <span style="padding:4px;display: block;font-size: 14px;font-style: italic;">
                        http://YourServerName:81/api.aspx?<span class="blue">Action</span>=AddAsset&<span class="blue">Key</span>=123456789&<span class="blue">TicketID</span>=1&<span class="blue">Assetname</span>=PC1&<span class="blue">IPAdress</span>=192.168.1.10
                        </span>
                    </div>
                    <span style="padding:4px;display: block;font-weight: bold;">Output JSON</span>
                    <div>
                        <textarea class="example">{
	"Success": true,
	"Message": "The asset has been successfully assigned.",
	"Ticketid": 1,
	"Subject": "Example",
	"Assetname": "PC1",
	"IPAddress": "192.168.1.10"
}</textarea>
                    </div>
                </div>
            </div>
            <div class="fatline"></div>
            <div class="bookmarkSpace" id="RemoveAssetBookmark"></div>
            <div id="RemoveAssetBlock">
                <p style="font-style: italic; font-size: 17px;">RemoveAsset</p>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Parameters</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>True</td>
                        <td>The ID of the ticket of which you want to remove an asset. You receive the ID when creating the ticket.</td>
                    </tr>
                    <tr>
                        <td>AssetName</td>
                        <td>String</td>
                        <td>True</td>
                        <td>The name of the asset you want to remove.</td>
                    </tr>
                    <tr>
                        <td>IPAddress</td>
                        <td>String</td>
                        <td>True</td>
                        <td>The ip-address of the asset you want to remove.</td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Return Values</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>The ticket ID you have submitted.</td>
                    </tr>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>The ticket subject.</td>
                    </tr>
                    <tr>
                        <td>AssetName</td>
                        <td>String</td>
                        <td>The name of the asset you have submitted.</td>
                    </tr>
                    <tr>
                        <td>IPAddress</td>
                        <td>String</td>
                        <td>The ip-address of the asset you have submitted.</td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Example</span>
                <div style="margin: 10px 0;">
                    <span style="padding:4px;display: block;font-weight: bold;">Request URL</span>
                    <div class="apiUrlRow" style="margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap">
                        <span style="padding:4px;display: block;font-size: 14px;font-style: italic;">
                            http://YourServerName:81/api.aspx?<span class="blue">Action</span>=RemoveAsset&<span class="blue">Key</span>=123456789&<span class="blue">TicketID</span>=1&<span class="blue">Assetname</span>=PC1&<span class="blue">IPAdress</span>=192.168.1.10
                        </span>
                    </div>
                    <span style="padding:4px;display: block;font-weight: bold;">Output JSON</span>
                    <div>
                        <textarea class="example">{
	"Success": true,
	"Message": "The asset has been unassigned",
	"Ticketid": 1,
	"Subject": "Example",
	"Assetname": "PC1",
	"IPAddress": "192.168.1.10"
}</textarea>
                    </div>
                </div>
            </div>
            <div class="fatline"></div>
            <div class="bookmarkSpace" id="GetAssetsBookmark"></div>
            <div id="GetAssetsBlock">
                <p style="font-style: italic; font-size: 17px;">GetAssets</p>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Parameters</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>True</td>
                        <td>The ID of the ticket of which you want the assigned assets. You receive the ID when creating the ticket.</td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Return Values</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>The ticket ID of the requested assets.</td>
                    </tr>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>The subject of the ticket of the requested assets.</td>
                    </tr>
                    <tr>
                        <td>Assets</td>
                        <td>Array</td>
                        <td>The requested assets with their asset name and ip-address.</td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Example</span>
                <div style="margin: 10px 0;">
                    <span style="padding:4px;display: block;font-weight: bold;">Request URL</span>
                    <div class="apiUrlRow" style="margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap">
                        <span style="padding:4px;display: block;font-size: 14px;font-style: italic;">
                            http://YourServerName:81/api.aspx?<span class="blue">Action</span>=GetAssets&<span class="blue">Key</span>=123456789&<span class="blue">TicketID</span>=1
                        </span>
                    </div>
                    <span style="padding:4px;display: block;font-weight: bold;">Output JSON</span>
                    <div>
                        <textarea class="example">{
	"Success": true,
	"Message": "The assigned assets are successfully returned",
	"Ticketid": 1,
	"Subject": "Example",
	"Assets":
	[
		{"assetname" : "PC1", "ipaddress" : "192.168.1.10"},
		{"assetname" : "PC2", "ipaddress" : "192.168.1.11"}
	]
}</textarea>
                    </div>
                </div>
            </div>
            <div class="fatline"></div>
            <div class="bookmarkSpace" id="SearchTicketsBookmark"></div>
            <div id="SearchTicketsBlock">
                <p style="font-style: italic; font-size: 17px;">SearchTickets</p>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Parameters</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>MaxResults</td>
                        <td>Int</td>
                        <td>False</td>
                        <td>The maximum number of results. If the tickets count is higher that this number, the list of tickets will not be returned. If this parameter is not specified the maximum number of results is 100. </td>
                    </tr>
                    <tr>
                        <td>State</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The ticket state. </td>
                    </tr>
                    <tr>
                        <td>Priority</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The ticket priority. </td>
                    </tr>
                    <tr>
                        <td>FromUserId</td>
                        <td>Int</td>
                        <td>False</td>
                        <td>The is of the user who initiated the ticket.</td>
                    </tr>
                    <tr>
                        <td>AgentId</td>
                        <td>Int</td>
                        <td>False</td>
                        <td>The id of the agent assigned to the ticket.</td>
                    </tr>
                    <tr>
                        <td>Flagged</td>
                        <td>Boolean</td>
                        <td>False</td>
                        <td>Indicate if there is a follow up on the ticket or not.</td>
                    </tr>
                    <tr>
                        <td>MinDate</td>
                        <td>DateTime</td>
                        <td>False</td>
                        <td>Search for tickets created after this date.</td>
                    </tr>
                    <tr>
                        <td>MaxDate</td>
                        <td>DateTime</td>
                        <td>False</td>
                        <td>Search for tickets created before this date.</td>
                    </tr>
                    <tr>
                        <td>Description</td>
                        <td>String</td>
                        <td>False</td>
                        <td>Ticket description.</td>
                    </tr>
                    <tr>
                        <td>Subject</td>
                        <td>String</td>
                        <td>False</td>
                        <td>Ticket subject.</td>
                    </tr>
                    <tr>
                        <td>Type</td>
                        <td>String</td>
                        <td>False</td>
                        <td>Ticket type.</td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Return Values</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>Count</td>
                        <td>Int</td>
                        <td>The number of tickets that match the search criteria.</td>
                    </tr>
                    <tr>
                        <td>Tickets</td>
                        <td>Array</td>
                        <td>A list of ticket id's that match the search criteria.</td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Example</span>
                <div style="margin: 10px 0;">
                    <span style="padding:4px;display: block;font-weight: bold;">Request URL</span>
                    <div class="apiUrlRow" style="margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap">
                        <span style="padding:4px;display: block;font-size: 14px;font-style: italic;">
                            http://YourServerName:81/api.aspx?<span class="blue">Action</span>=SearchTickets&<span class="blue">Key</span>=123456789&<span class="blue">State</span>=closed&<span class="blue">Priority</span>=high&<span class="blue">AgentId</span>=4
                        </span>
                    </div>
                    <span style="padding:4px;display: block;font-weight: bold;">Output JSON</span>
                    <div>
                        <textarea class="example">{
	"Success": true,
	"Message": "The search was successful",
	"Count": 6,
	"Results":
	[
		436389,
		437769,
		449753,
		452865,
		458968,
		481911
	]
}</textarea>
                    </div>
                </div>
            </div>
            <div class="fatline"></div>
            <div class="bookmarkSpace" id="SearchUsersBookmark"></div>
            <div id="SearchUsersBlock">
                <p style="font-style: italic; font-size: 17px;">SearchUsers</p>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Parameters</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>MaxResults</td>
                        <td>Int</td>
                        <td>False</td>
                        <td>The maximum number of results. If the users found is higher that this number, the list of users will not be returned. If this parameter is not specified the maximum number of results is 100. </td>
                    </tr>
                    <tr>
                        <td>Email</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The email or part of the email of the user(s).</td>
                    </tr>
                    <tr>
                        <td>Name</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The name or part of the name of the user(s).</td>
                    </tr>
                    <tr>
                        <td>Upn</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The UPN or part of the UPN of the user(s).</td>
                    </tr>
                    <tr>
                        <td>Username</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The username or part of the username of the user(s).</td>
                    </tr>
                    <tr>
                        <td>UserDomain</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The domain or part of the domain of the user(s).</td>
                    </tr>
                    <tr>
                        <td>Description</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The description or part of the description of the user(s).</td>
                    </tr>
                    <tr>
                        <td>Address</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The address or part of the address of the user(s).</td>
                    </tr>
                    <tr>
                        <td>Telephone</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The telephone or part of the telephone of the user(s).</td>
                    </tr>
                    <tr>
                        <td>Mobile</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The mobile or part of the mobile of the user(s).</td>
                    </tr>
                    <tr>
                        <td>Fax</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The fax or part of the fax of the user(s).</td>
                    </tr>
                    <tr>
                        <td>Company</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The company or part of the company of the user(s).</td>
                    </tr>
                    <tr>
                        <td>Department</td>
                        <td>String</td>
                        <td>False</td>
                        <td>The department or part of the department of the user(s).</td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Return Values</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>Count</td>
                        <td>Int</td>
                        <td>The number of users that match the search criteria.</td>
                    </tr>
                    <tr>
                        <td>Tickets</td>
                        <td>Array</td>
                        <td>A list of user id's that match the search criteria.</td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Example</span>
                <div style="margin: 10px 0;">
                    <span style="padding:4px;display: block;font-weight: bold;">Request URL</span>
                    <div class="apiUrlRow" style="margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap">
                        <span style="padding:4px;display: block;font-size: 14px;font-style: italic;">
                            http://YourServerName:81/api.aspx?<span class="blue">Action</span>=SearchUsers&<span class="blue">Key</span>=123456789&<span class="blue">Name</span>=alex
                        </span>
                    </div>
                    <span style="padding:4px;display: block;font-weight: bold;">Output JSON</span>
                    <div>
                        <textarea class="example">{
	"Success": true,
	"Message": "The search was successful",
	"Count": 6,
	"Results":
	[
		68082,
		63921,
		102746,
		98728,
		96536,
		73447
	]
}</textarea>
                    </div>
                </div>
            </div>
            
            
            <div class="fatline"></div>
            <div class="bookmarkSpace" id="EditTicketCustomFieldBookmark"></div>
            <div id="EditTicketCustomFieldBlock">
                <p style="font-style: italic; font-size: 17px;">EditTicketCustomField</p>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Parameters</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>True</td>
                        <td>The ID of the ticket of which you want the assigned assets. You receive the ID when creating the ticket.</td>
                    </tr>
                     <tr>
                        <td>CustomFieldName</td>
                        <td>String</td>
                        <td>True</td>
                        <td>The name of the custom field you want to fill in or edit.</td>
                    </tr>
                     <tr>
                        <td>CustomFieldValue</td>
                        <td>String</td>
                        <td>False*</td>
                        <td>The value of the custom field you want to fill in or edit.</td>
                    </tr>
                    <tr>
                        <td>CustomFieldValues</td>
                        <td>String</td>
                        <td>False*</td>
                        <td>The values of the custom field you want to fill in or edit. Values must be comma seperated.</td>
                    </tr>
                    <tr>
                        <td>CustomFieldJSON</td>
                        <td>String</td>
                        <td>False*</td>
                        <td>The key value pair of the custom field you want to fill in or edit. Must be in valid JSON-format. Should contain only one key value pair. Note: If sent via querystring, the JSON-object must be URL-encoded.</td>
                    </tr>
                     <tr>
                         <td colspan="4" class="note">
                           *The following combinations are possible: <br /><br />CustomFieldName and CustomFieldValue(s)<br />CustomFieldJSON
                        </td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Return Values</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>The ticket ID of the requested assets.</td>
                    </tr>
                    <tr>
                        <td>CustomFieldName</td>
                        <td>String</td>
                        <td>The name of the custom field you filled in or edited.</td>
                    </tr>
                    <tr>
                        <td>CustomFieldValue</td>
                        <td>String</td>
                        <td>The value of the custom field you filled in or edited.</td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Example 1</span>
                <div style="margin: 10px 0;">
                    <span style="padding:4px;display: block;font-weight: bold;">Request URL</span>
                    <div class="apiUrlRow" style="margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap">
                        <span style="padding:4px;display: block;font-size: 14px;font-style: italic;">
                            http://YourServerName:81/api.aspx?<span class="blue">Action</span>=EditTicketCustomField&<span class="blue">Key</span>=123456789&<span class="blue">TicketID</span>=1&<span class="blue">CustomFieldName</span>=customFieldTextBox&<span class="blue">CustomFieldValue</span>=textvalue
                        </span>
                    </div>
                    

                    <span style="padding:4px;display: block;font-weight: bold;">Output JSON</span>
                    <div>
                        <textarea class="example">{
	"Success": true,
	"Message": "The creation was successful.",
	"TicketID": 1,
	"CustomFieldName": "customFieldTextBox",
	"CustomFieldValue": "textvalue"
}</textarea>
                    </div>
                </div>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Example 2</span>
                <div style="margin: 10px 0;">
                    <span style="padding:4px;display: block;font-weight: bold;">Request URL</span>
                    <div class="apiUrlRow" style="margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap">
                        <span style="padding:4px;display: block;font-size: 14px;font-style: italic;">
                            http://YourServerName:81/api.aspx?<span class="blue">Action</span>=EditTicketCustomField&<span class="blue">Key</span>=123456789&<span class="blue">TicketID</span>=1&<span class="blue">CustomFieldName</span>=customFieldMultiSelect&<span class="blue">CustomFieldValues</span>=e,f,g,h
                        </span>
                    </div>
                    <span style="padding:4px;display: block;font-weight: bold;">Output JSON</span>
                    <div>
                        <textarea class="example">{
	"Success": true,
	"Message": "The creation was successful.",
	"TicketID": 15,
	"CustomFieldName": "customFieldMultiSelect",
	"CustomFieldValues": "e,f,g,h"
}</textarea>
                    </div>
                </div>
                 <span style="font-size: large; margin: 10px 0; display: inline-block;">Example 3</span>
                <div style="margin: 10px 0;">     
                     <div>
                        <span style="padding:4px;display: block;font-weight: bold;">JSON-object (CustomFieldJSON). <br /></span>
                        <textarea class="example">{
	"name": "customFieldMultiSelect",
	"values":
	[
		"e",
		"f",
		"g",
		"h"
	]
}</textarea>
                        
                        <span style="padding:4px;display: block;font-weight: bold;">Request URL</span>
                    <div class="apiUrlRow" style="margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap">
                        <span style="padding:4px;display: block;font-size: 14px;font-style: italic;">
                            http://YourServerName:81/api.aspx?<span class="blue">Action</span>=EditTicketCustomField&<span class="blue">Key</span>=123456789&<span class="blue">TicketID</span>=15&<span class="blue">CustomFieldJSON</span>=%7B%0A%20%20%20%20%22name%22%3A%20%22customFieldMultiSelect%22%2C%0A%20%20%20%20%22values%22%3A%20%5B%0A%20%20%20%20%20%20%20%20%22e%22%2C%0A%20%20%20%20%20%20%20%20%22f%22%2C%0A%20%20%20%20%20%20%20%20%22g%22%2C%0A%20%20%20%20%20%20%20%20%22h%22%0A%20%20%20%20%5D%0A%7D
                        </span>
                    </div>
                    

                        <span style="padding:4px;display: block;font-weight: bold;">Output JSON</span>
                        <textarea class="example">{
	"Success": true,
	"Message": "The creation was successful.",
	"TicketID": 15,
	"CustomFieldName": "customFieldMultiSelect",
	"CustomFieldValues": "e,f,g,h"
}</textarea>
                    </div>
                </div>
            </div>
             <div class="fatline"></div>
            <div class="bookmarkSpace" id="DeleteTicketCustomFieldBookmark"></div>
            <div id="DeleteTicketCustomFieldBlock">
                <p style="font-style: italic; font-size: 17px;">DeleteTicketCustomField</p>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Parameters</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Parameter</th>
                            <th>Type</th>
                            <th>Required</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>True</td>
                        <td>The ID of the ticket of which you want the assigned assets. You receive the ID when creating the ticket.</td>
                    </tr>
                     <tr>
                        <td>CustomFieldName</td>
                        <td>String</td>
                        <td>True</td>
                        <td>The name of the custom field you want to fill in or edit.</td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Return Values</span>
                <table class="oddBackgroundTbl" style="margin: 10px 0;">
                    <thead>
                        <tr style="text-align: left;">
                            <th>Return Value</th>
                            <th>Type</th>
                            <th>Description</th>
                        </tr>
                    </thead>
                    <tr>
                        <td>Success</td>
                        <td>Boolean</td>
                        <td>Is the action executed successful or not.</td>
                    </tr>
                    <tr>
                        <td>Message</td>
                        <td>String</td>
                        <td>A message depending on the success of execution. When execution fails this will contain an errormessage.</td>
                    </tr>
                    <tr>
                        <td>TicketID</td>
                        <td>Int</td>
                        <td>The ticket ID of the requested assets.</td>
                    </tr>
                    <tr>
                        <td>CustomFieldName</td>
                        <td>String</td>
                        <td>The name of the custom field of which you want to delete the value.</td>
                    </tr>
                </table>
                <span style="font-size: large; margin: 10px 0; display: inline-block;">Example</span>
                <div style="margin: 10px 0;">
                    <span style="padding:4px;display: block;font-weight: bold;">Request URL</span>
                    <div class="apiUrlRow" style="margin: 8px 0;padding:6px;overflow: auto;white-space: nowrap">
                        <span style="padding:4px;display: block;font-size: 14px;font-style: italic;">
                            http://YourServerName:81/api.aspx?<span class="blue">Action</span>=DeleteTicketCustomField&<span class="blue">Key</span>=123456789&<span class="blue">TicketID</span>=1&<span class="blue">CustomFieldName</span>=customFieldTextBox
                        </span>
                    </div>
                    <span style="padding:4px;display: block;font-weight: bold;">Output JSON</span>
                    <div>
                        <textarea class="example">{
	"Success": true,
	"Message": "The deletion was successful.",
	"TicketID": 15,
	"CustomFieldName": "customFieldTextBox"
}</textarea>
                    </div>
                </div>
            </div>
    </div>
    </div>
</asp:Content>
