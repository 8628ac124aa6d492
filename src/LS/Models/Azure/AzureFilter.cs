using System.Collections.Generic;

namespace LS.Models.Azure
{
    /// <summary>The resource-group filters of an Azure scanning target.</summary>
    public class AzureFilter
    {
        public List<string> Filters { get; set; } = new List<string>();
    }
}
