using System;
using System.Collections.Generic;
using System.Web;
using Newtonsoft.Json;

namespace LS.CF
{
    /// <summary>The relation types' actions (configuration/RelationalMapping/RelationalMappingActions.aspx), posted by the config table script:
    /// action=addrelationtype (the popup form: name, reversename, icon10, icon16) adds a type and answers its row;
    /// action=relationtypestable edits one cell of a row; action=removerelationtype deletes a type.
    /// Built-in (Standard) and cloud-backed (CloudId) types are not changed.</summary>
    public static class RelationalMappingActions
    {
        private static readonly Dictionary<string, string> Columns = new Dictionary<string, string>
        {
            ["RelationTypename"] = "Name", ["RelationTypenameReverse"] = "ReverseName", ["RelationTypeIcon10"] = "Icon10", ["RelationTypeIcon16"] = "Icon16"
        };

        public static void Load(object sender, EventArgs e)
        {
            var request = HttpContext.Current.Request;
            if (request.HttpMethod != "POST") return;
            string answer;
            switch (request["action"])
            {
                case "addrelationtype":
                    var id = Convert.ToInt32(DB.ExecuteScalar("SELECT IFNULL(MAX(RelationTypeID), 0) + 1 FROM tsysAssetRelationTypes"));
                    DB.ExecuteNonQuery("INSERT INTO tsysAssetRelationTypes (RelationTypeID, Name, ReverseName, Icon10, Icon16) VALUES (@id, @name, @reverse, @icon10, @icon16)",
                        DB.NewDBParameter("@id", id), DB.NewDBParameter("@name", request.Form["name"] ?? ""), DB.NewDBParameter("@reverse", request.Form["reversename"]),
                        DB.NewDBParameter("@icon10", request.Form["icon10"]), DB.NewDBParameter("@icon16", request.Form["icon16"]));
                    answer = JsonConvert.SerializeObject(new Dictionary<string, object>
                    {
                        ["RelationType"] = id, ["RelationTypename"] = request.Form["name"] ?? "", ["RelationTypenameReverse"] = request.Form["reversename"],
                        ["RelationTypeIcon10"] = request.Form["icon10"], ["RelationTypeIcon16"] = request.Form["icon16"]
                    });
                    break;
                case "relationtypestable":
                    answer = Locked(request.Form["RelationType"]) ?? Edit(request);
                    break;
                case "removerelationtype":
                    answer = Locked(request.Form["RelationType"]);
                    if (answer == null)
                    {
                        DB.ExecuteNonQuery("DELETE FROM tsysAssetRelationTypes WHERE RelationTypeID = @id", DB.NewDBParameter("@id", int.Parse(request.Form["RelationType"])));
                        answer = JsonConvert.SerializeObject(new { Error = false });
                    }
                    break;
                default:
                    return;
            }
            var response = HttpContext.Current.Response;
            response.Clear();
            response.Write(answer);
            response.End();
        }

        /// <summary>The error answer when the type is built in or comes from the cloud, else null.</summary>
        private static string Locked(string relationType)
        {
            var row = DB.ExecuteDataset("SELECT Standard, CloudId FROM tsysAssetRelationTypes WHERE RelationTypeID = @id", DB.NewDBParameter("@id", int.Parse(relationType)));
            if (row.Rows.Count == 0) return JsonConvert.SerializeObject(new { Error = true, Emsg = "This relation type does not exist." });
            var locked = Convert.ToBoolean(row.Rows[0]["Standard"]) || !string.IsNullOrEmpty(row.Rows[0]["CloudId"] as string);
            return locked ? JsonConvert.SerializeObject(new { Error = true, Emsg = "Built-in relation types cannot be changed." }) : null;
        }

        /// <summary>Stores the edited cell (the one whose value differs from originalvalue) and answers its new text (the editor shows it in the cell).</summary>
        private static string Edit(HttpRequest request)
        {
            foreach (var column in Columns)
            {
                var value = request.Form[column.Key];
                if (value == null || value == request.Form["originalvalue"]) continue;
                DB.ExecuteNonQuery("UPDATE tsysAssetRelationTypes SET " + column.Value + " = @value WHERE RelationTypeID = @id",
                    DB.NewDBParameter("@value", HttpUtility.HtmlDecode(value)), DB.NewDBParameter("@id", int.Parse(request.Form["RelationType"])));
                return value;
            }
            return "";
        }
    }
}
