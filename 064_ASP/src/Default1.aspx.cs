using LS;
using LS.Controllers;
using LS.CustomControls;
using LS.DbComponents;
using LS.Enums;
using LS.Models.Settings.Connectors.BuiltIn.Scan;
using Microsoft.Win32;
using WebInterface;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Configuration;
using LS.Entities;
using LS.Logic.Identification;
using LS.Logic.InventoryThread;
using LS.Logic.InventoryThread.InventoryBuilders;
using LS.Logic.InventoryThread.InventoryBuilders.Implementations;
using LS.Models.AddAwsScan;
using LS.Models.AddAzureScan;
using LS.Models.AddEntraIdScan;
using LS.Models.AddOffice365Scan;
using LS.Models.AddOffice365V2Scan;
using LS.Services;
using LS.Stages.DeployAgent;

public partial class scanning_Credentials_Default : Page
{
}
