<asp:Content ID="Content1" ContentPlaceHolderID="MainContent" Runat="Server">
    <asp:CompareValidator runat="server" id="intvalid"  ErrorMessage="Only positive 32bit integers allowed." type="integer"  
    ControlToValidate="orderindex" ValueToCompare="2147483647" Operator="LessThanEqual" />
    <form id="frmchangetypes" runat="server" method="post" enctype="multipart/form-data" class="frmConfigPopup" >     
        <%
            DataTable ticketTypes = DB.ExecuteDataset(@"SELECT tickettypeid, typename, icon, checked FROM 
                                                (SELECT tickettypeid, typename, icon, 0 AS checked
                                                FROM htbltickettypes WHERE (tickettypeid NOT IN (SELECT tickettypeid FROM htbltickettypeteams))
                                                UNION
                                                SELECT htbltickettypes_1.tickettypeid, htbltickettypes_1.typename, htbltickettypes_1.icon, 1 AS checked
                                                FROM htbltickettypes AS htbltickettypes_1 INNER JOIN
                                                htbltickettypeteams AS htbltickettypeteams_1 ON htbltickettypes_1.tickettypeid = htbltickettypeteams_1.tickettypeid
                                                WHERE     (htbltickettypeteams_1.teamid = @p1)) AS P
                                            ORDER BY typename", DB.NewDBParameter("@p1", Request["id"]));
        %> 
        <p>Select ticket types:</p>
        <table id="ttypes" style="display: block; margin-left: 120px; max-height: 250px; overflow-y: auto; margin-top: -32px;">
            <% foreach (DataRow ticketType in ticketTypes.Rows)
               { %>
                <tr>
                    <td><input type="checkbox" <% if (ticketType["checked"].ToString() == "1") { %>checked="checked"<% } %> id="type<%: ticketType["tickettypeid"] %>" data-tid="<%: ticketType["tickettypeid"] %>"/></td>
                    <td><label for="type<%: ticketType["tickettypeid"] %>"><img alt="" src="<%= General.PathPrefix() %>helpdesk/icons/<%= HttpUtility.UrlEncode(ticketType["icon"].ToString()) %>" align="absbottom" width="16" height="16"/>&nbsp;<span><%: ticketType["typename"] %></span></label></td>
                </tr>  
            <% } %>
        </table>
        <input type="hidden" ID="typeids" name="typeids"/>
    </form>   
    <form id="addtickettype" runat="server" method="post" enctype="multipart/form-data" class="frmConfigPopup" >     
        <table cellpadding="2" style="font-family:Arial, Helvetica, sans-serif;font-size:12px">
            <tr>
                <td>Name:</td>
                <td><input type="text" ID="typename" name="typename" class="required stylish nospecialsigns" style="width: 220px;"/></td>
            </tr>
            <tr>
                <td>Default agent:</td>
                <td>
                    <%
                        DataTable agents = DB.ExecuteDataset(@"SELECT htblagents.agentid, htblusers.name 
                                                            FROM htblagents INNER JOIN htblusers ON htblagents.userid = htblusers.userid 
                                                            WHERE (htblagents.active = 1) AND htblusers.userid > 0
                                            ORDER BY name ASC");
                    %>
                    <select name="defagent" title="defagent" id="defagent">
                        <option value="0">None selected...</option>
                        <% foreach (DataRow agent in agents.Rows)
                           { %>
                            <option value="<%: agent["agentid"] %>"><%: agent["name"] %></option>
                        <% } %>
                    </select>
                </td>
            </tr>
            <tr>
                <td>Icon:</td>
                <td>
                    <select name="icon" title="icon" id="icon">
                        <% foreach (string item in icons)
                                    Response.Write("<option style=\"background-image: url(" + General.PathPrefix() + "helpdesk/icons/" + item + "); background-repeat: no-repeat; background-position-y: center; padding-left: 20px;\" value=\"" + HttpUtility.HtmlEncode(item) + "\">" + HttpUtility.HtmlEncode(item) + "</option>"); %>
                    </select>
                </td>
            </tr>
            <tr>
                <td>Agent team:</td>
                <td>
                    <% DataTable teams = DB.ExecuteDataset("SELECT teamid, teamname, color FROM htblteams ORDER BY teamname"); %>
                    <select id="defteam" name="defteam">
                        <% foreach (DataRow team in teams.Rows)
                           { %>
                            <option value="<%: team["teamid"] %>" style="color: <%: team["color"] %>;"><%: team["teamname"] %></option>
                        <% } %>
                    </select>
                </td>
            </tr>
            <tr>
                <td>Default note type:</td>
                <td><select name="defnotetype" id="defnotetype">
                    <option value="1">Public reply</option>
                    <option value="2">Internal note</option>
                </select></td>
            </tr>
            <tr>
                <td>Ticket description:</td>
                <td>
                    <select id="initialdescription" name="initialdescription">
                        <option value="1">Required</option>
                        <option value="2" selected="selected">Optional</option>
                        <option value="3">Invisible</option>
                    </select>
                </td>
            </tr>
            <tr>
                <td>Extra new ticket options:</td>
                <td>
                    <select id="extraticketoptions" name="extraticketoptions">
                        <option value="1">Visible</option>
                        <option value="2">Only for agents</option>
                        <option value="3">Invisible</option>
                    </select>
                </td>
            </tr>
            <tr>
                <td><label for="addccusers">User may add cc users:</label></td>
                <td><input type="checkbox" id="addccusers" name="addccusers"/></td>
            </tr>
            <tr>
                <td><label for="initialpriority">User sets initial priority:</label></td>
                <td><input type="checkbox" id="initialpriority" name="initialpriority"/></td>
            </tr>
            <tr>
                <td><label for="ignoredefaultstate">Ignore default state:</label></td>
                <td><input type="checkbox" id="ignoredefaultstate" name="ignoredefaultstate"/></td>
            </tr>
            <tr>
                <td><label for="timeworked">Worktime tracking:</label></td>
                <td><input type="checkbox" id="timeworked" name="timeworked"/></td>
            </tr>
        </table>
    </form>
    <form id="Form1" runat="server" method="post" enctype="multipart/form-data" class="frmConfigPopup" >     
        <table cellpadding="2" style="font-family:Arial, Helvetica, sans-serif;font-size:12px">
            <tr>
                <td>Name:</td>
                <td><input type="text" ID="statename" name="statename" class="required"/></td>
            </tr>
            <tr>
                <td>Description:</td>
                <td><input type="text" ID="description" name="description"/></td>
            </tr>
            <tr>
                <td>Color:</td>
                <td><input type="text" id="colorSelect2" style="background-color: #000000; color: #000000; width: 50px; cursor: pointer;"/></td>
            </tr>
            <tr>
                <td><label for="trackaswork">Track as work:</label></td>
                <td><input type="checkbox" id="trackaswork" name="trackaswork"/></td>
            </tr>
        </table>
        <input type="hidden" ID="color" name="color" value="#000000"/>
    </form>
    <form id="Form2" runat="server" method="post" enctype="multipart/form-data" class="frmConfigPopup" >     
        <table cellpadding="2" style="font-family:Arial, Helvetica, sans-serif;font-size:12px">
            <tr>
                <td>Name:</td>
                <td><input type="text" ID="priority" name="priority" class="required"/></td>
            </tr>
            <tr>
                <td>Color:</td>
                <td><input type="text" id="colorSelect3" style="background-color: #000000; color: #000000; width: 50px; cursor: pointer;"/></td>
            </tr>
        </table>
        <input type="hidden" ID="color" name="color" value="#000000"/>
    </form>
    <form id="Form3" runat="server" method="post" enctype="multipart/form-data" class="frmConfigPopup" >     
        <table cellpadding="2" style="font-family:Arial, Helvetica, sans-serif; font-size: 12px; table-layout: fixed;">
            <tr>
                <td>Name:</td>
                <td><input type="text" ID="name" name="name" class="required"/></td>
            </tr>
            <tr>
                <td>Info:</td>
                <td><textarea ID="labeltext" name="labeltext" class="nospecialsigns" style="width: 160px;"></textarea></td>
            </tr>
            <tr>
                <td>Type:</td>
                <td>
                    <select id="fieldType" title="type" name="type" style="font-size:11px;">
                        <% 
                            DataTable customFieldTypes = LS.Controllers.Helpdesk.HDCustomFieldController.LoadCustomFieldTypes();
                            foreach(DataRow customFieldType in customFieldTypes.Rows)
                            {
                                Response.Write("<option value=\""+HttpUtility.HtmlEncode(customFieldType["typeid"])+"\">"+HttpUtility.HtmlEncode(customFieldType["typename"])+"</option>");
                            }
                        %>
                    </select>
                </td>
            </tr>
            <tr class="addcustomvalues">
                <td>Values:</td>
                <td>&nbsp;</td>
            </tr>  
            <tr>
                <td>&nbsp;</td>
                <td>
                    <table id="valuestable" style="width: 100%; margin: 0px; padding: 0px;">      
                        <% for (int i = 1; i < 6; i++)
                            {
                                Response.Write(@"<tr class=""addcustomvalues"">
                                    <td><div class=""customfieldcolorselects"" style=""margin-top: -6px;float:right;"">
                                    <input type=""hidden"" class=""colors"" id=""color" + i + @""" name=""color" + i + @"""/><input type=""hidden"" class=""colors2"" id=""color2" + i + @""" name=""color2" + i + @"""/>
                                    <img alt="""" width=""16"" height=""16"" src=""" + General.PathPrefix() + @"images/dynamic/FFFFFF.png""/>
                                    </div>
                                </td>
                                    <td>
                                        <input style=""width: 160px;"" class=""nospecialsigns"" type=""text"" ID=""Text1"" name=""val" + i + @"""/>
                                    </td>
                                </tr> 
                            ");
                            }
                        %>
                    </table>
                </td>
            </tr>   
            <tr>
                <td>&nbsp;</td>
                <td><a style="margin-left: 3px;" href="#" id="addvaluefield" class="btn" title="add value field"><img src="<%= General.PathPrefix() %>images/plus.png" alt="add value field" width="10" height="10"/></a></td>
            </tr>
        </table>
        <textarea id="Textarea1" name="delimitedfieldinput" style="display: none;"></textarea>
        <input type="hidden" id="nroffields" name="nroffields" value="5"/>
    </form>
    <form id="typefieldform" runat="server" method="POST" style="width: 1000px;height: 750px">
        <%
            DataTable notInUseFields = DB.ExecuteDataset(@"SELECT * FROM htblcustomfields
            WHERE fieldid NOT IN (SELECT fieldid FROM htbltickettypecustomfield WHERE tickettypeid = @typeid)
            ORDER BY name", DB.NewDBParameter("@typeid", Request["id"]));     
            DataTable savedFields = DB.ExecuteDataset(@"SELECT * FROM htblcustomfields
            JOIN htbltickettypecustomfield ON htbltickettypecustomfield.fieldid = htblcustomfields.fieldid 
	        LEFT JOIN htblcustomfieldvaluelinks ON htblcustomfieldvaluelinks.fieldid = htbltickettypecustomfield.tickettypecustomfieldid
	        WHERE tickettypeid = @typeid
            ORDER BY orderindex", DB.NewDBParameter("@typeid", Request["id"]));
            %>

        <table>
            <tr><td style="text-align: center;font-size: 18px;color: rgb(92, 92, 92);">Available</td><td style="text-align: center;font-size: 18px;color: rgb(92, 92, 92);">Selected <img src="<%=General.PathPrefix() %>images/collapse_all.png" id="collapseAll" style="float: right"/></td></tr>
            <tr>
                <td style="vertical-align: top;">
                <div id="customFieldList" style="display: inline-block; width: 250px;  height: 700px;max-height: 700px;vertical-align: top;border-radius: 3px;overflow-y: auto;overflow-x: hidden;">
                    <% foreach (DataRow dr in notInUseFields.Rows)
                        {
                            Response.Write(@"<div class=""draggable drag"" data-id=""custom_" + HttpUtility.HtmlEncode(dr["fieldid"])+ @""" style="""">
                        <div class=""titleBar""><img src=""" + General.PathPrefix() + @"images/drag.png"" width=""13"" height=""13"" class=""moveImg"" title=""Drag me"" style=""margin-right: 5px;""/>" + HttpUtility.HtmlEncode(dr["name"]) + "<span style='font-size: 10px;color: rgb(168, 168, 168);margin-left:5px;'>(" + HttpUtility.HtmlEncode(((LS.Enums.CustomFieldType)(int)dr["type"])
                        .GetDescription()) + @")</span></div>
                        <div class=""fieldContent""></div>
                    </div>");
                        }

                        if (notInUseFields.Rows.Count == 0)
                        {
                          Response.Write(@"<div style=""text-align: center; margin-top: 10px"">No custom fields to be selected.</div>");
                        } %>
                </div>
            </td>
            <td style="vertical-align: top;">
                <div style="width: 700px; overflow-y: auto" id="dropbox">
                    <div class="upper" style="height: 25px;text-align: center;"><img src="<%= General.PathPrefix() %>images/triangle_up.png"/></div>
                    <div style="width: 700px; overflow-y: auto">
                        <div class="droppable" id="savedFields" style="  width: 100%;display: inline-block;width: 700px;  height: 650px;max-height: 650px;vertical-align: top;border-radius: 3px;background-repeat: no-repeat;background-position: center;overflow-y: auto;background-image: url('<%= General.PathPrefix() %>images/big_plus.png');border-radius: 3px">
                            <% foreach (DataRow row in savedFields.AsEnumerable().Where(row => !((bool)row["linked"])).ToList())
                                {
                                    renderCustomField(row);
                                }
                              %>
                        </div> 
                    </div>
                    
                    <div class="lower" style="height: 25px;text-align: center;"><img src="<%= General.PathPrefix() %>images/triangle_down.png"/></div>
                </div>
            </td>
        </tr>
        </table>
        <input type="hidden" name="fieldsJSON" id="fieldsHidden"/>
        <div class="helper"></div>
    </form>
    <form id="frmchangetemplatetext" runat="server" method="post" enctype="multipart/form-data" class="frmConfigPopup" >     
        <table cellpadding="2" style="font-family:Arial, Helvetica, sans-serif;font-size:12px">
            <tr>
                <td>Subject:</td>
                <td><input type="text" style="width: 400px;" ID="subject" name="subject" class="required stylish nospecialsigns"/></td>
            </tr>
            <tr>
                <td>Plain text:</td>
                <td><textarea style="width: 400px; height: 94px;" ID="plaintext" name="plaintext" class="stylish nospecialsigns"></textarea>
                <div style="width: 400px;" id="textlength"></div></td>
            </tr>
            <tr>
                <td>Rich text:</td>
                <td><textarea style="width: 400px; height: 300px;" ID="richtext" name="richtext" class="stylish nospecialsigns"></textarea></td>
            </tr>
        </table>
    </form>
</asp:Content>
