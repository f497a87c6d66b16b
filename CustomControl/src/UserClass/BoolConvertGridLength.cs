/*
 * Maps a bool binding to a grid row or column size, chosen by the converter parameter. A missing
 * parameter, null value, unknown key or failed cast each yields a zero star length. Only one-way
 * conversion is supported.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CustomControl.UserClass
{
    public class BoolConvertGridLength : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ToString()))
                {
                    if (value is null)
                        return new GridLength(0, GridUnitType.Star);

                    // Unboxing throws for anything but a boolean, and the catch then returns the
                    // zero star length.
                    bool flag = (bool)value;
                    switch (parameter.ToString())
                    {
                        case ("ccWoBatchI"):
                            // true sizes the row or column to its content (Auto ignores the 0),
                            // and false collapses it to zero pixels.
                            if (flag == true)
                            {
                                return new GridLength(0, GridUnitType.Auto);
                            }
                            else
                            {
                                return new GridLength(0, GridUnitType.Pixel);
                            }

                        case ("ccWoBatchB"):
                            // true takes one star share of the remaining space, and false
                            // collapses to zero pixels.
                            if (flag == false)
                            {
                                return new GridLength(0, GridUnitType.Pixel);
                            }
                            else
                            {
                                return new GridLength(1, GridUnitType.Star);
                            }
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
