/*
 * Holds four alarm flags for one scale and reports each change of state through AlarmChange with
 * the scale number and the new flag. There is no sub-code as in MachineAlarm; each property picks
 * its own AlarmEnum value (ScaleWeightChecking, Abnormal, StableTimeOut, MotorOverload). Setters
 * ignore unchanged values and call handlers before updating the field.
 */
using SystemEnum = CustomScale.Business.Common.SystemManage.SystemEnum;

namespace CustomScale.Business.PropertyUI
{
    /// <summary>
    /// 轨道秤报警
    /// </summary>
    public class ScaleAlarm
    {
        public delegate void AlarmChangeEventArgs(SystemEnum.AlarmEnum AlarmType, int ScaleNo, bool AlarmFlag);//会报报警触发和恢复
        public event AlarmChangeEventArgs AlarmChange;
         
        /// <summary>
        /// Sent as the ScaleNo argument of every event; the constructor sets it, and it stays
        /// writable afterwards.
        /// </summary>
        private int _ScaleNo;
        /// <summary>
        /// 称重校验超重
        /// </summary>
        private bool _WeightCheckingOverproof = false;
        /// <summary>
        /// 秤的异常
        /// </summary>
        private bool _Abnormal = false;
        /// <summary>
        /// 稳定时间超时
        /// </summary>
        private bool _StableTimeOut = false;
        /// <summary>
        /// 电机过载
        /// </summary>
        private bool _MotorOverload = false;

        public ScaleAlarm(int ScaleNo)
        {
            this.ScaleNo = ScaleNo;
        }
        public int ScaleNo { get => _ScaleNo; set => _ScaleNo = value; }

        #region 单秤报警

        /// <summary>
        /// 称重校验超重
        /// </summary>
        public bool WeightCheckingOverproof
        {
            get
            {
                return this._WeightCheckingOverproof;
            }
            set
            {
                // WeightCheckingOverproof is reported as AlarmEnum.ScaleWeightChecking, which
                // differs from the property name, so subscribers must match on that enum value.
                if (_WeightCheckingOverproof != value)
                {
                    if (AlarmChange != null)
                    {
                        AlarmChange(SystemEnum.AlarmEnum.ScaleWeightChecking, ScaleNo, value);//报警触发和恢复
                    }
                    _WeightCheckingOverproof = value;
                }
            }
        }
        /// <summary>
        /// 秤的异常
        /// </summary>
        public bool Abnormal
        {
            get
            {
                return this._Abnormal;
            }
            set
            {
                if (_Abnormal != value)
                {
                    // Handlers that read Abnormal during the call see the old state; the new state
                    // arrives as AlarmFlag.
                    if (AlarmChange != null)
                    {
                        AlarmChange(SystemEnum.AlarmEnum.Abnormal, ScaleNo, value);//报警触发和恢复
                    }
                    _Abnormal = value;
                }
            }
        }
        /// <summary>
        /// 稳定时间超时
        /// </summary>
        public bool StableTimeOut
        {
            get
            {
                return this._StableTimeOut;
            }
            set
            {
                if (_StableTimeOut != value)
                {
                    // A handler exception skips the field write, so StableTimeOut keeps its old
                    // value and the next identical assignment fires the event again.
                    if (AlarmChange != null)
                    {
                        AlarmChange(SystemEnum.AlarmEnum.StableTimeOut, ScaleNo, value);//报警触发和恢复
                    }
                    _StableTimeOut = value;
                }
            }
        } 
        /// <summary>
        /// 电机过载
        /// </summary>
        public bool MotorOverload
        {
            get
            {
                return this._MotorOverload;
            }
            set
            {
                if (_MotorOverload != value)
                {
                    // Example: MotorOverload is true and false is assigned, so handlers get
                    // (MotorOverload, ScaleNo, false) and then the field clears; a second false
                    // raises nothing.
                    if (AlarmChange != null)
                    {
                        AlarmChange(SystemEnum.AlarmEnum.MotorOverload, ScaleNo, value);//报警触发和恢复
                    }
                    _MotorOverload = value;
                }
            }
        }
        #endregion
    }
}
