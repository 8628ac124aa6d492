// The custom OID scanning actions (Scanning/CustomOidScanning/CustomOidScanningActions.aspx, 164): the view model of the add
// and edit forms, and the posts of the targets page: the form's save (AddTarget, EditTarget&tid=), delete one (DeleteTarget&tid=)
// or the checked ones (DeleteTargets, targets[]), switch a target on/off (TargetEnabled&tid=&enabled=) and its cleanup on
// rescan (TargetDeleteOnRescan&tid=&delete=). A post answers {Error, Emsg} and ends the response. The targets page locks its
// buttons without a licence (featureAllowed); the posts themselves are not licence-checked, as the performance targets' are not.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using LS.Controllers;
using LS.Exceptions;
using LS.Models.Oid;
using LS.Models.ViewModels.Oid;
using LS.WS.Exclude;

namespace LS.CF
{
    public class CustomOidScanningActions
    {
        private static readonly Regex OidPattern = new Regex(@"^\.?[0-9]+(\.[0-9]+)+$");
        private readonly OIDTargetController _controller = new OIDTargetController();

        public CustomOidScanningActionsViewModel Load(bool isPostBack)
        {
            User.Current().CheckRoleRedirect(Enums.Permission.EditSetting);
            var context = HttpContext.Current;
            var request = context.Request;
            var action = request["action"] ?? "";
            var model = new CustomOidScanningActionsViewModel
            {
                License = (License)CacheController.GetFromCache(Enums.CacheItem.License),
                MigrateToNetworkDiscovery = new ConfigController().GetIsMigratingToNetworkDiscovery(),
            };
            if (request.HttpMethod == "POST" && IsPost(action))
            {
                var json = new JsReturnObject();
                try
                {
                    General.ValidateCsrf();
                    General.ThrowIfMigratingToNetworkDiscovery();
                    Post(action, request);
                }
                catch (CustomException ex) { json.Error = true; json.Emsg = ex.Message; json.ErrorType = "known"; }
                context.Response.Clear();
                context.Response.ContentType = "text/plain"; // the page's dialogs and deletes parse it ($.parseJSON)
                context.Response.Write(json.GetJson());
                context.Response.End();
            }
            model.Types = _controller.GetOidTargetTypes();
            if (action == "AddTarget" || action == "EditTarget" || action == "ExportOIDs")
            {
                model.Manufacturers = _controller.GetScannedValues("Manufacturer");
                model.Models = _controller.GetScannedValues("Model");
            }
            if (action == "EditTarget" && int.TryParse(request["tid"], out var tid)) model.Target = _controller.GetOidTarget(tid);
            return model;
        }

        private static bool IsPost(string action) =>
            action == "AddTarget" || action == "EditTarget" || action == "DeleteTarget" || action == "DeleteTargets" || action == "TargetEnabled" || action == "TargetDeleteOnRescan";

        private void Post(string action, HttpRequest request)
        {
            switch (action)
            {
                case "AddTarget":
                case "EditTarget":
                    _controller.SaveOidTarget(ReadTarget(request, action == "EditTarget" ? TargetId(request) : 0));
                    break;
                case "DeleteTarget":
                    _controller.DeleteOidTarget(TargetId(request));
                    break;
                case "DeleteTargets":
                    var ids = (request.Form.GetValues("targets[]") ?? request.Form.GetValues("targets") ?? new string[0]).SelectMany(v => v.Split(','))
                        .Select(v => int.TryParse(v, out var n) ? n : 0).Where(n => n > 0).ToList();
                    if (ids.Count == 0) throw new CustomException("No targets selected.");
                    ids.ForEach(_controller.DeleteOidTarget);
                    break;
                case "TargetEnabled":
                    _controller.SetEnabled(TargetId(request), request["enabled"] == "1");
                    break;
                case "TargetDeleteOnRescan":
                    _controller.SetDeleteOnRescan(TargetId(request), request["delete"] == "1");
                    break;
            }
        }

        private int TargetId(HttpRequest request)
        {
            if (!int.TryParse(request["tid"], out var id) || _controller.GetOidTarget(id) == null) throw new CustomException("The target does not exist.");
            return id;
        }

        /// <summary>The add/edit form's post: its type, the target picked for it (the asset picker's hidden field for an asset, the
        /// type's list otherwise), manufacturer and model (not for an asset), the switches, description and the OID mappings rows.</summary>
        private OIDTarget ReadTarget(HttpRequest request, int targetId)
        {
            var form = request.Form;
            if (!int.TryParse(form["oidtargettype"], out var type) || _controller.GetOidTargetTypes().All(t => t.TargetTypeID != type))
                throw new CustomException("Unknown target type.");
            var value = (type == 1 ? form["selectedsnmpoidasset"] : form["typeselection"])?.Trim();
            if (string.IsNullOrEmpty(value)) throw new CustomException(type == 1 ? "Please select an asset." : "Please select a target.");
            var target = new OIDTarget
            {
                TargetID = targetId, TargetTypeID = type, Target = value,
                Manufacturer = type == 1 ? "" : (form["oidmanufacturer"] ?? "").Trim(), Model = type == 1 ? "" : (form["oidmodel"] ?? "").Trim(),
                Enabled = form["oidenabled"] != null, DeleteOnRescan = form["oiddeleteonrescan"] != null, Description = (form["oiddescription"] ?? "").Trim(),
            };
            int.TryParse(form["snmpoidmappingsteller"], out var rows);
            for (var i = 1; i <= rows; i++)
            {
                var oid = form["snmpoidmapping" + i]?.Trim();
                var label = (form["snmpoidlabel" + i] ?? "").Trim();
                if (oid == null || oid.Length == 0 && label.Length == 0) continue;   // a removed or empty row
                if (!OidPattern.IsMatch(oid)) throw new CustomException("'" + HttpUtility.HtmlEncode(oid) + "' is not a valid OID (numbers separated by dots, e.g. 1.3.6.1.2.1.1.5.0).");
                General.CheckForSpecialSigns(label);
                target.OidKeys.Add(new OIDKey { Label = label, Key = oid.TrimStart('.') });
            }
            if (target.OidKeys.Count == 0) throw new CustomException("Please add at least one OID mapping.");
            foreach (var text in new[] { target.Manufacturer, target.Model, target.Description }) General.CheckForSpecialSigns(text);
            return target;
        }
    }
}
