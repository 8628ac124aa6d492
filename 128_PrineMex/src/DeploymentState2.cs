/*
 * Holds the working state of one deployment: the package, scan configuration, time service,
 * deployment logging, a WMI ManagementClass and three text values. Each value has its own get/set
 * method pair that stores or returns the field as is, with no checks or defaults.
 */
using System.Management;
using PrineMex.BL;
using PrineMex.Domain.Deployment;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Log;
using PrineMex.Utilities.Util;
using PrineMex.Utilities.Exceptions;

internal sealed class DeploymentState2
{
    private DeploymentPackage _package;

    private IScanConfig _scanConfig;

    private IDateTimeService _dateTimeService;

    private DeploymentLogging _deploymentLogging;

    private ManagementClass managementClass;

    private string _notificationSummary;

    private string _remoteLogLine;

    private string _remoteErrorLine;
    public DeploymentPackage GetDeploymentPackage() => _package;
    public void SetDeploymentPackage(DeploymentPackage v) => _package = v;
    public IScanConfig GetScanConfig() => _scanConfig;
    public void SetScanConfig(IScanConfig v) => _scanConfig = v;
    public IDateTimeService GetDateTimeService() => _dateTimeService;
    public void SetDateTimeService(IDateTimeService v) => _dateTimeService = v;
    public DeploymentLogging GetDeploymentLogging() => _deploymentLogging;
    public void SetDeploymentLogging(DeploymentLogging v) => _deploymentLogging = v;
    public ManagementClass GetManagementClass() => managementClass;
    public void SetManagementClass(ManagementClass v) => managementClass = v;
    /// <summary>
    /// The First pair reads and writes _notificationSummary, the Second pair _remoteLogLine and the
    /// Third pair _remoteErrorLine.
    /// </summary>
    public string GetFirstText() => _notificationSummary;
    public void SetFirstText(string v) => _notificationSummary = v;
    public string GetSecondText() => _remoteLogLine;
    public void SetSecondText(string v) => _remoteLogLine = v;
    public string GetThirdText() => _remoteErrorLine;
    public void SetThirdText(string v) => _remoteErrorLine = v;
}
