namespace Common
{
    /// <summary>
    /// Formatting helpers of the label codes.
    /// </summary>
    public static class FormatHelper
    {
        /// <summary>
        /// Mod 10 check digit of a code (the weighing label's mark code ends with it): from the
        /// right, the characters weigh 3, 1, 3, 1...; a digit counts its value, any other character
        /// its character code. The digit is what brings the weighted sum up to a multiple of 10,
        /// e.g. "12345" gives 7.
        /// </summary>
        public static string Mod10(string code)
        {
            int sum = 0;
            int weight = 3;
            for (int i = code.Length - 1; i >= 0; i--)
            {
                char c = code[i];
                sum += weight * (char.IsDigit(c) ? c - '0' : c);
                weight = weight == 3 ? 1 : 3;
            }
            return ((10 - sum % 10) % 10).ToString();
        }
    }
}
