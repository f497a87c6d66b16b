/*
 * Turns multi-binding values into a width, picking the rule by converter parameter; only
 * "ccWorkOrderNo" is handled, and any other parameter, no values or bad input give null.
 */
namespace CustomControl.UserClass {
	using System;
	using System.Windows.Data;
    using System.Linq;

    /// <summary>
    /// 因為Property Attribute Binding會爆炸性的增加Attribute，所以弄了
    /// 這個AttributeValueConverter，分類不同的功能，再透過parameter
    /// 去切換
    /// </summary>
    public class AttributeValueConverter : IMultiValueConverter {
        /// <summary>
        /// Expects values[0] as a bool and values[1] as a double; a value of another type or a
        /// missing second item throws, and the catch returns null.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            try {
                if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ToString())) {//當有傳入區分參數
                    if (values != null && values.Count() > 0) {
                        // Matching is exact and case-sensitive.
                        switch (parameter.ToString()) {//多個值的轉換
                            case "ccWorkOrderNo":
                                //因為標準量測值位於中央，所以必須根據內容
                                //是否有值，外層Grid是否外凸，2個值去同時決定
                                //得到Width。                                
                                bool isOutPut = (bool)values[0];
                                double Width = (double)values[1];
                                if (isOutPut) {
                                    return Width;
                                }
                                // Example: false with 60 gives 120; true with 60 gives 60.
                                return Width * 2.0;
                            default:
                                break;
                        }
                    }
                }
                return null;
            }
            catch {
                return null;
            }
        }

        /// <summary>
        /// Only one-way bindings are supported.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            throw new NotSupportedException();
        }
    }
}
