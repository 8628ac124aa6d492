using System;
using System.Linq;

namespace Miletra.EF.Toolkit.Extensions;

internal static class TypeExtensions
{
    /// <summary>
    /// Returns a formatted name. Useful for generic names.
    /// </summary>
    internal static string GetFormattedName(this Type type)
    {
        ArgumentNullException.ThrowIfNull(type);
        // Strips the arity suffix and recurses into the arguments, e.g. Dictionary`2 becomes
        // "Dictionary<String, List<Int32>>".
        return type.IsGenericType
            ? $"{type.Name[..type.Name.IndexOf('`')]}<{string.Join(", ", type.GetGenericArguments().Select(x => x.GetFormattedName()))}>"
            : type.Name;
    }
}
