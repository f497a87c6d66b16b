/*
 * Reduces six state flags from a multi-binding to one SRunEnum value. On each conversion it raises
 * ccRunStateChange with that value before returning it. The parameter is ignored. Fewer than two
 * values, a short array or a non-bool value yields SRunEnum.Error without raising the event.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace CustomControl.UserClass
{
    public class BoolMultiConvertEnum : IMultiValueConverter
    {
        /// <summary>
        /// Raised from Convert with each computed state, including repeats of the previous state.
        /// </summary>
        public event OnClickEventArgs ccRunStateChange;
        public delegate void OnClickEventArgs(SRunEnum sRun);

        public object Convert(object[] values, System.Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (values.Count() > 1)
                {
                    var VisBool_0 = (bool)(values[0]);
                    var VisBool_1 = (bool)(values[1]);
                    var VisBool_2 = (bool)(values[2]);
                    var VisBool_3 = (bool)(values[3]);
                    var VisBool_4 = (bool)(values[4]);
                    var VisBool_5 = (bool)(values[5]);

                    SRunEnum sRun = SRunEnum.Error;

                    // Priority runs from index 5 down to 0. Flag 5 or 4 gives Error, then flag 3
                    // Continue, flag 2 Running, flag 1 Ready and flag 0 Auto; all false gives
                    // Manual. Example: {true, true, false, false, false, false} gives Ready.
                    if (VisBool_5 || VisBool_4)
                    {
                        sRun = SRunEnum.Error;
                    }
                    else if (VisBool_3)
                    {
                        sRun = SRunEnum.Continue;
                    }
                    else if (VisBool_2)
                    {
                        sRun = SRunEnum.Running;
                    }
                    else if (VisBool_1)
                    {
                        sRun = SRunEnum.Ready;
                    }
                    else if (VisBool_0)
                    {
                        sRun = SRunEnum.Auto;
                    }
                    else
                    {
                        sRun = SRunEnum.Manual;
                    }

                    // Handlers run synchronously inside the binding update. If a handler throws,
                    // the catch below returns Error even though the event has already fired.
                    if (ccRunStateChange != null)
                    {
                        ccRunStateChange(sRun);
                    }

                    return sRun;
                }
                else
                {
                    return SRunEnum.Error;
                }
            }
            catch (Exception ex)
            {
                return SRunEnum.Error;
            }
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
