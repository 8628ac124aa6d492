/*
 * Builds one SQL query for an asset's network interfaces, joined with its calculated IP address
 * and any connected switch and port. The result is stored in Networks for the page to render.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using LS;
using LS.Data;
using LS.Helpers;

public partial class Asset_Aws_Network : Page
{
   protected LsDataTable Networks;

   protected void Page_Load(object sender,
                            EventArgs e)
   {
      int assetId;
      // If AssetID is missing or not an integer, assetId stays 0, so the query looks up asset 0.
      int.TryParse(Request["AssetID"], out assetId);

      StringBuilder SQL = new StringBuilder("");

      SQL.Append("select ");
      SQL.Append(" iNetwork.phys_address as Mac, ");
      SQL.Append(" iNetwork.lastseen,");
      SQL.Append(" vAssetCalc.ip_address as ipaddress,");
      SQL.Append(" iNetwork.ifdescription,");
      SQL.Append(" vNetworkChange.assetid as switchassetid,");
      SQL.Append(" vNetworkChange.assetname as switchassetname,");
      SQL.Append(" iNetwork.portname,");
      SQL.Append(" iNetwork.ifIndex,");
      SQL.Append(" iNetwork.ifName,");
      SQL.Append(" iNetwork.ifAlias");
      SQL.Append(" from vAssetCalc ");
      // Left outer joins keep the vAssetCalc row even when no interface or switch matches, with
      // those columns left null.
      SQL.Append(" left outer join iNetwork on iNetwork.assetid=vAssetCalc.assetid and(iNetwork.lastseen =vAssetCalc.lastseen or(len(iNetwork.phys_address) = 6 and iNetwork.ifDescription <> '-1'))");
      SQL.Append(" and iNetwork.status<>4");
      SQL.Append(" left outer join vNetworkChange on iNetwork.networkid=vNetworkChange.networkid");
      SQL.Append(" and vNetworkChange.subnetid=vAssetCalc.ip_subnetmask");
      SQL.Append(" WHERE vAssetCalc.typeid = 50001 and vAssetCalc.assetid = " + assetId + " ");
      SQL.Append(" order by iNetwork.ifDescription, vAssetCalc.ip_address");

      Networks = new LsDataTable(SQL.ToString());
   }
}
