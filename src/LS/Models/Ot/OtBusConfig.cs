using System;
using System.Collections.Generic;

namespace LS.Models.Ot
{
    /// <summary>A bus configuration (rack, backplane) of an OT main module or of a module within it, with the modules in its slots (tblOTBusConfig).</summary>
    public class OtBusConfig
    {
        public Guid Id { get; set; }
        public Guid? ModuleId { get; set; }
        public int Index { get; set; }
        public string Name { get; set; }
        public int? MaxSize { get; set; }
        public string Type { get; set; }
        public int? ModuleStartIndex { get; set; }
        public List<OtModule> OtModules { get; set; } = new List<OtModule>();
    }
}
