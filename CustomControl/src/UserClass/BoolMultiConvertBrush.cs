/*
 * Picks a brush for a multi-binding from bound flags and candidate brushes; the parameter key
 * fixes how many values are read and in what order. Flags are checked in a fixed priority, so the
 * brush of the highest-priority true flag wins. Null comes back when the parameter is missing,
 * fewer than two values arrive, or a value is short, missing or of the wrong type, because bad
 * indexes and casts are caught. ConvertBack returns null.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;

namespace CustomControl.UserClass
{
    public class BoolMultiConvertBrush : IMultiValueConverter
    {
        public object Convert(object[] values, System.Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ToString()))
                {
                    // This checks only for at least two values, but the cases read five, three,
                    // thirteen and eleven values. A shorter array throws inside the try and yields
                    // null.
                    if (values.Count() > 1)
                    {
                        switch (parameter.ToString())
                        {
                            // Expects five values: flags at 0 and 1, brushes at 2 and 3, and a
                            // flag at 4. Flag 1 takes precedence. When it is true, the brush at 3
                            // is returned only if flag 4 is also true; otherwise the result is
                            // null, even if flag 0 is true. Example: {true, true, b2, b3, false}
                            // gives null, and {true, false, b2, b3, x} gives b2.
                            case ("ccTank"):
                                var flag_0 = (bool)values[0];
                                var flag_1 = (bool)values[1];
                                var brush_0 = (Brush)values[2];
                                var brush_1 = (Brush)values[3];
                                var flag_2 = (bool)values[4];

                                if (flag_1)
                                {
                                    if (flag_2)
                                    {
                                        return brush_1;
                                    }
                                }
                                else if (flag_0)
                                {
                                    return brush_0;
                                }

                                return null;

                            // Three values: a true flag at 0 picks the brush at 1, and false picks
                            // the brush at 2.
                            case ("ccWoBatchBatch"):
                                bool flag_3 = (bool)values[0];
                                var brush_2 = (Brush)values[1];
                                var brush_3 = (Brush)values[2];

                                if (flag_3)
                                {
                                    return brush_2;
                                }
                                else
                                {
                                    return brush_3;
                                }

                            #region ccSRun
                            // Thirteen values: flags at 0 to 6 and brushes at 7 to 12. Flag 6
                            // gates everything: when it is false, the brush at 12 is returned
                            // whatever the other flags say. When it is true, flag 5 or 4 picks the
                            // brush at 11, then flag 3 the brush at 10, flag 2 the one at 9, flag
                            // 1 the one at 8, and otherwise the brush at 7. Example: flag 6, flag
                            // 3 and flag 2 all true gives the brush at 10.
                            case ("ccSRunBackground"):
                                // flag_0, flag_1, brush_0 and brush_1 were declared in the ccTank
                                // case, and a switch shares one scope, so they are reassigned
                                // here. The names ending in _ avoid clashing with flag_2 and
                                // brush_2 from the earlier cases.
                                flag_0 = (bool)(values[0]);
                                flag_1 = (bool)(values[1]);
                                var flag_2_ = (bool)(values[2]);
                                var flag_3_ = (bool)(values[3]);
                                var flag_4 = (bool)(values[4]);
                                var flag_5 = (bool)(values[5]);
                                var flag_6 = (bool)(values[6]);
                                brush_0 = (Brush)(values[7]);
                                brush_1 = (Brush)(values[8]);
                                var brush_2_ = (Brush)(values[9]);
                                var brush_3_ = (Brush)(values[10]);
                                var brush_4 = (Brush)(values[11]);
                                var brush_5 = (Brush)(values[12]);

                                if (flag_6)
                                {
                                    if (flag_5 || flag_4)
                                    {
                                        return brush_4;
                                    }
                                    else if (flag_3_)
                                    {
                                        return brush_3_;
                                    }
                                    else if (flag_2_)
                                    {
                                        return brush_2_;
                                    }
                                    else if (flag_1)
                                    {
                                        return brush_1;
                                    }
                                    else if (flag_0)
                                    {
                                        return brush_0;
                                    }
                                    else
                                    {
                                        return brush_0;
                                    }
                                }
                                else
                                {
                                    return brush_5;
                                }

                            // Eleven values: flags at 0 to 5 and brushes at 6 to 10, in the same
                            // priority as the background case but with no gating flag. Flag 5 or 4
                            // gives the brush at 10, then flags 3, 2 and 1 give the brushes at 9,
                            // 8 and 7, and otherwise the brush at 6.
                            case ("ccSRunForeground"):
                                flag_0 = (bool)(values[0]);
                                flag_1 = (bool)(values[1]);
                                flag_2_ = (bool)(values[2]);
                                flag_3_ = (bool)(values[3]);
                                flag_4 = (bool)(values[4]);
                                flag_5 = (bool)(values[5]);
                                brush_0 = (Brush)(values[6]);
                                brush_1 = (Brush)(values[7]);
                                brush_2_ = (Brush)(values[8]);
                                brush_3_ = (Brush)(values[9]);
                                brush_4 = (Brush)(values[10]);
                                if (flag_5 || flag_4)
                                {
                                    return brush_4;
                                }
                                else if (flag_3_)
                                {
                                    return brush_3_;
                                }
                                else if (flag_2_)
                                {
                                    return brush_2_;
                                }
                                else if (flag_1)
                                {
                                    return brush_1;
                                }
                                else if (flag_0)
                                {
                                    return brush_0;
                                }
                                else
                                {
                                    return brush_0;
                                }
                                #endregion
                        }
                        // An unknown key sets the target to null.
                        return null;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
