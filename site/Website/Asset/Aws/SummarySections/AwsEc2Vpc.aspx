<%@ Page Language="C#" AutoEventWireup="true" Inherits="AssetSections.Assets_AssetSections_AwsEc2VPC" %><%@ Reference VirtualPath="~/asset.master" %><%
   var srcPath = LS.General.PathPrefix() + "Asset/Aws/SummarySections/awsconfig.aspx?AssetID=" + Request["AssetId"] + "&subdet=";

   Server.Execute(srcPath + "AWSSubnets");
   Server.Execute(srcPath + "AWSVPCSecurityGroups");
   Server.Execute(srcPath + "AWSInstances");
%>
