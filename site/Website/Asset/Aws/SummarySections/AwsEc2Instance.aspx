<%@ Page Language="C#" Inherits="AssetSections.Assets_AssetSections_AwsEc2Instance" EnableViewState="false" %><%@ Reference VirtualPath="~/asset.master" %><%
    var path = LS.General.PathPrefix() + "Asset/Aws/SummarySections/awsconfig.aspx?AssetID=" + Request["AssetId"] + "&subdet=";
    Server.Execute(path + "AWSInterfaces");
    Server.Execute(path + "AWSVolumes");
    Server.Execute(path + "AWSSecurityGroups");
%>
