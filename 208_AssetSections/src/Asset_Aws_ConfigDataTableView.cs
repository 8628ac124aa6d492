/*
 * Renders the rows of dataTable as an HTML fragment that begins with a tr, so it belongs inside an
 * enclosing table. Column headers come from each column's caption. Each data cell is formatted by
 * matching the lowered caption against hoverColumns, urlColumns and memoryColumns, and otherwise
 * by the column's data type. An empty table yields a single "No information found" row. When
 * Licence.HasAccessToFeatures() is false, the headers are followed by the FeatureError page for
 * feature 19 instead of any data rows.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class Asset_Aws_ConfigDataTableView // its other half (ConfigDataTableView.aspx.cs) names the base class
{
    /// <summary>
    /// Feature number passed to FeatureError.aspx in the query string when access is refused.
    /// </summary>
    private const int AwsFeatureId = 19;

    /// <summary>
    /// Base initialization runs first; the page then clears its title, turns off view state, sets
    /// the culture and turns on request validation, all before any rendering.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        this.Title = string.Empty;
        this.EnableViewState = false;
        this.InitializeCulture();
        this.Request.ValidateInput();
    }

    protected override void Render(HtmlTextWriter writer)
    {
        // This check comes before the licence test, so an empty table shows the message whether or
        // not access is allowed.
        if (dataTable.Rows.Count <= 0)
        {
            writer.Write("          <tr>\r\n                <td>\r\n                    <br />\r\n                    &nbsp;No information found<br />\r\n                    <br />\r\n                </td>\r\n            </tr>\r\n");
            return;
        }

        writer.Write("\r\n<tr>\r\n    <td valign=\"top\">\r\n        <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n            <thead>\r\n                <tr class=\"sml\">\r\n                    <td valign=\"middle\" class=\"tblcell\"></td>\r\n                    ");
        // The header row is an empty icon cell, one cell per column and a 100%-wide filler cell;
        // each data row repeats that shape so the columns line up.
        foreach (DataColumn headerColumn in dataTable.Columns)
        {
            writer.Write("\r\n                    <td valign=\"middle\" class=\"tblcell\" style=\"white-space: nowrap\">");
            writer.Write(HttpUtility.HtmlEncode(LS.Strings.CamelCaseSplit(headerColumn.Caption)));
            writer.Write("</td>\r\n                    ");
        }
        writer.Write("\r\n\r\n                    <td valign=\"middle\" class=\"tblcell\" width=\"100%\">&nbsp;</td>\r\n                </tr>\r\n            </thead>\r\n            ");

        if (!Licence.HasAccessToFeatures())
        {
            // Closes the header table and opens a separate one for the executed FeatureError page,
            // then opens a fresh table so that the closing table tag written at the end still has
            // a match.
            writer.Write("\r\n        </table>\r\n        <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n            <tr>\r\n                <td>\r\n                    ");
            this.Server.Execute(LS.General.PathPrefix() + "FeatureError.aspx?assetpage=1&feature=" + AwsFeatureId.ToString());
            writer.Write("\r\n                </td>\r\n            </tr>\r\n        </table>\r\n        <table width=\"100%\" border=\"0\" cellpadding=\"2\" cellspacing=\"0\">\r\n            ");
        }
        else
        {
            // rowNumber starts at 1, so the second, fourth and other even rows get class ne.
            // urlIndex is not reset per row and runs across the whole table.
            int rowNumber = 1;
            int urlIndex = 0;
            foreach (DataRow row in dataTable.Rows)
            {
                writer.Write("\r\n\r\n            <tr ");
                if (rowNumber % 2 == 0)
                {
                    writer.Write("class=\"ne\"\r\n                ");
                }
                writer.Write(">\r\n                <td width=\"16\" valign=\"top\" class=\"stippel\">\r\n                    <img src=\"");
                writer.Write(HttpUtility.HtmlEncode(imagePath));
                writer.Write("\" width=\"16\" height=\"16\" />\r\n                    ");
                int columnNumber = 0;
                writer.Write("\r\n                </td>\r\n                ");

                foreach (DataColumn column in dataTable.Columns)
                {
                    columnNumber++;
                    object value = row[column.ColumnName];
                    string caption = LS.Strings.LCase(column.Caption);

                    // Hover columns win over URL columns: a caption found in both lists is shown
                    // truncated with a title tooltip and never as a link.
                    if (hoverColumns.Contains(caption))
                    {
                        writer.Write("\r\n                <td class=\"lef\" style=\"max-width: 180px; text-overflow: ellipsis; overflow: hidden;\">\r\n                    <span style=\"white-space: pre; text-overflow: '...';\" title=\"");
                        writer.Write(HttpUtility.HtmlEncode(value.ToString()));
                        writer.Write("\">");
                        writer.Write(HttpUtility.HtmlEncode(value.ToString()));
                        writer.Write("</span>\r\n                </td>\r\n                ");
                    }
                    else if (urlColumns.Contains(caption))
                    {
                        writer.Write("\r\n\r\n                     <td class=\"lef\" style=\"white-space: nowrap\">\r\n                        <a class=\"popup\" rel=\"");
                        // urlDetails is consumed in order, one entry per URL cell, row by row;
                        // with two URL columns and three rows, entries 0 to 5 are used. Each entry
                        // becomes both the rel value and the AssetID of the link.
                        writer.Write(HttpUtility.HtmlEncode(urlDetails[urlIndex]));
                        writer.Write("\" href=\"");
                        writer.Write(LS.General.PathPrefix());
                        writer.Write("asset.aspx?AssetID=");
                        writer.Write(HttpUtility.HtmlEncode(urlDetails[urlIndex]));
                        writer.Write("\">\r\n                           ");
                        writer.Write(HttpUtility.HtmlEncode(value.ToString()));
                        writer.Write("\r\n                       </a>\r\n                  </td>\r\n                \r\n                ");
                        urlIndex++;
                    }
                    else
                    {
                        writer.Write("\r\n                <td valign=\"top\" ");
                        // columnNumber counts every column, hover and URL ones included, so only a
                        // plain column in first position gets class lef; if column 1 is a hover
                        // column, every plain column gets cll.
                        if (columnNumber != 1)
                        {
                            writer.Write("class=\"cll\"\r\n                    align=\"left\" ");
                        }
                        else
                        {
                            writer.Write("class=\"lef\"\r\n                    ");
                        }
                        writer.Write("style=\"max-width: 200px;white-space: nowrap\">\r\n                    ");

                        // A DBNull value prints as an empty string, so isEmpty is true for it and
                        // the casts below are skipped in the DateTime and Boolean cases.
                        bool isEmpty = string.IsNullOrEmpty(value.ToString());
                        // The format is chosen by the CLR type name, so an Int64 or Decimal column
                        // falls to the default case, and a memory caption is converted only on
                        // Int32 columns.
                        switch (column.DataType.Name)
                        {
                            case "DateTime":
                                // Dates use the current user's DateTimeFormat.
                                writer.Write(HttpUtility.HtmlEncode(isEmpty ? string.Empty : ((DateTime)value).ToString(LS.User.Current().DateTimeFormat)));
                                break;
                            case "Boolean":
                                // Empty or false gives "no"; only a true value gives "yes".
                                writer.Write(HttpUtility.HtmlEncode(!isEmpty && (bool)value ? "yes" : "no"));
                                break;
                            case "Int32":
                                if (memoryColumns.Contains(caption))
                                {
                                    writer.Write(HttpUtility.HtmlEncode(LS.General.ConvertSizeToHumanReadableFormat(value.ToString(), false)));
                                }
                                else
                                {
                                    writer.Write(HttpUtility.HtmlEncode(value.ToString()));
                                }
                                break;
                            default:
                                writer.Write(HttpUtility.HtmlEncode(value.ToString()));
                                break;
                        }
                        writer.Write("\r\n                    ");
                        writer.Write("\r\n                </td>\r\n                ");
                    }
                }
                // This filler cell matches the 100%-wide header cell and closes each row.
                writer.Write("\r\n                <td class=\"lef\" style=\"white-space: nowrap\">&nbsp;</td>\r\n            </tr>\r\n            ");
                rowNumber++;
            }
        }
        writer.Write("\r\n        </table>\r\n    </td>\r\n</tr>\r\n");
    }
}
