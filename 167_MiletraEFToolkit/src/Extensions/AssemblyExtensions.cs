/*
 * Lists an assembly's types; when some fail to load, it returns only those that did load instead
 * of throwing.
 */
using System.Linq;
using System.Reflection;
using System;

namespace Miletra.EF.Toolkit.Extensions;

internal static class AssemblyExtensions
{
    internal static Type[] TryGetTypes(this Assembly assembly)
    {
        try
        {
            return assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException rtle)
        {
            return rtle.Types.OfType<Type>().ToArray();
        }
    }
}
