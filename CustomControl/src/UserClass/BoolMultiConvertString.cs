/*
 * Builds display text for a multi-binding from flags and bound strings; the parameter key fixes
 * the layout of the values. A missing parameter, fewer than two values or an unknown key gives an
 * empty string. Any exception, such as a short array or a wrong type, gives null instead.
 * ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace CustomControl.UserClass
{
    public class BoolMultiConvertString : IMultiValueConverter
    {
        public object Convert(object[] values, System.Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ToString()))
                {
                    // Each case reads at least three values, so a two-value array passes this
                    // check, then fails inside the case and lands in the catch.
                    if (values.Count() > 1)
                    {
                        switch (parameter.ToString())
                        {
                            // Three values: a true flag at 0 picks the string at 2, and false
                            // picks the string at 1.
                            case ("ccWoBatch"):
                                bool flag_0 = (bool)(values[0]);
                                var str_0 = (string)(values[1]);
                                var str_1 = (string)(values[2]);

                                if (flag_0)
                                {
                                    return str_1;
                                }
                                else
                                {
                                    return str_0;
                                }

                            // Four values: when the flag is true, the three strings are joined
                            // with slashes; otherwise only the first is shown. Example: "A", "B",
                            // "C" with true gives "A/B/C", and with false gives "A". A null string
                            // formats as empty, so "A", null, "C" gives "A//C".
                            case ("ccWoBatchBT"):
                                bool flag_1 = (bool)(values[0]);
                                var str_B = (string)(values[1]);
                                var str_T = (string)(values[2]);
                                var str_t = (string)(values[3]);

                                if (flag_1)
                                {
                                    return $@"{str_B}/{str_T}/{str_t}";
                                }
                                else
                                {
                                    return str_B;
                                }

                            // Twelve values: six flags at 0 to 5 and six labels at 6 to 11, in the
                            // same priority order as BoolMultiConvertEnum. Flag 5 or 4 gives the
                            // label at 11, then flag 3 the label at 10, flag 2 at 9, flag 1 at 8
                            // and flag 0 at 7; all false gives the label at 6.
                            case ("ccSRun"):
                                var VisBool_0 = (bool)(values[0]);
                                var VisBool_1 = (bool)(values[1]);
                                var VisBool_2 = (bool)(values[2]);
                                var VisBool_3 = (bool)(values[3]);
                                var VisBool_4 = (bool)(values[4]);
                                var VisBool_5 = (bool)(values[5]);
                                var str_sManual = (string)(values[6]);
                                var str_sAuto = (string)(values[7]);
                                var str_sReady = (string)(values[8]);
                                var str_sRunning = (string)(values[9]);
                                var str_sPause = (string)(values[10]);
                                var str_sError = (string)(values[11]);

                                if (VisBool_5 || VisBool_4)
                                {
                                    return str_sError;
                                }
                                else if (VisBool_3)
                                {
                                    return str_sPause;
                                }
                                else if (VisBool_2)
                                {
                                    return str_sRunning;
                                }
                                else if (VisBool_1)
                                {
                                    return str_sReady;
                                }
                                else if (VisBool_0)
                                {
                                    return str_sAuto;
                                }
                                else
                                {
                                    return str_sManual;
                                }
                        }

                        return "";
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return "";
                }
            }
            catch (Exception ex)
            {
                // Unlike the empty-string fallbacks above, a failure returns null here.
                return null;
            }
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
