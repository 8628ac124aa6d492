// 128's enum helper (missing): the [Description] text of an enum value, else its name.
using System.ComponentModel;
using System.Reflection;

namespace PrineMex.Utilities;

public static class EnumExtensions
{
    public static string GetDescription(this Enum value) =>
        value.GetType().GetField(value.ToString())?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? value.ToString();
}
