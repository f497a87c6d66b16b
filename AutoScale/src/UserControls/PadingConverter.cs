/*
 * Turns a numeric binding value into a Thickness that pads only the right side, so 12.0 becomes
 * Thickness(0, 0, 12, 0).
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;
namespace AutoScale.UserControls
{
    public class PadingConverter : IValueConverter
    {
        #region IValueConverter 메서드

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The unboxing cast needs a boxed double; a value of any other type throws.
            return new Thickness(0, 0, (double)value, 0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion IValueConverter 메서드 끝    
    }
}
