// Missing product code (Miletra.Discovery.Common.IniFile): 223's ServiceSettingProvider takes it but calls nothing on it.
namespace Miletra.Discovery.Common.IniFile;

public interface IIniFileManager;

public class IniFileManager : IIniFileManager;
