/*
 * Maps a bool to a single letter for the "ccTank" key: true gives "P" and false gives "S". Null or
 * non-bool values, missing parameters, other keys and exceptions all give an empty string.
 */
using System.Globalization;
using System.Windows.Data;

namespace CustomControl.UserClass
{
    public class BoolConvertString : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ToString()))
                {
                    if (value is null)
                        return "";

                    // Unboxing a non-bool throws, and the catch returns "".
                    bool flag = (bool)value;
                    switch (parameter.ToString())
                    {
                        case ("ccTank"):
                            if (flag == true)
                            {
                                return "P";
                            }
                            else
                            {
                                return "S";
                            }
                    }

                    return "";
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                return "";
            }
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
