// Missing product code (Miletra.Discovery.Common.Registry): the Windows registry access 223's UpdateRegistryService
// goes through (registered on Windows only) and the names it writes.
using System.Runtime.Versioning;
using Microsoft.Win32;

namespace Miletra.Discovery.Common.Registry;

public interface IWindowsRegistryWrapper
{
    RegistryKey OpenSubKey(RegistryKey baseKey, string name, bool writable);
    void SetValue(RegistryKey key, string name, object value, RegistryValueKind valueKind);
}

[SupportedOSPlatform("windows")]
public class WindowsRegistryWrapper : IWindowsRegistryWrapper
{
    public RegistryKey OpenSubKey(RegistryKey baseKey, string name, bool writable) => baseKey.OpenSubKey(name, writable);
    public void SetValue(RegistryKey key, string name, object value, RegistryValueKind valueKind) => key.SetValue(name, value, valueKind);
}

public static class RegistryConstants
{
    public const string ServiceRegistryHiveFolderPath = @"SYSTEM\CurrentControlSet\Services";
    public const string PathEnvironmentVariableName = "PATH";
    public const string GoTraceBackEnvironmentVariableName = "GOTRACEBACK";
    public const string BinFolderName = "bin";
    public const string SingleValue = "1";
}
