/*
 * Fills a caller-supplied dictionary from the children of a configuration section, keyed by each
 * child's key and with its value passed through a caller-supplied converter.
 */
using Microsoft.Extensions.Configuration;
using System;
using System.Collections.Generic;

namespace Miletra.Discovery.Common.Extensions.Options;

public static class OptionsExtensions
{
    /// <summary>
    /// Binds the section contents as a dictionary object.
    /// </summary>
    public static void Bind<T0, T1>(this IConfigurationSection configSection, T0 dictionary, Func<string, T1?> converter)
        where T0 : class, IDictionary<string, T1>
    {
        // A null child value reaches the converter as an empty string, and Add on a key already
        // present is rejected by the dictionary.
        configSection.GetChildren().ForEach(section => dictionary.Add(section.Key, converter(section.Value ?? string.Empty)!));
    }
}
