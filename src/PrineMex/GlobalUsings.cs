// 128 was built with these implicit usings only (the SDK's full set makes System.IO and the
// configuration/task-scheduler names ambiguous in its files).
global using System;
global using System.Collections.Generic;
global using System.Linq;
global using System.Threading.Tasks;
// Names two imported namespaces both declare in 128's files: the SNMP OID and 128's own deployment task handler.
global using Oid = SnmpSharpNet.Oid;
global using ITaskHandler = PrineMex.Deployment.ITaskHandler;
global using ConfigurationManager = System.Configuration.ConfigurationManager;
global using DbDataAdapter = System.Data.Common.DbDataAdapter;
// 128's ServiceCollectionExtensions names the log category records of Miletra.Logging.LogSections by the last namespace part.
global using LogSections = Miletra.Logging.LogSections;
// [SVC-4] 128's vCenter names are 165's scanning results (the scan's Esxi/VCenter are what 165's clients return).
global using Esxi = Miletra.VCenterScanning.Domain.Esxi;
global using VmwareNetwork = Miletra.VCenterScanning.Domain.VmwareNetwork;
global using VmwareProductInfo = Miletra.VCenterScanning.Domain.VmwareProductInfo;
