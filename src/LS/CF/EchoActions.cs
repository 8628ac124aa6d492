// The agent (LsAgent) group actions (Scanning/Echo/EchoActions.aspx, 080) and the group's agent list (EchoAssets.aspx): the
// forms a GET renders (GroupInfo, GroupAssets, AddGroup, AddGroupUrls, DeleteGroup, MoveToGroup) get their view model here;
// a POST changes the groups the scanning service reads (tblEchoGroups: name, enabled, exclusive, performance scanning, scanning
// server update, auto-update, schedule; tblEchoGroupUrls: the extra scanning servers in order) or the agents (tblEchoAssets: enabled,
// removed, moved to another group) or the relay (tblEchoRelayConfig: on/off, its scanning server, the validation and override the
// service's relay job takes up) and answers {Error, Emsg, AddedRows}; the page is then not rendered after the answer.
// The groups page locks its controls without a licence; the posts are not licence-checked, as the other scanning actions' are not.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Exceptions;
using LS.Models.ViewModels;
using LS.WS.Exclude;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LS.CF
{
    public class EchoActions
    {
        private readonly LsAgentRepository _agents;

        public EchoActions(LsAgentController lsAgentController, ScanServerController scanServerController) => _agents = lsAgentController.Repository;

        public JsReturnObject Load(HttpContext context, bool isPostBack, EchoViewModel viewModel)
        {
            var request = context.Request;
            var action = request["action"] ?? "";
            if (request.HttpMethod != "POST")
            {
                LoadForm(request, action, viewModel);
                return null;
            }
            General.ValidateCsrf();
            General.ThrowIfMigratingToNetworkDiscovery();
            if (context.Handler is Page page) page.Visible = false;   // the answer is the whole response
            var json = new JsReturnObject();
            switch (action)
            {
                case "AddGroup":
                    var name = (request.Form["echogroupname"] ?? "").Trim();
                    if (name.Length == 0) throw new CustomException("Please enter a group name.");
                    General.CheckForSpecialSigns(name);
                    if (_agents.GroupNameExists(name)) throw new CustomException("A group with this name already exists.");
                    var groupId = Guid.NewGuid();
                    _agents.AddGroup(groupId, name, _agents.GetGroups().FirstOrDefault(g => g.Default)?.ServerName ?? General.GetScanServer());
                    json.AddedRows.Add(new object[] { groupId.ToString(), HttpUtility.HtmlEncode(name) });
                    break;
                case "Tblechogroups":   // a group's name edited in the groups' table (value; the row's groupid), answered as the cell's text
                    var renamed = Group(request.Form["groupid"]);
                    var newName = (request.Form["value"] ?? "").Trim();
                    if (newName.Length == 0) throw new CustomException("Please enter a group name.");
                    General.CheckForSpecialSigns(newName);
                    if (!string.Equals(newName, renamed.Name, StringComparison.OrdinalIgnoreCase) && _agents.GroupNameExists(newName))
                        throw new CustomException("A group with this name already exists.");
                    _agents.SetGroupValue(renamed.LsAgentGroupID, "Name", newName);
                    json.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(newName) });
                    break;
                case "CHKTblechogroups":   // the table's auto-update box: its own click posts ToggleAutoUpdate, which saves it
                    break;
                case "DeleteGroup":
                    return DeleteGroup(context, Group(request["groupid"]), request.Form["newgroupid"]);
                case "EnableGroup":
                    _agents.SetGroupValue(Group(request["groupId"]).LsAgentGroupID, "Status", (int)(IsOn(request["enabled"]) ? LsAgentGroupState.Enabled : LsAgentGroupState.Disabled));
                    break;
                case "ToggleAllGroups":
                    _agents.SetGroupValue(null, "Status", (int)(IsOn(request["enabled"]) ? LsAgentGroupState.Enabled : LsAgentGroupState.Disabled));
                    break;
                case "ChangeGroupSchedule":
                    var scheduleId = int.TryParse(request["scheduleId"], out var s) && s > 0 ? s : (int?)null;
                    if (scheduleId != null && Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysDeploymentSchedules WHERE ScheduleID = @id", DB.NewDBParameter("@id", scheduleId))) == 0)
                        throw new CustomException("The schedule does not exist.");
                    _agents.SetGroupValue(Group(request["groupId"]).LsAgentGroupID, "ScheduleID", scheduleId);
                    break;
                case "ChangeGroupExclusivity":
                    _agents.SetGroupValue(Group(request["groupId"]).LsAgentGroupID, "IsExclusive", IsOn(request["enabled"]));
                    break;
                case "ChangeGroupPerformanceScanningAllowed":
                    _agents.SetGroupValue(Group(request["groupId"]).LsAgentGroupID, "AllowPerformanceScanning", IsOn(request["allowed"]));
                    break;
                case "ToggleLsAgentScanserverUpdate":
                    _agents.SetGroupValue(Group(request["groupId"]).LsAgentGroupID, "ScanserverUpdate", IsOn(request["enabled"]));
                    break;
                case "ToggleAutoUpdate":
                    _agents.SetGroupValue(Group(request["groupId"]).LsAgentGroupID, "AutoUpdate", IsOn(request["enabled"]));
                    break;
                case "ToggleAllAutoUpdates":
                    _agents.SetGroupValue(null, "AutoUpdate", IsOn(request["enabled"]));
                    break;
                case "EnableAssets":
                    var state = request["rel"] == "1" ? LsAgentAssetState.Enabled : request["rel"] == "2" ? LsAgentAssetState.Disabled
                        : throw new CustomException("Unknown state.");
                    _agents.SetAgentStatus(Agents(request.Form["echoAssetIds"]), state);
                    break;
                case "DeleteAssets":
                    _agents.DeleteAgents(Agents(request.Form["echoAssetIds"]));
                    break;
                case "MoveToGroup":
                    var target = Group(request.Form["targetGroupId"]);
                    _agents.MoveAgents(Agents(AssetIds(request.Form["AssetIDS"])), target.LsAgentGroupID);
                    break;
                case "AddGroupUrls":
                    var group = Group(request["groupId"]);
                    var servers = General.GetScanServers().Rows.Cast<System.Data.DataRow>().Select(r => r["Servername"].ToString()).ToList();
                    foreach (var server in (request.Form["selectedexistingurls"] ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        if (!servers.Contains(server, StringComparer.OrdinalIgnoreCase)) throw new CustomException("Unknown scanning server: " + HttpUtility.HtmlEncode(server));
                        if (group.Urls.Any(u => string.Equals(u.ServerName, server, StringComparison.OrdinalIgnoreCase))) continue;
                        _agents.AddGroupUrl(group.LsAgentGroupID, server);
                        json.AddedRows.Add(new object[] { HttpUtility.HtmlEncode(server), HttpUtility.HtmlEncode(server) });
                    }
                    break;
                case "DeleteGroupUrl":
                    var urlGroup = Group(request["groupid"]);
                    if (string.Equals(urlGroup.ServerName, request["echoUrlID"], StringComparison.OrdinalIgnoreCase))
                        throw new CustomException("The group's own scanning server can't be removed.");
                    _agents.DeleteGroupUrl(urlGroup.LsAgentGroupID, request["echoUrlID"] ?? "");
                    break;
                case "ChangeUrlOrder":
                    var orderGroup = Group(request.Form["groupId"]);
                    foreach (var sorting in JObject.Parse(request.Form["sortings"] ?? "{}").Properties())
                        _agents.SetGroupUrlOrder(orderGroup.LsAgentGroupID, sorting.Name, (int)sorting.Value);
                    break;
                case "EnableRelay":
                    var relay = Relay();
                    var enable = IsOn(request["enabled"]);
                    // the scanning service's relay job takes the request up: it validates the key with the relay, or switches it off
                    DB.ExecuteNonQuery("UPDATE tblEchoRelayConfig SET Enabled = @on, RequestValidation = @on, RequestDisable = @off WHERE ServerName = @server",
                        DB.NewDBParameter("@on", enable), DB.NewDBParameter("@off", !enable), DB.NewDBParameter("@server", relay.ServerName));
                    break;
                case "ChangeRelayCommunicationServer":
                    var relayServer = General.GetScanServers().Rows.Cast<System.Data.DataRow>().Select(r => r["Servername"].ToString())
                        .FirstOrDefault(n => string.Equals(n, request["server"], StringComparison.OrdinalIgnoreCase)) ?? throw new CustomException("Unknown scanning server.");
                    DB.ExecuteNonQuery("UPDATE tblEchoRelayConfig SET ServerName = @server WHERE ServerName = @old",
                        DB.NewDBParameter("@server", relayServer), DB.NewDBParameter("@old", Relay().ServerName));
                    break;
                case "OverrideRelayAccess":
                    DB.ExecuteNonQuery("UPDATE tblEchoRelayConfig SET RequestOverride = 1 WHERE ServerName = @server", DB.NewDBParameter("@server", Relay().ServerName));
                    break;
                case "GetRelayStatus":
                    var status = Relay();
                    return Answer(context, new
                    {
                        Error = false, Emsg = "", ReturnValues = new
                        {
                            enabled = status.Enabled, requestValidation = status.RequestValidation, requestOverride = status.RequestOverride,
                            overrideAvailable = status.OverrideAvailable, relayErrorMessage = status.RelayErrorMessage, agentKey = status.AgentKey?.ToString(),
                        },
                    });
                default:
                    throw new CustomException("Unknown action.");
            }
            return json;
        }

        /// <summary>A page of the group's agents (?groupid=&amp;sort=&amp;order=&amp;page=).</summary>
        public void GetAssets(EchoViewModel viewModel, HttpContext context)
        {
            var request = context.Request;
            var group = Group(request["groupid"]);
            viewModel.Group = group;
            viewModel.Sort = int.TryParse(request["sort"], out var sort) && sort >= 1 && sort <= 6 ? sort : 2;
            viewModel.Order = request["order"] == "DESC" ? "DESC" : "ASC";
            viewModel.Page = int.TryParse(request["page"], out var page) && page > 0 ? page : 1;
            viewModel.Assets = _agents.GetAgents(group.LsAgentGroupID, viewModel.Sort, viewModel.Order, viewModel.Page, out var total);
            viewModel.TotalAssets = total;
        }

        private void LoadForm(HttpRequest request, string action, EchoViewModel viewModel)
        {
            viewModel.Groups = _agents.GetGroups();
            switch (action)
            {
                case "GroupInfo":
                case "GroupAssets":
                    viewModel.Group = Group(request["id"]);
                    viewModel.Schedules = DB.ExecuteDataset("SELECT ScheduleID, ScheduleName FROM tsysDeploymentSchedules ORDER BY ScheduleName");
                    viewModel.Scanservers = General.GetScanServers();
                    viewModel.MinVersion = _agents.GetMinVersion(viewModel.Group.LsAgentGroupID);
                    break;
                case "AddGroupUrls":
                    var group = Group(request["groupId"]);
                    viewModel.Urls = General.GetScanServers().Rows.Cast<System.Data.DataRow>().Select(r => r["Servername"].ToString())
                        .Where(server => group.Urls.All(u => !string.Equals(u.ServerName, server, StringComparison.OrdinalIgnoreCase)))
                        .Select(server => new Models.LsAgent.LsAgentGroupUrl { ServerName = server }).ToList();
                    break;
                case "DeleteGroup":
                    viewModel.Group = Group(request["groupid"]);
                    viewModel.GroupAssets = _agents.GetGroupAgentIds(viewModel.Group.LsAgentGroupID);
                    break;
            }
        }

        /// <summary>Deletes a group (not the default one); its agents move to the group picked (newgroupid). Answers the group they moved to
        /// and its number of agents as ReturnValues {groupid, assets}, which the groups page reads.</summary>
        private JsReturnObject DeleteGroup(HttpContext context, Models.LsAgent.LsAgentGroup group, string newGroupId)
        {
            if (group.Default) throw new CustomException("The default group can't be deleted.");
            var agents = _agents.GetGroupAgentIds(group.LsAgentGroupID);
            Models.LsAgent.LsAgentGroup target = null;
            if (agents.Count > 0)
            {
                if (string.IsNullOrEmpty(newGroupId)) throw new CustomException("Please select a replacement group for the LsAgent assets in this group.");
                target = Group(newGroupId);
                if (target.LsAgentGroupID == group.LsAgentGroupID) throw new CustomException("Please select another group.");
                _agents.MoveAgents(agents, target.LsAgentGroupID);
            }
            _agents.DeleteGroup(group.LsAgentGroupID);
            return Answer(context, new
            {
                Error = false, Emsg = "", ReturnValues = new Dictionary<string, object>
                {
                    ["groupid"] = target?.LsAgentGroupID.ToString() ?? "", ["assets"] = target == null ? 0 : target.NumberOfAssets + agents.Count,
                },
            });
        }

        /// <summary>An answer whose ReturnValues are plain values, as the groups and relay pages read them; the page then writes nothing.</summary>
        private static JsReturnObject Answer(HttpContext context, object answer)
        {
            context.Response.Clear();
            context.Response.Write(JsonConvert.SerializeObject(answer));
            return null;
        }

        private Models.LsAgent.LsAgentRelayConfig Relay() =>
            _agents.GetRelayConfig() ?? throw new CustomException("No relay configuration found: the scanning service makes it at its first start.");

        private Models.LsAgent.LsAgentGroup Group(string id) =>
            (Guid.TryParse(id, out var groupId) ? _agents.GetGroup(groupId) : null) ?? throw new CustomException("The group does not exist.");

        private List<string> Agents(string ids)
        {
            var list = (ids ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(i => i.Trim()).Where(i => Guid.TryParse(i, out _)).ToList();
            if (list.Count == 0) throw new CustomException("No assets were selected.");
            var existing = _agents.ExistingAgents(list);
            if (existing.Count == 0) throw new CustomException("The selected assets do not exist.");
            return existing;
        }

        /// <summary>The agents StandardDialog passes as AssetIDS: JSON of the comma-separated IDs (a string), a list or an object's keys.</summary>
        private static string AssetIds(string json)
        {
            if (string.IsNullOrEmpty(json)) return "";
            var token = JToken.Parse(json);
            return token is JObject o ? string.Join(",", o.Properties().Select(p => p.Name))
                : token is JArray a ? string.Join(",", a.Select(v => v.ToString())) : token.ToString();
        }

        private static bool IsOn(string value) => value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
    }
}
