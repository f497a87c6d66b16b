/*
 * Picks one of two embedded bitmaps for a bool binding, keyed by the converter parameter, and
 * converts it to a WPF BitmapSource through BConverterB. A null value, missing parameter, unknown
 * key or non-bool value gives null, so the bound image shows nothing.
 */
using System.Globalization;
using System.Windows.Data;

namespace CustomControl.UserClass
{
    public class BoolConvertImage : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ToString()))
                {
                    if (value is null)
                        return null;

                    // A non-bool value throws here, and the catch returns null.
                    bool flag = (bool)value;
                    switch (parameter.ToString())
                    {
                        case ("ccTankLock"):
                            // true shows the Unlock image and false shows the _lock image.
                            if (flag == true)
                            {
                                // Each call builds a new BitmapSource from the resource;
                                // BitmapToBitmapSource returns null if that fails.
                                return BConverterB.BitmapToBitmapSource(CustomControl.Properties.Resources.Unlock);
                            }
                            else
                            {
                                return BConverterB.BitmapToBitmapSource(CustomControl.Properties.Resources._lock);
                            }

                        case ("BarrelType"):
                            // false shows pulley and true shows Helix.
                            if (flag == false)
                            {
                                return BConverterB.BitmapToBitmapSource(CustomControl.Properties.Resources.pulley);
                            }
                            else
                            {
                                return BConverterB.BitmapToBitmapSource(CustomControl.Properties.Resources.Helix);
                            }

                        case ("ccWoBatchScaleAlarm"):
                            // false shows Meter and true shows MeterRed.
                            if (flag == false)
                            {
                                return BConverterB.BitmapToBitmapSource(CustomControl.Properties.Resources.Meter);
                            }
                            else
                            {
                                return BConverterB.BitmapToBitmapSource(CustomControl.Properties.Resources.MeterRed);
                            }
                    }

                    return null;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
