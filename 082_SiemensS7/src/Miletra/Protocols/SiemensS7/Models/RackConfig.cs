/*
 * Mutable description of one rack: its index, name, size limit, type and contained modules.
 */
namespace Miletra.Protocols.SiemensS7.Models;

public class RackConfig
{
    public ushort RackIndex { get; set; }
    
    public string Name { get; set; } = string.Empty;
    
    public ushort MaxSize { get; set; }
    
    public RackType Type { get; init;  }
        
    public List<SiemensS7Module> Modules { get; set; } = new List<SiemensS7Module>();
    
    /// <summary>
    /// Defaults to 1 and can be set only at initialization.
    /// </summary>
    public ushort ModuleStartIndex { get; init;  } = 1;
}
