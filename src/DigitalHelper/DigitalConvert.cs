/*
 * Converts loosely typed values to a string or a bool, falling back to a supplied default when the
 * input is missing or cannot be parsed.
 */
using System;

namespace Solredex.CC.DigitalHelper
{
    public static class DigitalConvert
    {
        /// <summary>
        ///     转为字符串，null 或 DBNull 时返回默认值
        /// </summary>
        public static string ToString(object value, string defaultValue)
        {
            // DBNull is handled so database column values can be passed in directly.
            if (value == null || value is DBNull)
            {
                return defaultValue;
            }
            return value.ToString();
        }

        /// <summary>
        ///     转为布尔值，无法转换时返回默认值
        /// </summary>
        public static bool ToBool(string value, bool defaultValue)
        {
            bool result;
            // TryParse ignores case and surrounding whitespace, so "True" and " false " both
            // parse. Text such as "不限", or null, gives defaultValue.
            return bool.TryParse(value, out result) ? result : defaultValue;
        }
    }
}
