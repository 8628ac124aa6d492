/*
 * Reads asset id, type and image from the query string and sets the page title. It loads that
 * asset's configuration data and turns the first row into columns for display.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using LS;
using LS.Data;
using LS.Helpers;

public partial class Asset_Aws_ConfigDataTableRowView : ConfigurationPage
{
	protected DataTable dataTable;
	protected string imagePath;
	protected string title;

	protected void Page_Load(object sender, EventArgs e)
	{
		this.Title = "Show " + Request["type"];
		imagePath = LS.General.PathPrefix() + Request["image"];
		title = Request["type"];

		var table = GetConfigDataAsDataTable(Convert.ToInt32(Request["AssetId"]), Request["type"]);
		// If no table comes back, dataTable stays null, so the view must handle null.
		if (table != null)
		{
			dataTable = ConvertFirstRowToColumns(table);
		}
	}
}
