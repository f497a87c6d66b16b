/*
 * Declares the void callback signatures nested in the partial Scale class. Every signature with a
 * dictionary pairs its int-keyed values with an enum value or an int bucket, so a single callback
 * type can carry several kinds of data.
 */
namespace Melvirix.MicroScale.Business.CustomScale
{
    using DriverServiceEx;
    using DriverServiceEx.Device;
    using Melvirix.MicroScale.Business.CustomScale.component;
    using Melvirix.MicroScale.Business.Common;
    using Melvirix.MicroScale.Business.Common.SystemManage;
    using System.Collections.Generic;
    using System.Windows.Threading;
    using SystemEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;

    internal partial class Scale
    {
        /// <summary>
        /// Passes a scale number together with a weight as a double.
        /// </summary>
        public delegate void CheckScaleEventArgs(int ScaleNo, double Weight);

        public delegate void DeviceActionEventArgs();

        /// <summary>
        /// Same shape as DeviceActionEventArgs, plus one int flag.
        /// </summary>
        public delegate void DeviceActionParamEventArgs(int Flag);

        public delegate void DicBucketDoubleEventArgs(int bucket, Dictionary<int, double> dicValue);

        public delegate void DicDoubleEventArgs(SystemEnum.DicDoubleFlagEnum DicDoubleFlag, Dictionary<int, double> dicValue);

        /// <summary>
        /// Shares the SystemSettingTypeEnum parameter with GetDoubleValueEventArgs; the two differ
        /// only in the dictionary's value type, bool here and double there.
        /// </summary>
        public delegate void GetBoolenValueEventArgs(SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, bool> dicValue);

        public delegate void GetDoubleValueEventArgs(SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, double> dicValue);

        /// <summary>
        /// Pairs a bool with an array of client handles of any length.
        /// </summary>
        public delegate void ManualSignalEventArgs(bool WB, int[] ClientHandle);

        /// <summary>
        /// Keyed by RealTimeFlagEnum rather than a settings type, with bool values.
        /// </summary>
        public delegate void RealTimeValueEventArgs(SystemEnum.RealTimeFlagEnum RealTimeFlag, Dictionary<int, bool> dicValue);

        /// <summary>
        /// Carries only the settings type, with no values.
        /// </summary>
        public delegate void SaveParameterActionEventArgs(SystemEnum.SystemSettingTypeEnum systemSettingType);
    }
}
