/*
 * Turns a bool into Visible or Collapsed according to the parameter key; the keys differ in which
 * bool value shows the element. Collapsed, never Hidden, is the fallback for null, missing
 * parameters, unknown keys, non-bool values and exceptions, so an element that is not shown takes
 * no layout space.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CustomControl.UserClass
{
    public class BoolConvertVisibility : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ToString()))
                {
                    if (value is null)
                        return Visibility.Collapsed;

                    bool flag = (bool)value;
                    switch (parameter.ToString())
                    {
                        // Only true shows the element. false breaks out of the switch and reaches
                        // the Collapsed fallback below.
                        case ("ccWoBatch"):
                            if (flag == true)
                            {
                                return Visibility.Visible;
                            }
                            break;

                        case ("ccTankBarrelType"):
                            // Inverted: false shows the element and true collapses it.
                            if (flag == false)
                            {
                                return Visibility.Visible;
                            }
                            else
                            {
                                return Visibility.Collapsed;
                            }

                        case ("ccWoBatchScaleImage"):
                            // true shows and false collapses, the same as ccControlLevelShow.
                            if (flag == false)
                            {
                                return Visibility.Collapsed;
                            }
                            else
                            {
                                return Visibility.Visible;
                            }

                        case "ccControlLevelShow":
                            if (flag == false)
                            {
                                return Visibility.Collapsed;
                            }
                            else
                            {
                                return Visibility.Visible;
                            }
                    }

                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
            catch
            {
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
