/*
 * Per-user settings for the manual scale, kept through ApplicationSettingsBase. Each property
 * reads and writes its value by name, and the values are stored for the current Windows user once
 * Save is called. Default is the one shared instance.
 */
using System.Configuration;

namespace AutoScale.Properties
{
    /// <summary>
    /// 用户设定(手工磅): 零点上下限, 零点/称重稳定次数, 桶盖自动关闭时间, 手动去皮; ScaleSetting 修改后 Save()
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes from different threads are
        /// serialized.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// User scoped, so changed values are kept per user after Save; the "0" default is parsed
        /// as decimal 0.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public decimal ZeroUpperlimit
        {
            // The indexer key must match the property name; a mismatch throws at run time.
            get { return (decimal)this["ZeroUpperlimit"]; }
            set { this["ZeroUpperlimit"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public decimal ZeroLowerlimit
        {
            get { return (decimal)this["ZeroLowerlimit"]; }
            set { this["ZeroLowerlimit"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public decimal ZeroStableTimes
        {
            get { return (decimal)this["ZeroStableTimes"]; }
            set { this["ZeroStableTimes"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public decimal WeightStableTimes
        {
            get { return (decimal)this["WeightStableTimes"]; }
            set { this["WeightStableTimes"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public decimal BucketAutoCloseTime
        {
            get { return (decimal)this["BucketAutoCloseTime"]; }
            set { this["BucketAutoCloseTime"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool IsManualTare
        {
            get { return (bool)this["IsManualTare"]; }
            set { this["IsManualTare"] = value; }
        }
    }
}
