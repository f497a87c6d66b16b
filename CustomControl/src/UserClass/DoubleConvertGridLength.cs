/*
 * Turns a double into a grid length whose unit depends on the parameter key: pixels for row-line
 * widths and ccWoBatch, star weights for the content keys. Null, a missing parameter or an unknown
 * key gives zero star.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CustomControl.UserClass
{
    public class DoubleConvertGridLength : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ToString()))
                {
                    if (value is null)
                        return new GridLength(0, GridUnitType.Star);

                    // Unboxing needs exactly a boxed double. An int or a string throws, and the
                    // catch returns zero star.
                    double doubleV = (double)value;
                    switch (parameter.ToString())
                    {
                        case ("ccTankRowLineWidth"):
                        case ("ccWoBatch"):
                            return new GridLength(doubleV, GridUnitType.Pixel);

                        // Example: 2 gives a 2* share, twice the space of a 1* sibling.
                        case ("ccTankContent"):
                            return new GridLength(doubleV, GridUnitType.Star);

                        case ("ccWoBatchContent"):
                            return new GridLength(doubleV, GridUnitType.Star);
                    }

                    return new GridLength(0, GridUnitType.Star);
                }
                else
                {
                    return new GridLength(0, GridUnitType.Star);
                }
            }
            catch
            {
                return new GridLength(0, GridUnitType.Star);
            }
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
