// The number widget (Widgets/Number.aspx): one number with a title and an icon, either the number of rows of a report
// (tsysreports) or, of an inventory table (tbl*), its number of rows or the sum, minimum or maximum of a numeric column.
// The settings are the widget's state; table and column names are taken only as the database lists them.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;
using LS.Enums;
using LS.Models.ViewModels.Widgets;

namespace LS.Widgets
{
    public static class Number
    {
        public static NumberViewModel Load(ref HtmlForm widgetForm)
        {
            var widget = (BaseControl)HttpContext.Current.Handler;
            var form = HttpContext.Current.Request.Form;
            widgetForm.Action = widget.FormAction;
            var model = new NumberViewModel();
            foreach (DataRow r in DB.ExecuteDataset("SELECT Reportquery, Reporttitle FROM tsysreports ORDER BY Reporttitle").Rows)
                model.Reports[Convert.ToString(r["Reportquery"])] = Convert.ToString(r["Reporttitle"]);
            model.Tables = Tables();

            string id = widget.TabControlID.ToString();
            if (widget.IsSaveState() && User.Current().IsInRole(Permission._WidgetColorControl))
            {
                widget.State = new XElement("state", new XElement("title", form["numbertitle" + id] ?? ""), new XElement("icon", form["numbericon" + id] ?? ""),
                    new XElement("isreport", form["isreport" + id] != "0"), new XElement("report", form["reportquery" + id] ?? ""),
                    new XElement("table", form["tablename" + id] ?? ""), new XElement("column", form["columnname" + id] ?? ""),
                    new XElement("agg", form["columnagg" + id] ?? ""));
                widget.SaveState();
            }
            else
                widget.LoadState();

            var s = widget.State;
            if (s == null) return model;
            if (!string.IsNullOrEmpty((string)s.Element("title"))) model.NumberTitle = (string)s.Element("title");
            model.Icon = (string)s.Element("icon") ?? "";
            model.IsReport = (bool?)s.Element("isreport") ?? true;
            model.ReportQuery = (string)s.Element("report") ?? "";
            model.TableName = (string)s.Element("table") ?? "";
            model.ColumnName = (string)s.Element("column") ?? "";
            if (Enum.TryParse((string)s.Element("agg"), out ColumnAggregationType agg) && Enum.IsDefined(typeof(ColumnAggregationType), agg)) model.ColumnAgg = agg;
            model.NumberValue = Value(model);
            return model;
        }

        /// <summary>The base tables named tbl* of the console's database.</summary>
        public static List<string> Tables() =>
            DB.ExecuteDataset("SELECT TABLE_NAME FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_TYPE = 'BASE TABLE' AND TABLE_NAME LIKE 'tbl%' ORDER BY TABLE_NAME")
                .Rows.Cast<DataRow>().Select(r => Convert.ToString(r[0])).ToList();

        /// <summary>The numeric columns of <paramref name="table"/> (none when it is not one of <see cref="Tables"/>).</summary>
        public static List<string> NumericColumns(string table) =>
            DB.ExecuteDataset("SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @table AND TABLE_NAME LIKE 'tbl%' " +
                              "AND DATA_TYPE IN ('tinyint', 'smallint', 'mediumint', 'int', 'bigint', 'decimal', 'float', 'double', 'bit') ORDER BY ORDINAL_POSITION",
                    DB.NewDBParameter("@table", table ?? ""))
                .Rows.Cast<DataRow>().Select(r => Convert.ToString(r[0])).ToList();

        private static decimal Value(NumberViewModel model)
        {
            string sql;
            if (model.IsReport)
            {
                if (!model.Reports.ContainsKey(model.ReportQuery)) return 0;
                sql = "SELECT COUNT(*) FROM `" + model.ReportQuery.Replace("`", "") + "`";
            }
            else
            {
                var table = model.Tables.FirstOrDefault(t => string.Equals(t, model.TableName, StringComparison.OrdinalIgnoreCase));
                if (table == null) return 0;
                var column = string.IsNullOrEmpty(model.ColumnName) ? null : NumericColumns(table).FirstOrDefault(c => string.Equals(c, model.ColumnName, StringComparison.OrdinalIgnoreCase));
                if (!string.IsNullOrEmpty(model.ColumnName) && column == null) return 0;
                sql = column == null ? "SELECT COUNT(*) FROM `" + table + "`" : "SELECT " + model.ColumnAgg + "(`" + column + "`) FROM `" + table + "`";
            }
            var value = DB.ExecuteScalar(sql);
            return value == null || value is DBNull ? 0 : Convert.ToDecimal(value);
        }
    }
}
