using PrineMex.Utilities;

namespace PrineMex.Domain.Registry;

/// <summary>The registry values a Windows scan reads (hive, key, value name); wow6432 picks the 32-bit view of SOFTWARE.</summary>
public static partial class RegistryValues
{
    private static string CurrentVersion(bool wow6432) => (wow6432 ? @"SOFTWARE\WOW6432Node" : "SOFTWARE") + @"\Microsoft\Windows NT\CurrentVersion";

    private static RegistryValue Machine(string key, string value) => new() { RegHive = RegHive.HKEY_LOCAL_MACHINE, Key = key, Value = value };

    public static RegistryValue DisplayVersion(bool wow6432) => Machine(CurrentVersion(wow6432), "DisplayVersion");

    public static RegistryValue ReleaseId(bool wow6432) => Machine(CurrentVersion(wow6432), "ReleaseId");

    public static RegistryValue Ubr(bool wow6432) => Machine(CurrentVersion(wow6432), "UBR");

    public static RegistryValue KeyboardLayout(string layoutId, string valueName) => Machine(@"SYSTEM\CurrentControlSet\Control\Keyboard Layouts\" + layoutId, valueName);

    public static RegistryValue SystemRoot { get; set; } = Machine(CurrentVersion(false), "SystemRoot");

    public static RegistryValue WinDir { get; set; } = Machine(@"SYSTEM\CurrentControlSet\Control\Session Manager\Environment", "windir");
}
