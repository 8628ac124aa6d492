// Helpdesk custom ticket fields (htblcustomfields), kept in the application cache (CacheItem.HDCustomFields).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Enums;
using LS.Models.Helpdesk;

namespace LS.Controllers.Helpdesk
{
    public static class HDCustomFieldController
    {
        public static Dictionary<int, HDCustomField> GetCachedCustomFields()
        {
            if (CacheController.GetFromCache(CacheItem.HDCustomFields) is Dictionary<int, HDCustomField> cached) return cached;
            var fields = new Dictionary<int, HDCustomField>();
            foreach (DataRow r in DB.ExecuteDataset("SELECT fieldid, name, type, data FROM htblcustomfields ORDER BY name").Rows)
            {
                var id = Convert.ToInt32(r["fieldid"]);
                fields[id] = new HDCustomField { FieldID = id, Name = r["name"].ToString(), Type = (CustomFieldType)Convert.ToInt32(r["type"]), Data = r["data"].ToString() };
            }
            CacheController.SetCacheItem(CacheItem.HDCustomFields, fields);
            return fields;
        }

        public static Dictionary<int, HDCustomField> GetClonedCachedCustomFields() => GetCachedCustomFields().ToDictionary(f => f.Key, f => f.Value);

        public static bool ExistsInCache(int fieldId) => GetCachedCustomFields().ContainsKey(fieldId);

        /// <summary>The fields of a ticket type (htbltickettypecustomfield), without values: field id → field.</summary>
        public static Dictionary<int, HDCustomField> GetCachedTypeCustomFields(int typeId) =>
            Fields("SELECT htblcustomfields.fieldid, htblcustomfields.name, htblcustomfields.type, '' AS data FROM htblcustomfields" +
                   " JOIN htbltickettypecustomfield ON htbltickettypecustomfield.fieldid = htblcustomfields.fieldid WHERE htbltickettypecustomfield.tickettypeid = @typeid" +
                   " ORDER BY htbltickettypecustomfield.tickettypecustomfieldid", DB.NewDBParameter("@typeid", typeId));

        /// <summary>The fields of a ticket's type with the ticket's values (htblticketcustomfield).</summary>
        public static Dictionary<int, HDCustomField> GetTicketCustomFields(int ticketId, int typeId) =>
            Fields("SELECT htblcustomfields.fieldid, htblcustomfields.name, htblcustomfields.type, IFNULL(htblticketcustomfield.data, '') AS data FROM htblcustomfields" +
                   " JOIN htbltickettypecustomfield ON htbltickettypecustomfield.fieldid = htblcustomfields.fieldid" +
                   " LEFT JOIN htblticketcustomfield ON htblticketcustomfield.fieldid = htblcustomfields.fieldid AND htblticketcustomfield.ticketid = @tid" +
                   " WHERE htbltickettypecustomfield.tickettypeid = @typeid ORDER BY htbltickettypecustomfield.tickettypecustomfieldid",
                DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@typeid", typeId));

        /// <summary>Fields a ticket holds values for that its type does not have (kept when the ticket's type changed).</summary>
        public static Dictionary<int, HDCustomField> GetIndependantCustomFields(int ticketId, int typeId) =>
            Fields("SELECT htblcustomfields.fieldid, htblcustomfields.name, htblcustomfields.type, htblticketcustomfield.data FROM htblcustomfields" +
                   " JOIN htblticketcustomfield ON htblticketcustomfield.fieldid = htblcustomfields.fieldid WHERE htblticketcustomfield.ticketid = @tid" +
                   " AND htblcustomfields.fieldid NOT IN (SELECT fieldid FROM htbltickettypecustomfield WHERE tickettypeid = @typeid) ORDER BY htblcustomfields.name",
                DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@typeid", typeId));

        private static Dictionary<int, HDCustomField> Fields(string sql, params System.Data.IDbDataParameter[] ps)
        {
            var fields = new Dictionary<int, HDCustomField>();
            foreach (DataRow r in DB.ExecuteDataset(sql, ps).Rows)
            {
                var id = Convert.ToInt32(r["fieldid"]);
                fields[id] = new HDCustomField { FieldID = id, Name = r["name"].ToString(), Type = (CustomFieldType)Convert.ToInt32(r["type"]), Data = r["data"].ToString() };
            }
            return fields;
        }

        /// <summary>Writes a field as a row of the ticket form's field table to the response, as the helpdesk master's script builds
        /// them (label, then its input c_{id} of class editfield with the field's type and value; read-only when
        /// <paramref name="readOnly"/>), and counts it in <paramref name="counter"/>.</summary>
        public static void RenderCustomField(HDCustomField field, int valueId, int typeId, bool readOnly, ref int counter, Dictionary<int, HDCustomField> fields, object options = null)
        {
            var e = new Func<string, string>(System.Web.HttpUtility.HtmlAttributeEncode);
            System.Web.HttpContext.Current.Response.Write("<tr class=\"customfield\"><td><label for=\"c_" + field.FieldID + "\">" + System.Web.HttpUtility.HtmlEncode(field.GetNameTranslation()) +
                ":</label></td><td colspan=\"4\"><input type=\"text\" class=\"editfield stylish\" data-type=\"" + (int)field.Type + "\" id=\"c_" + field.FieldID + "\" name=\"c_" + field.FieldID +
                "\" value=\"" + e(field.Data ?? "") + "\"" + (readOnly ? " readonly=\"readonly\"" : "") + "/></td></tr>");
            counter++;
        }
    }
}
