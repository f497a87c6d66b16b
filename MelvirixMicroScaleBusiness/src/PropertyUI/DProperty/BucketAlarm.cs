using ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;

namespace Melvirix.MicroScale.Business.PropertyUI.DProperty
{
    /// <summary>
    /// 料仓报警: the alarm flags of one bucket (written from AlarmNotify and ASFAB, after 006's
    /// CustomScale.Business.PropertyUI.BucketAlarm, raising the Melvirix AlarmEnum). A setter raises
    /// AlarmChange only when its flag flips, before the flag is stored.
    /// </summary>
    public class BucketAlarm
    {
        public delegate void AlarmChangeEventArgs(AlarmEnum AlarmType, int BucketNo, bool AlarmFlag);//会报报警触发和恢复
        public event AlarmChangeEventArgs AlarmChange;

        private bool _MeteringTimeout = false;
        private bool _MeteringOverproof = false;
        private bool _BelowLowLevel = false;

        public BucketAlarm(int BucketNo)
        {
            this.BucketNo = BucketNo;
        }

        public int BucketNo { get; set; }

        /// <summary>
        /// 计量超时
        /// </summary>
        public bool MeteringTimeout
        {
            get { return _MeteringTimeout; }
            set { Raise(ref _MeteringTimeout, value, AlarmEnum.TimeOut); }
        }

        /// <summary>
        /// 计量超差
        /// </summary>
        public bool MeteringOverproof
        {
            get { return _MeteringOverproof; }
            set { Raise(ref _MeteringOverproof, value, AlarmEnum.MeasuringSurplus); }
        }

        /// <summary>
        /// 低于下限
        /// </summary>
        public bool BelowLowLevel
        {
            get { return _BelowLowLevel; }
            set { Raise(ref _BelowLowLevel, value, AlarmEnum.LowLevel); }
        }

        private void Raise(ref bool flag, bool value, AlarmEnum AlarmType)
        {
            if (flag != value)
            {
                if (AlarmChange != null)
                {
                    AlarmChange(AlarmType, BucketNo, value);//报警触发和恢复
                }
                flag = value;
            }
        }
    }
}
