/*
 * Converts a nullable boolean into display text for WPF bindings: null gives an empty string, true
 * gives "女" and false gives "男". ConvertBack throws, so the converter only supports one-way
 * bindings.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Globalization;
using System.Windows.Data;

namespace Solredex.CC.SearchContact
{
    public class SexControl : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Empty;
            if (value == null)
            {
                return result;
            }
            // Any non-null value that is not a bool makes this unboxing cast throw
            // InvalidCastException.
            bool isTrue = (bool)value;
            if (isTrue)
            {
                return "女";
            }
            else
            {
                return "男";
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
