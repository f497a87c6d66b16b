/*
 * Converts PLC hex-string readings to integers through one shared instance, and can narrow a
 * one-register value to signed 16-bit.
 */
namespace ModbusTCP.DTC
{
    /// <summary>
    /// PLC读值(十六进制字符串)转换
    /// </summary>
    public class FunctionHelper
    {
        private static FunctionHelper _instance = new FunctionHelper();

        public static FunctionHelper GetIns()
        {
            return _instance;
        }

        /// <summary>
        /// 十六进制字符串转十进制; isSigned 时一个寄存器(4位以内)按有符号16位取值, 如 "FFFF" 为 -1
        /// </summary>
        public int Convert16To10(string value, bool isSigned)
        {
            int i = Common.Function.GetIns().Convert16To10(value);
            // Only strings of four hex digits or fewer are narrowed. A longer string such as
            // "1FFFF" keeps the unsigned result.
            return isSigned && value.Trim().Length <= 4 ? (short)i : i;
        }
    }
}
