using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace Miletra.EF.Toolkit.Extensions;

internal static class ReflectionHelper
{
    /// <summary>
    /// Keyed by runtime type and name, so each object resolves against its own type, not a base
    /// type. A failed lookup throws inside the factory, so nothing is stored and the search repeats
    /// on the next call.
    /// </summary>
    private static readonly ConcurrentDictionary<(Type, string), PropertyInfo> s_propertyCache = new();

    /// <summary>
    /// GetOrAdd may run the factory more than once under concurrent first use. The static lambda
    /// captures nothing and reads its inputs only from the key.
    /// </summary>
    [RequiresUnreferencedCode("Uses Type.GetProperty to resolve properties by name at runtime.")]
    private static PropertyInfo GetCachedProperty(Type type, string propertyName) =>
        s_propertyCache.GetOrAdd((type, propertyName), static key =>
        {
            var (t, name) = key;
            // Name matching is case-sensitive and finds only public properties.
            return t.GetProperty(name)
                ?? throw new InvalidOperationException($"Property '{name}' not found on type '{t.Name}'.");
        });

    /// <summary>
    /// Gets the value of a property using its name.
    /// </summary>
    /// <param name="sourceObject">The object from which to get the property value.</param>
    /// <param name="propertyName">The name of the property whose value is to be retrieved.</param>
    /// <returns>The value of the specified property.</returns>
    [RequiresUnreferencedCode("Uses reflection to access property values by name.")]
    internal static object? GetPropertyValue(this object sourceObject, string propertyName) =>
        GetCachedProperty(sourceObject.GetType(), propertyName).GetValue(sourceObject, null);

    /// <summary>
    /// Sets the value of a property using its name.
    /// </summary>
    /// <param name="sourceObject">The object on which to set the property value.</param>
    /// <param name="propertyName">The name of the property whose value is to be set.</param>
    /// <param name="value">The value to set on the specified property.</param>
    [RequiresUnreferencedCode("Uses reflection to set property values by name.")]
    internal static void SetPropertyValue(this object sourceObject, string propertyName, object? value) =>
        GetCachedProperty(sourceObject.GetType(), propertyName).SetValue(sourceObject, value);
}
