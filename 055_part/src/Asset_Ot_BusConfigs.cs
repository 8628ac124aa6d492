/*
 * Builds a tree of bus configurations and their modules for the page, starting from a module id in
 * the request. Page_Load finds the main module that owns the requested module, going up at most
 * one parent level. GetBusConfigsForModule then loads that main module's top-level bus configs.
 * For each module on them, it recursively loads the module's own bus configs and its key/value
 * extended information. The result is stored in the public BusConfigs field, next to the selected
 * module and parent ids.
 */
using LS;
using LS.Models.Ot;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;

public class Asset_Ot_BusConfigs : System.Web.UI.Page
{
	public List<OtBusConfig> BusConfigs = new List<OtBusConfig>();
	public string SelectedModuleId = string.Empty;
	public string SelectedModuleParentId = string.Empty;

	protected void Page_Load(object sender, EventArgs e)
	{
		// The permission check runs before any database query is made.
		LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Connect);
		string moduleId = Request["moduleId"];
		SelectedModuleId = moduleId;

		if (!string.IsNullOrWhiteSpace(moduleId))
		{
			string busConfigId = DB.ExecuteScalar("SELECT BusConfigId FROM tblOTModule WHERE Id = @Id", DB.NewDBParameter("@Id", moduleId)).ToString();
			Guid mainModuleId = Guid.Empty;
			// If parsing fails, TryParse leaves mainModuleId as Guid.Empty, so the comparison
			// below will not match the requested id.
			Guid.TryParse(DB.ExecuteScalar("SELECT MainModuleId FROM tblOTBusConfig WHERE Id = @BusConfigId", DB.NewDBParameter("@BusConfigId", busConfigId)).ToString(), out mainModuleId);
			// When the requested module is not the main module of its own bus config, the bus
			// config's owning ModuleId is treated as the parent. That parent's bus config then
			// supplies the main module.
			if(mainModuleId.ToString() != moduleId)
			{
				string parentModuleId = DB.ExecuteScalar("SELECT ModuleId FROM tblOTBusConfig WHERE Id = @BusConfigId", DB.NewDBParameter("@BusConfigId", busConfigId)).ToString();
				if (!string.IsNullOrWhiteSpace(parentModuleId))
				{
					SelectedModuleParentId = parentModuleId;
					Guid parentModuleBusConfigId = Guid.Empty;
					Guid.TryParse(DB.ExecuteScalar("SELECT BusConfigId FROM tblOTModule WHERE Id = @Id", DB.NewDBParameter("@Id", parentModuleId)).ToString(), out parentModuleBusConfigId);
					Guid.TryParse(DB.ExecuteScalar("SELECT MainModuleId FROM tblOTBusConfig WHERE Id = @BusConfigId", DB.NewDBParameter("@BusConfigId", parentModuleBusConfigId)).ToString(), out mainModuleId);
				}
			}
			// Passing true makes the lookup return only root bus configs of the resolved main
			// module.
			BusConfigs = GetBusConfigsForModule(mainModuleId.ToString(), true);
		}
	}

	public List<OtBusConfig> GetBusConfigsForModule(string moduleId, bool isMainModule = false)
	{
		List<OtBusConfig> busConfigs = new List<OtBusConfig>();

		if(isMainModule)
		{
			// Root bus configs have no ModuleId, and rows with Index -1 are excluded.
			busConfigs = Utils.DataTableToList<OtBusConfig>(DB.ExecuteDataset(@"SELECT Id, ModuleId, [Index], Name, MaxSize, [Type], ModuleStartIndex FROM tblOTBusConfig WHERE MainModuleId=@mainModuleId AND ModuleId IS NULL AND [INDEX] <> -1 ORDER BY [Index]", true, DB.NewDBParameter("@mainModuleId", moduleId)));
		}
		else
		{
			busConfigs = Utils.DataTableToList<OtBusConfig>(DB.ExecuteDataset(@"SELECT Id, ModuleId, [Index], Name, MaxSize, [Type], ModuleStartIndex FROM tblOTBusConfig WHERE ModuleId=@ModuleId ORDER BY [Index]", true, DB.NewDBParameter("@ModuleId", moduleId)));
		}

		foreach (OtBusConfig busConfig in busConfigs)
		{
			List<OtModule> otModules = Utils.DataTableToList<OtModule>(DB.ExecuteDataset(@"SELECT tblOTModule.Id, tblOTModule.Name, tblOTModule.ComponentType, tblOTModule.Route, tblOTModule.PositionInBusConfig,
                                tblOTModule.SerialNumber, tblOTModule.Model, tblOTModule.PartNumber, tblOTModule.Manufacturer, tblOTModule.Mac, tblOTModule.Firmware, tblOTModule.Width, tblOTModule.AssetId
                                FROM tblOTModule WHERE BusConfigId=@busConfigId ORDER BY PositionInBusConfig", true, DB.NewDBParameter("@busConfigId", busConfig.Id)));


			foreach (OtModule module in otModules)
			{
				// Recursion stops at modules that own no bus configs. Each module costs one bus
				// config query and one extended information query.
				module.BusConfigs = GetBusConfigsForModule(module.Id.ToString(), false);

				DataTable extendedInfoDT = DB.ExecuteDataset("SELECT [Key], [Value] FROM tblOTModuleExtendedInformation WHERE ModuleId=@moduleId", true, DB.NewDBParameter("@moduleId", module.Id));
				List<OtExtendedInfo> extendedInfos = new List<OtExtendedInfo>();
				foreach (DataRow row in extendedInfoDT.Rows)
				{
					extendedInfos.Add(new OtExtendedInfo
					{
						Key = row["Key"].ToString(),
						Value= row["Value"].ToString()
					});
				}
				module.ExtendedInfo = extendedInfos;
			}

			busConfig.OtModules = otModules;
		}

		return busConfigs;
	}
}
