using System;

namespace LS.Models.Attributes
{
    /// <summary>Marks a page member whose value is made anew for each request and kept in no cache (the scanning report page's model).</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class NoCacheAttribute : Attribute
    {
    }
}
