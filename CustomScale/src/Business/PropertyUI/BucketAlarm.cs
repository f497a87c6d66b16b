/*
 * Tracks two alarm flags for one bucket and reports each change through the AlarmChange event,
 * tagged with the bucket number and the AlarmEnum kind (TimeOut or MeasuringSurplus). Setters fire
 * only on a real change, and they call handlers before storing the new value.
 */
using SystemEnum = CustomScale.Business.Common.SystemManage.SystemEnum;

namespace CustomScale.Business.PropertyUI
{
    public class BucketAlarm
    {
        public delegate void AlarmChangeEventArgs(SystemEnum.AlarmEnum AlarmType, int BucketNo, bool AlarmFlag);//会报报警触发和恢复
        public event AlarmChangeEventArgs AlarmChange;

        /// <summary>
        /// This number is passed to every AlarmChange call; the constructor sets it, but it stays
        /// writable.
        /// </summary>
        private int _BucketNo;
        //计量超时
        private bool _MeteringTimeout = false;
        //计量超重
        private bool _MeteringOverproof = false;

        public BucketAlarm(int BucketNo)
        {
            this.BucketNo = BucketNo;
        }

        public int BucketNo { get => _BucketNo; set => _BucketNo = value; }

        #region 料仓报警

        //计量超时
        public bool MeteringTimeout
        {
            get
            {
                return this._MeteringTimeout;
            }
            set
            {
                if (_MeteringTimeout != value)
                {
                    // Handlers run while the field still holds the old value, so reading
                    // MeteringTimeout inside a handler returns the previous state; the new state
                    // arrives only as AlarmFlag.
                    if (AlarmChange != null)
                    {
                        AlarmChange(SystemEnum.AlarmEnum.TimeOut, BucketNo, value);//报警触发和恢复
                    }
                    _MeteringTimeout = value;
                }
            }
        }
        //计量超重
        public bool MeteringOverproof
        {
            get
            {
                return this._MeteringOverproof;
            }
            set
            {
                if (_MeteringOverproof != value)
                {
                    if (AlarmChange != null)
                    {
                        AlarmChange(SystemEnum.AlarmEnum.MeasuringSurplus, BucketNo, value);//报警触发和恢复
                    }
                    _MeteringOverproof = value;
                }
            }
        }

        #endregion
    }
}
