using ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;

namespace Melvirix.MicroScale.Business.PropertyUI.DProperty
{
    /// <summary>
    /// 秤报警: the alarm flags of one scale (written from AlarmNotify and ASFAB, after 006's
    /// CustomScale.Business.PropertyUI.ScaleAlarm, raising the Melvirix AlarmEnum). A setter raises
    /// AlarmChange only when its flag flips, before the flag is stored.
    /// </summary>
    public class ScaleAlarm
    {
        public delegate void AlarmChangeEventArgs(AlarmEnum AlarmType, int ScaleNo, bool AlarmFlag);//会报报警触发和恢复
        public event AlarmChangeEventArgs AlarmChange;

        private bool _WeightCheckingOverproof = false;
        private bool _Abnormal = false;
        private bool _StableTimeOut = false;
        private bool _MotorOverload = false;

        public ScaleAlarm(int ScaleNo)
        {
            this.ScaleNo = ScaleNo;
        }

        public int ScaleNo { get; set; }

        /// <summary>
        /// 称量超差
        /// </summary>
        public bool WeightCheckingOverproof
        {
            get { return _WeightCheckingOverproof; }
            set { Raise(ref _WeightCheckingOverproof, value, AlarmEnum.ScaleWeightChecking); }
        }

        /// <summary>
        /// 异常
        /// </summary>
        public bool Abnormal
        {
            get { return _Abnormal; }
            set { Raise(ref _Abnormal, value, AlarmEnum.Abnormal); }
        }

        /// <summary>
        /// 稳定搜索超时
        /// </summary>
        public bool StableTimeOut
        {
            get { return _StableTimeOut; }
            set { Raise(ref _StableTimeOut, value, AlarmEnum.StableTimeOut); }
        }

        /// <summary>
        /// 电机过载
        /// </summary>
        public bool MotorOverload
        {
            get { return _MotorOverload; }
            set { Raise(ref _MotorOverload, value, AlarmEnum.MotorOverload); }
        }

        private void Raise(ref bool flag, bool value, AlarmEnum AlarmType)
        {
            if (flag != value)
            {
                if (AlarmChange != null)
                {
                    AlarmChange(AlarmType, ScaleNo, value);//报警触发和恢复
                }
                flag = value;
            }
        }
    }
}
