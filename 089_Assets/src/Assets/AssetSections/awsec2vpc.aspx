<%@ Page Language="C#" CodeFile="AwsEc2VPC.aspx.cs" Inherits="Assets.AssetSections.Assets_AssetSections_AwsEc2VPC" EnableViewState="false" %><%@ Reference VirtualPath="~/asset.master" %><%
    var path = LS.General.PathPrefix() + "Asset/Aws/SummarySections/awsconfig.aspx?AssetID=" + Request["AssetId"] + "&subdet=";
    Server.Execute(path + "AWSSubnets");
    Server.Execute(path + "AWSVPCSecurityGroups");
    Server.Execute(path + "AWSInstances");
%>
