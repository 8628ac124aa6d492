/*
 * Renders the change history of one asset, picked by the AssetID request value, into a
 * single-column HTML table inside the "assetdetail" region of the asset master page. The render
 * method checks the viewing permission and reads all history rows with one stored-procedure call.
 * It writes a date-and-hour header whenever the hour changes, then one line per row. The row's
 * item kind decides whether a second query, keyed by the row's trackercode, supplies the details.
 * FrameworkInitialize builds the control tree that wires this render method into the master's
 * content region. The constructor computes the file-dependency list once per process and shares it
 * through static fields.
 */
using System;
using System.Data;

namespace ASP
{
	/// <summary>
	/// Session state is declared both required and read-only, so the page can read session values
	/// but does not write them back.
	/// </summary>
	public class hist_aspx : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState, System.Web.SessionState.IReadOnlySessionState
	{
		/// <summary>
		/// Writes the whole history table straight to the response writer; it runs because
		/// __BuildControlContent2 registers it as the render delegate of the "assetdetail" content.
		/// </summary>
		private void __RenderContent2(System.Web.UI.HtmlTextWriter __w, System.Web.UI.Control parameterContainer) {
			__w.Write("\r\n ");

			// The permission check runs before any request value is read or any query is made, so
			// it has to stay the first real step.
			LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Viewing);
			// Each returned row is expected to carry the byhour, item, trackercode, action and
			// lastchanged columns read below; the asset id is passed as a parameter and is not
			// spliced into SQL.
			DataTable tbl = LS.DB.ExecuteObject("web50comphistory", true,
				new IDbDataParameter[] { LS.DB.NewDBParameter("@comp", Request["AssetID"]) });
			// One scratch table is reused for every row's detail query; each case replaces it with
			// a fresh result set.
			DataTable mt = new DataTable();
			// Sentinel hour set fifty years back so the first row differs from it and always opens
			// with a header.
			DateTime pd = DateTime.Now.AddYears(-50);

			__w.Write("\r\n<table width=\"100%\" border=\"0\" cellpadding=\"1\" cellspacing=\"0\">\r\n  ");

			// Headers only merge consecutive rows, so grouping depends on the procedure returning
			// rows ordered by byhour; e.g. hours 10,10,11 give two headers, but 10,11,10 give
			// three.
			foreach (DataRow r in tbl.Rows)
			{
				// A header is written only when this row's hour differs from the previous row's.
				if (pd != (DateTime)r["byhour"])
				{
					__w.Write("\r\n  <tr>\r\n    <td><table width=\"100%\" border=\"0\" cellspacing=\"0\" cellpadding=\"0\" class=\"compmenu\" style=\"margin-bottom:2px;\">\r\n      <tr>\r\n        <td><img src=\"");
					__w.Write(LS.General.PathPrefix());
					__w.Write("images/history10.png\" width=\"10\" height=\"10\" vspace=\"2\"  align=\"absbottom\"/> ");
					// If byhour cannot be cast or formatted, the exception is swallowed and the
					// header shows just the icon.
					try
					{
						// Date in the current user's format followed by the 24-hour value, e.g. a
						// byhour of 14:00 renders as "<date> 14h".
						__w.Write(((DateTime)r["byhour"]).ToString(LS.User.Current().DateFormat));
						__w.Write(" ");
						__w.Write(((DateTime)r["byhour"]).ToString("HH"));
						__w.Write("h");
					}
					catch
					{
					}
					__w.Write("</td>\r\n      </tr>\r\n    </table></td>\r\n  </tr>\r\n  ");
				}

				__w.Write("\r\n  <tr>\r\n    <td>   \r\n      ");

				// Empties the shared detail table before the kind-specific branch runs.
				mt.Reset();
				mt.Clear();
				// Item kinds are matched in lower case with invariant culture; each detail branch
				// prints only the first matching row and writes nothing if its query finds none,
				// leaving just the trailing timestamp.
				switch (r["item"].ToString().ToLowerInvariant())
				{
					// A first-seen entry needs no detail query and shows a fixed label.
					case "firstseen":
						__w.Write("\r\n              <img src=\"");
						__w.Write(LS.General.PathPrefix());
						__w.Write("images/history.png\" width=\"16\" height=\"16\" hspace=\"2\" align=\"absbottom\" /> First added\r\n              ");
						break;
					// Software history is joined to the software table to obtain its name and
					// publisher.
					case "software":
						mt = LS.DB.ExecuteDataset("SELECT tblSoftwareHist.AssetID, tblSoftwareHist.softwareVersion, tblSoftwareHist.Installdate, tblSoftwareHist.Action" +
							",tblSoftwareuni.softwarename, tblSoftwareuni.SoftwarePublisher " +
							"FROM tblSoftwareHist " +
							"INNER JOIN         tblSoftwareuni ON tblSoftwareHist.softid = tblSoftwareuni.SoftID " +
							"WHERE(tblSoftwareHist.Trackercode = @trackercode)", true,
							new IDbDataParameter[] { LS.DB.NewDBParameter("@trackercode", r["trackercode"]) });
						if (mt.Rows.Count > 0)
						{
							__w.Write("\r\n                  <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/software.png\" hspace=\"2\"  align=\"absbottom\" title=\"software\"/>\r\n                  <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/");
							// The numeric action column, with nulls handled by FixDbNull, is cast
							// through int to a HistoryAction, and GetIcon turns it into the image
							// file name; the same pattern appears in every branch.
							__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.ActionMethods.GetIcon((LS.Enums.HistoryAction)(int)LS.Utils.FixDbNull<decimal>(mt.Rows[0]["action"]))));
							__w.Write("\" width=\"10\" height=\"10\" alt=\"\"/>\r\n                  ");
							__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["Softwarename"].ToString()));
							__w.Write("\r\n                  ");
							// Version, publisher and install date are each appended only when
							// non-empty; a DBNull value also turns into an empty string here.
							if (mt.Rows[0]["softwareversion"].ToString() != "")
							{
								__w.Write("\r\n                        - ");
								__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["softwareversion"].ToString()));
								__w.Write("\r\n                  ");
							}
							if (mt.Rows[0]["softwarepublisher"].ToString() != "")
							{
								__w.Write("\r\n                        - ");
								__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["softwarepublisher"].ToString()));
								__w.Write("\r\n                  ");
							}
							if (mt.Rows[0]["installdate"].ToString() != "")
							{
								// An install date that is not a DateTime throws inside the try and
								// is dropped, while the " - Installed on " text already written
								// stays.
								try
								{
									__w.Write("\r\n                            - Installed on ");
									__w.Write(((DateTime)mt.Rows[0]["installdate"]).ToString(LS.User.Current().DateFormat));
									__w.Write(" \r\n                        ");
								}
								catch
								{
								}
							}
						}
						break;
					case "usersingroup":
						mt = LS.DB.ExecuteDataset("select * from tblusersingrouphist where trackercode=@trackercode", true,
							new IDbDataParameter[] { LS.DB.NewDBParameter("@trackercode", r["trackercode"]) });
						if (mt.Rows.Count > 0)
						{
							__w.Write("\r\n                  <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/useringroups.png\" hspace=\"2\"  align=\"absbottom\" title=\"users in groups\"/>\r\n                  <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/");
							__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.ActionMethods.GetIcon((LS.Enums.HistoryAction)(int)LS.Utils.FixDbNull<decimal>(mt.Rows[0]["action"]))));
							__w.Write("\" width=\"10\" height=\"10\" alt=\"\"/>\r\n                  ");
							__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["domainname"].ToString()));
							__w.Write("\\");
							__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["username"].ToString()));
							__w.Write(" from group ");
							__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["groupname"].ToString()));
							__w.Write("\r\n              ");
						}
						break;
					// Update entries join to the update table for their description and hot-fix
					// id.
					case "quickfixengineering":
						mt = LS.DB.ExecuteDataset(
							"Select tblQuickFixEngineeringhist.AssetID, " +
							"  tblQuickFixEngineeringuni.Description, tblQuickFixEngineeringuni.HotFixID, " +
							"  tblQuickFixEngineeringhist.Action " +
							"From tblQuickFixEngineeringhist Inner Join " +
							"  tblQuickFixEngineeringuni On tblQuickFixEngineeringhist.QFEID = " +
							"    tblQuickFixEngineeringuni.QFEID " +
							"Where tblQuickFixEngineeringhist.Trackercode = @trackercode", true,
							new IDbDataParameter[] { LS.DB.NewDBParameter("@trackercode", r["trackercode"]) });
						if (mt.Rows.Count > 0)
						{
							__w.Write("\r\n                  <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/quickfix.png\" hspace=\"2\"  align=\"absbottom\" title=\"Updates\"/>\r\n                  <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/");
							__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.ActionMethods.GetIcon((LS.Enums.HistoryAction)(int)LS.Utils.FixDbNull<decimal>(mt.Rows[0]["action"]))));
							__w.Write("\" width=\"10\" height=\"10\" alt=\"\"/>\r\n                  ");
							__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["description"].ToString()));
							__w.Write("\r\n                  ");
							// The hot-fix id is appended only when InStr reports -1, meaning it
							// was not found in the description, so an id already in the
							// description is not repeated.
							if (LS.Strings.InStr(mt.Rows[0]["description"].ToString(), mt.Rows[0]["hotfixid"].ToString()) == -1)
							{
								__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["hotfixid"].ToString()));
								__w.Write("\r\n                  ");
							}
						}
						break;
					// ActiveX entries show the control's codebase as their label.
					case "ieactivex":
						mt = LS.DB.ExecuteDataset("select * from tblieactivexhist where trackercode=@trackercode", true,
							new IDbDataParameter[] { LS.DB.NewDBParameter("@trackercode", r["trackercode"]) });
						if (mt.Rows.Count > 0)
						{
							__w.Write("\r\n                  <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/ieextensions.png\" hspace=\"2\"  align=\"absbottom\" title=\"Active-x controls\"/>\r\n                  <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/");
							__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.ActionMethods.GetIcon((LS.Enums.HistoryAction)(int)LS.Utils.FixDbNull<decimal>(mt.Rows[0]["action"]))));
							__w.Write("\" width=\"10\" height=\"10\" alt=\"\"/>\r\n                  ");
							__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["codebase"].ToString()));
							__w.Write("\r\n              ");
						}
						break;
					// Browser-extension entries show the control and its button text.
					case "ieextensions":
						mt = LS.DB.ExecuteDataset("select * from tblIEExtensionshist where trackercode=@trackercode", true,
							new IDbDataParameter[] { LS.DB.NewDBParameter("@trackercode", r["trackercode"]) });
						if (mt.Rows.Count > 0)
						{
							__w.Write("\r\n                <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/ieextensions.png\" hspace=\"2\"  align=\"absbottom\" title=\"IE Extensions\"/>\r\n                <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/");
							__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.ActionMethods.GetIcon((LS.Enums.HistoryAction)(int)LS.Utils.FixDbNull<decimal>(mt.Rows[0]["action"]))));
							__w.Write("\" width=\"10\" height=\"10\" alt=\"\"/>\r\n                ");
							__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["control"].ToString()));
							__w.Write(" ");
							__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["Buttontext"].ToString()));
							__w.Write("\r\n              ");
						}
						break;
					// Autorun entries are joined to their lookup table for the caption and
					// command.
					case "autorun":
						mt = LS.DB.ExecuteDataset("SELECT tblAutorunhist.AssetID, tblAutorunhist.Lastchanged, tblAutorunhist.Action" +
							",tblAutorunUni.Caption,tblAutorunUni.Command FROM tblAutorunhist JOIN tblAutorunUni ON " +
							"tblAutorunhist.AutorunUNI = tblAutorunUni.AutorunUNI WHERE  " +
							"(tblAutorunhist.Trackercode = @trackercode)", true,
							new IDbDataParameter[] { LS.DB.NewDBParameter("@trackercode", r["trackercode"]) });
						if (mt.Rows.Count > 0)
						{
							__w.Write("\r\n                <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/autorun.png\" hspace=\"2\"  align=\"absbottom\" title=\"Autorun\"/>\r\n                <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/");
							__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.ActionMethods.GetIcon((LS.Enums.HistoryAction)(int)LS.Utils.FixDbNull<decimal>(mt.Rows[0]["action"]))));
							__w.Write("\" width=\"10\" height=\"10\" alt=\"\"/>\r\n                ");
							__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["caption"].ToString()));
							__w.Write(" ");
							__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["Command"].ToString()));
							__w.Write("\r\n              ");
						}
						break;
					// Share entries are joined to their lookup table and show the share name and
					// path.
					case "shares":
						mt = LS.DB.ExecuteDataset(
							"SELECT      tblSharesHist.AssetID, tblSharesHist.Lastchanged, tblSharesHist.Action, " +
							"tblSharesUni.Caption, tblSharesUni.Name,tblSharesUni.Path, tblSharesUni.Type " +
							"FROM tblSharesHist INNER JOIN " +
							"tblSharesUni ON tblSharesHist.ShareUniqueID = tblSharesUni.ShareUniqueID " +
							"WHERE (tblSharesHist.Trackercode = @trackercode)", true,
							new IDbDataParameter[] { LS.DB.NewDBParameter("@trackercode", r["trackercode"]) });
						if (mt.Rows.Count > 0)
						{
							__w.Write("\r\n                  <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/shares.png\" hspace=\"2\"  align=\"absbottom\" title=\"Shares\"/>\r\n                  <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/");
							__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.ActionMethods.GetIcon((LS.Enums.HistoryAction)(int)LS.Utils.FixDbNull<decimal>(mt.Rows[0]["action"]))));
							__w.Write("\" width=\"10\" height=\"10\" alt=\"\"/>\r\n                  ");
							__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["name"].ToString()));
							__w.Write(" ");
							__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["path"].ToString()));
							__w.Write("\r\n              ");
						}
						break;
					// The group name is aliased as Username, which is the column read further
					// down.
					case "groups":
						mt = LS.DB.ExecuteDataset(
							"SELECT tblGroupUni.Name AS Username, tblGroupsHist.Lastchanged, tblGroupsHist.Action " +
							"FROM tblGroupsHist JOIN " +
							"tblGroupUni ON tblGroupsHist.GroupID = tblGroupUni.GroupID " +
							"WHERE (tblGroupsHist.Trackercode = @trackercode)", true,
							new IDbDataParameter[] { LS.DB.NewDBParameter("@trackercode", r["trackercode"]) });
						if (mt.Rows.Count > 0)
						{
							__w.Write("\r\n                  <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/groups.png\" hspace=\"2\"  align=\"absbottom\" title=\"Groups\"/>\r\n                  <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/");
							__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.ActionMethods.GetIcon((LS.Enums.HistoryAction)(int)LS.Utils.FixDbNull<decimal>(mt.Rows[0]["action"]))));
							__w.Write("\" width=\"10\" height=\"10\" alt=\"\"/>\r\n                  ");
							__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["Username"].ToString()));
							__w.Write("\r\n              ");
						}
						break;
					// Monitor entries show model then manufacturer.
					case "monitor":
						mt = LS.DB.ExecuteDataset("select * from tblmonitorhist where trackercode=@trackercode", true,
							new IDbDataParameter[] { LS.DB.NewDBParameter("@trackercode", r["trackercode"]) });
						if (mt.Rows.Count > 0)
						{
							__w.Write("\r\n                  <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/monitor.png\" hspace=\"2\"  align=\"absbottom\" title=\"Monitor\"/>\r\n                  <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/");
							__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.ActionMethods.GetIcon((LS.Enums.HistoryAction)(int)LS.Utils.FixDbNull<decimal>(mt.Rows[0]["action"]))));
							__w.Write("\" width=\"10\" height=\"10\" alt=\"\"/>\r\n                  ");
							__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["monitormodel"].ToString()));
							__w.Write(" ");
							__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["monitormanufacturer"].ToString()));
							__w.Write("\r\n              ");
						}
						break;
					// IDE controller entries show only the caption.
					case "idecontroller":
						mt = LS.DB.ExecuteDataset("select * from tblidecontrollerhist where trackercode=@trackercode", true,
							new IDbDataParameter[] { LS.DB.NewDBParameter("@trackercode", r["trackercode"]) });
						if (mt.Rows.Count > 0)
						{
							__w.Write("\r\n                  <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/ide.png\" hspace=\"2\"  align=\"absbottom\" title=\"IDE Controller\"/>\r\n                  <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/");
							__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.ActionMethods.GetIcon((LS.Enums.HistoryAction)(int)LS.Utils.FixDbNull<decimal>(mt.Rows[0]["action"]))));
							__w.Write("\" width=\"10\" height=\"10\" alt=\"\"/>\r\n                  ");
							__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["caption"].ToString()));
							__w.Write("\r\n              ");
						}
						break;
					// Memory module entries show the locator and capacity in megabytes.
					case "physicalmemory":
						mt = LS.DB.ExecuteDataset("select * from tblphysicalmemoryhist where trackercode=@trackercode", true,
							new IDbDataParameter[] { LS.DB.NewDBParameter("@trackercode", r["trackercode"]) });
						if (mt.Rows.Count > 0)
						{
							__w.Write("\r\n                <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/memory.png\" hspace=\"2\"  align=\"absbottom\" title=\"Memory\"/>\r\n                <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/");
							__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.ActionMethods.GetIcon((LS.Enums.HistoryAction)(int)LS.Utils.FixDbNull<decimal>(mt.Rows[0]["action"]))));
							__w.Write("\" width=\"10\" height=\"10\" alt=\"\"/>\r\n                ");
							__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["DeviceLocator"].ToString()));
							__w.Write(" ");
							try
							{
								// Capacity is divided by 1024 twice and truncated, e.g. 8589934592
								// gives 8192; a column that is not a double fails the cast, which
								// the catch swallows, so no size is shown.
								__w.Write(Math.Truncate((double)mt.Rows[0]["Capacity"] / 1024d / 1024d));
								__w.Write(" MB");
							}
							catch
							{
							}
						}
						break;
					// Memory array entries show the device count and, when present, the maximum
					// capacity.
					case "physicalmemoryarray":
						mt = LS.DB.ExecuteDataset("select * from tblphysicalmemoryarrayhist where trackercode=@trackercode", true,
							new IDbDataParameter[] { LS.DB.NewDBParameter("@trackercode", r["trackercode"]) });
						if (mt.Rows.Count > 0)
						{
							__w.Write("\r\n                  <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/memory.png\" hspace=\"2\"  align=\"absbottom\" title=\"Memory array\"/>\r\n                  <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/");
							__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.ActionMethods.GetIcon((LS.Enums.HistoryAction)(int)LS.Utils.FixDbNull<decimal>(mt.Rows[0]["action"]))));
							__w.Write("\" width=\"10\" height=\"10\" alt=\"\"/>\r\n                  Devices: ");
							__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["Memorydevices"].ToString()));
							__w.Write(" ");
							try
							{
								// A null MaxCapacity is skipped on purpose, so the "- MaxCapacity"
								// text appears only when a value exists.
								if (mt.Rows[0]["MaxCapacity"] != DBNull.Value)
								{
									__w.Write("- MaxCapacity: ");
									// Decimal arithmetic with truncation, e.g. 33554432 yields 32.
									__w.Write(Math.Truncate((decimal)mt.Rows[0]["MaxCapacity"] / 1024m / 1024m));
									__w.Write(" MB");
								}
							}
							catch
							{
							}
						}
						break;
					// BHO and toolbar entries both use the activex image and show the control
					// name.
					case "iebho":
						mt = LS.DB.ExecuteDataset("select * from tblIEbhohist where trackercode=@trackercode", true,
							new IDbDataParameter[] { LS.DB.NewDBParameter("@trackercode", r["trackercode"]) });
						if (mt.Rows.Count > 0)
						{
							__w.Write("\r\n              <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/activex.png\" hspace=\"2\"  align=\"absbottom\" title=\"BHO\"/>\r\n              <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/");
							__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.ActionMethods.GetIcon((LS.Enums.HistoryAction)(int)LS.Utils.FixDbNull<decimal>(mt.Rows[0]["action"]))));
							__w.Write("\" width=\"10\" height=\"10\" alt=\"\"/>\r\n              ");
							__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["control"].ToString()));
							__w.Write("\r\n              ");
						}
						break;
					case "iebars":
						mt = LS.DB.ExecuteDataset("select * from tblIEbarshist where trackercode=@trackercode", true,
							new IDbDataParameter[] { LS.DB.NewDBParameter("@trackercode", r["trackercode"]) });
						if (mt.Rows.Count > 0)
						{
							__w.Write("\r\n                  <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/activex.png\" hspace=\"2\"  align=\"absbottom\" title=\"IEBAR\"/>\r\n                  <img src=\"");
							__w.Write(LS.General.PathPrefix());
							__w.Write("images/");
							__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.ActionMethods.GetIcon((LS.Enums.HistoryAction)(int)LS.Utils.FixDbNull<decimal>(mt.Rows[0]["action"]))));
							__w.Write("\" width=\"10\" height=\"10\" alt=\"\"/>\r\n                  ");
							__w.Write(System.Web.HttpUtility.HtmlEncode(mt.Rows[0]["control"].ToString()));
							__w.Write("\r\n                ");
						}
						break;
					// Processor entries have no detail query; the icon, lower-cased item name and
					// lastchanged all come from the history row itself.
					case "processor":
						__w.Write("\r\n              <img src=\"");
						__w.Write(LS.General.PathPrefix());
						__w.Write("images/processor.png\" hspace=\"2\"  align=\"absbottom\" title=\"Processor\"/>\r\n              <img src=\"");
						__w.Write(LS.General.PathPrefix());
						__w.Write("images/");
						__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.ActionMethods.GetIcon((LS.Enums.HistoryAction)(int)LS.Utils.FixDbNull<decimal>(r["action"]))));
						__w.Write("\" width=\"10\" height=\"10\" alt=\"\"/>\r\n              ");
						__w.Write(System.Web.HttpUtility.HtmlEncode(r["item"].ToString().ToLowerInvariant()));
						__w.Write(" ");
						__w.Write(System.Web.HttpUtility.HtmlEncode(r["lastchanged"]));
						__w.Write("\r\n           ");
						break;
					// Any kind not listed above falls back to the history row's own item and
					// lastchanged values with only the action icon.
					default:
						__w.Write("\r\n            <img src=\"");
						__w.Write(LS.General.PathPrefix());
						__w.Write("images/");
						__w.Write(System.Web.HttpUtility.HtmlEncode(LS.Enums.ActionMethods.GetIcon((LS.Enums.HistoryAction)(int)LS.Utils.FixDbNull<decimal>(r["action"]))));
						__w.Write("\" width=\"10\" height=\"10\" alt=\"\"/>\r\n            ");
						__w.Write(System.Web.HttpUtility.HtmlEncode(r["item"]));
						__w.Write(" ");
						__w.Write(System.Web.HttpUtility.HtmlEncode(r["lastchanged"]));
						__w.Write("\r\n          ");
						break;
				}

				// Every entry, whatever its kind, ends with its change time in the user's
				// date-time format.
				__w.Write(" - ");
				__w.Write(System.Web.HttpUtility.HtmlEncode(((DateTime)r["lastchanged"]).ToString(LS.User.Current().DateTimeFormat)));
				__w.Write("</td>\r\n  </tr>\r\n  ");

				// Stores this row's hour so the next row can decide whether it needs a new header.
				pd = (DateTime)r["byhour"];
			}

			__w.Write("\r\n</table>\r\n");
		}
		/// <summary>
		/// Returns a fixed value that the page framework uses as this page type's hash code.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public override int GetTypeHashCode() {
			return 819683450;
		}
		/// <summary>
		/// The "assethead" region receives only a newline literal.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode()]
		private void __BuildControlContent1(System.Web.UI.Control __ctrl) {
			((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
		}
		/// <summary>
		/// Rendering of the "assetdetail" region is delegated to __RenderContent2 and does not use
		/// child controls.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode()]
		private void __BuildControlContent2(System.Web.UI.Control __ctrl) {
			__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(__RenderContent2));
		}
		/// <summary>
		/// Properties are set before the content templates are added; the template names must match
		/// content placeholders defined in the master page.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode()]
		private void __BuildControlTree(hist_aspx __ctrl) {
			__ctrl.MasterPageFile = "~/asset.master";
			__ctrl.ResponseEncoding = "utf-8";
			// View state and event validation are turned off, so this page takes no postback
			// state.
			__ctrl.EnableViewState = false;
			__ctrl.EnableEventValidation = false;
			// Culture is initialised before the templates are built, so the content renders under
			// the request's culture.
			this.InitializeCulture();
			this.AddContentTemplate("assethead", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent1)));
			this.AddContentTemplate("assetdetail", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
			((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
			((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
		}
		/// <summary>
		/// Called by the page framework before the page lifecycle; builds the tree, registers the
		/// file dependencies and then enables request validation.
		/// </summary>
		[global::System.Diagnostics.DebuggerNonUserCode()]
		protected override void FrameworkInitialize() {
			base.FrameworkInitialize();
			this.__BuildControlTree(this);
			this.AddWrappedFileDependencies(__fileDependencies);
			// Request validation is enabled here, so later reads such as Request["AssetID"] are
			// checked when they are accessed.
			this.Request.ValidateInput();
		}
		
		/// <summary>
		/// Typed access to the request's profile.
		/// </summary>
		protected System.Web.Profile.DefaultProfile Profile {
			get {
				return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
			}
		}
		/// <summary>
		/// Typed access to the application object as global_asax.
		/// </summary>
		protected global_asax ApplicationInstance {
			get {
				return ((global_asax)(this.Context.ApplicationInstance));
			}
		}
		/// <summary>
		/// Returning false stops Page_ methods from being bound to page events automatically.
		/// </summary>
		protected override bool SupportAutoEvents {
			get {
				return false;
			}
		}
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public override void ProcessRequest(System.Web.HttpContext context) {
			base.ProcessRequest(context);
		}
		/// <summary>
		/// Set once the shared dependency list has been built, so later instances skip that work.
		/// </summary>
		private static bool @__initialized;
		/// <summary>
		/// Wrapped dependency list shared by all instances; a change to any of the listed files
		/// makes the page depend on a new build.
		/// </summary>
		private static object @__fileDependencies;
		[global::System.Diagnostics.DebuggerNonUserCode()]
		public hist_aspx() {
			string[] dependencies;
			((System.Web.UI.Page)(this)).AppRelativeVirtualPath = "~/hist.aspx";
			// Only the first constructed instance builds the list: the page itself, both master
			// pages and their code files.
			if ((global::ASP.hist_aspx.@__initialized == false)) {
				dependencies = new string[5];
				dependencies[0] = "~/hist.aspx";
				dependencies[1] = "~/asset.master";
				dependencies[2] = "~/asset.master.cs";
				dependencies[3] = "~/main.master";
				dependencies[4] = "~/main.master.cs";
				global::ASP.hist_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
				global::ASP.hist_aspx.@__initialized = true;
			}
		}
	}
}
