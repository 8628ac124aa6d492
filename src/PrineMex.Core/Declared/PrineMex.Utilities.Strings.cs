// Declared for the callers in 128_PrineMex; here so that the tsysconfig row in this assembly can hold it.
namespace PrineMex.Utilities.Strings;

public enum InstallationMode { Default, InventoryAnalyzer, Active, OfflineAndLocalOnly, OnPrem, ScanningClient, Unsupported }
