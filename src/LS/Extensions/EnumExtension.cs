using System;
using System.ComponentModel;

namespace LS.Extensions
{
    public static class EnumExtension
    {
        /// <summary>The value's [Description], else its name.</summary>
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var attr = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attr?.Description ?? value.ToString();
        }

        public static string GetDescription<T>(T value) where T : struct, Enum => GetDescription((Enum)value);
    }
}
