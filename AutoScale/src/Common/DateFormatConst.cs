namespace Common
{
    /// <summary>
    /// Date formats of the printed labels (ElmeRen/Melvirix SwitchScale: print time, expiry date).
    /// </summary>
    public static class DateFormatConst
    {
        public const string ShowLongDateTimeFormat = "yyyy-MM-dd HH:mm:ss";
        public const string ShowDateFormat = "yyyy-MM-dd";
    }
}
