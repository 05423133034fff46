/*
 * Attribute, allowed on fields only, that stores the display text passed to its constructor in the
 * read-only Description property.
 */
using System;

namespace DraraDor.Utils.Helpers
{
    /// <summary>
    /// 枚举值的显示文本
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LocalizedDescriptionAttribute : Attribute
    {
        public LocalizedDescriptionAttribute(string description)
        {
            Description = description;
        }

        public string Description { get; }
    }
}
