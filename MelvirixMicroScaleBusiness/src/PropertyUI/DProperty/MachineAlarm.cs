/*
 * Keeps one machine's alarm flags in a bool array indexed by the MachineAlarmEnum value, and
 * reports each change through AlarmChange. Every property reads its own slot and writes through
 * Raise. Raise fires the event only when the new value differs from the stored one, and stores it
 * only after the handlers return. All slots start false, so setting a flag to false before it was
 * ever true raises nothing.
 */
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;
using MachineAlarmEnum = Melvirix.MicroScale.Business.Common.SystemManage.SystemEnum.MachineAlarmEnum;

namespace Melvirix.MicroScale.Business.PropertyUI.DProperty
{
    /// <summary>
    /// 机器报警: the alarm flags of one machine (written from AlarmNotify and ASFAB, after 006's
    /// CustomScale.Business.PropertyUI.MachineAlarm, raising the Melvirix enums). A setter raises
    /// AlarmChange only when its flag flips, before the flag is stored; AlarmType is always
    /// OtherAlarm and MachineAlarmType names the alarm.
    /// </summary>
    public class MachineAlarm
    {
        /// <summary>
        /// AlarmType from this class is always OtherAlarm, so subscribers must use MachineAlarmType
        /// to tell the alarms apart; AlarmFlag is the new state.
        /// </summary>
        public delegate void AlarmChangeEventArgs(AlarmEnum AlarmType, MachineAlarmEnum MachineAlarmType, int MachineNo, bool AlarmFlag);//会报报警触发和恢复
        /// <summary>
        /// Handlers run synchronously inside the setter, on whatever thread made the assignment.
        /// </summary>
        public event AlarmChangeEventArgs AlarmChange;

        /// <summary>
        /// One slot per alarm, indexed by the enum's integer value. An enum value below 0 or above
        /// 31 throws IndexOutOfRangeException in both the getter and the setter. Slots that no
        /// property uses stay false.
        /// </summary>
        private readonly bool[] flags = new bool[32];

        public MachineAlarm(int MachineNo)
        {
            this.MachineNo = MachineNo;
        }

        /// <summary>
        /// Read each time an event is raised, so changing it after construction changes the number
        /// sent with later events only.
        /// </summary>
        public int MachineNo { get; set; }

        /// <summary>
        /// 故障料桶
        /// </summary>
        public bool FailureBarrel
        {
            // The getters only read the slot and never raise, so polling a flag has no side
            // effects.
            get { return flags[(int)MachineAlarmEnum.FailureBarrel]; }
            set { Raise(MachineAlarmEnum.FailureBarrel, value); }
        }

        /// <summary>
        /// 紧急停车
        /// </summary>
        public bool EmergencyStop
        {
            get { return flags[(int)MachineAlarmEnum.EmergencyStop]; }
            set { Raise(MachineAlarmEnum.EmergencyStop, value); }
        }

        /// <summary>
        /// 料桶升降异常
        /// </summary>
        public bool AbnormalLifting
        {
            get { return flags[(int)MachineAlarmEnum.AbnormalLifting]; }
            set { Raise(MachineAlarmEnum.AbnormalLifting, value); }
        }

        /// <summary>
        /// 与PLC的通信异常
        /// </summary>
        public bool PLC_Communication_PLC
        {
            get { return flags[(int)MachineAlarmEnum.PLC_Communication_PLC]; }
            set { Raise(MachineAlarmEnum.PLC_Communication_PLC, value); }
        }

        /// <summary>
        /// 电机过载
        /// </summary>
        public bool MotorOverload
        {
            get { return flags[(int)MachineAlarmEnum.MotorOverload]; }
            set { Raise(MachineAlarmEnum.MotorOverload, value); }
        }

        /// <summary>
        /// 料桶不足
        /// </summary>
        public bool BarrelInsufficient
        {
            get { return flags[(int)MachineAlarmEnum.BarrelInsufficient]; }
            set { Raise(MachineAlarmEnum.BarrelInsufficient, value); }
        }

        /// <summary>
        /// 料桶排放
        /// </summary>
        public bool BarrelDischarge
        {
            get { return flags[(int)MachineAlarmEnum.BarrelDischarge]; }
            set { Raise(MachineAlarmEnum.BarrelDischarge, value); }
        }

        /// <summary>
        /// 配送地址
        /// </summary>
        public bool DeliveryLocation
        {
            get { return flags[(int)MachineAlarmEnum.DeliveryLocation]; }
            set { Raise(MachineAlarmEnum.DeliveryLocation, value); }
        }

        /// <summary>
        /// 手动模式非法
        /// </summary>
        public bool ManualIllegal
        {
            get { return flags[(int)MachineAlarmEnum.ManualIllegal]; }
            set { Raise(MachineAlarmEnum.ManualIllegal, value); }
        }

        /// <summary>
        /// 输送带过载
        /// </summary>
        public bool ConveyorOverload
        {
            get { return flags[(int)MachineAlarmEnum.ConveyorOverload]; }
            set { Raise(MachineAlarmEnum.ConveyorOverload, value); }
        }

        /// <summary>
        /// 滚柱输送机电机过载
        /// </summary>
        public bool RollerConveyorOverload
        {
            get { return flags[(int)MachineAlarmEnum.RollerConveyorOverload]; }
            set { Raise(MachineAlarmEnum.RollerConveyorOverload, value); }
        }

        /// <summary>
        /// 异物过滚柱输送机电机过载
        /// </summary>
        public bool AbnormalRollerConveyorOverload
        {
            get { return flags[(int)MachineAlarmEnum.AbnormalRollerConveyorOverload]; }
            set { Raise(MachineAlarmEnum.AbnormalRollerConveyorOverload, value); }
        }

        /// <summary>
        /// 整机总重超重
        /// </summary>
        public bool TotalWeightOverproof
        {
            get { return flags[(int)MachineAlarmEnum.TotalWeightOverproof]; }
            set { Raise(MachineAlarmEnum.TotalWeightOverproof, value); }
        }

        /// <summary>
        /// 顶杆气缸故障
        /// </summary>
        public bool TroubleshootingPushRodCylinder
        {
            get { return flags[(int)MachineAlarmEnum.TroubleshootingPushRodCylinder]; }
            set { Raise(MachineAlarmEnum.TroubleshootingPushRodCylinder, value); }
        }

        /// <summary>
        /// 机台叠桶超时
        /// </summary>
        public bool StackingTimeout
        {
            get { return flags[(int)MachineAlarmEnum.StackingTimeout]; }
            set { Raise(MachineAlarmEnum.StackingTimeout, value); }
        }

        /// <summary>
        /// 出桶报警
        /// </summary>
        public bool Bucketout
        {
            get { return flags[(int)MachineAlarmEnum.Bucketout]; }
            set { Raise(MachineAlarmEnum.Bucketout, value); }
        }

        /// <summary>
        /// Shared by every setter, so each property follows the same change-only rule and
        /// OtherAlarm typing.
        /// </summary>
        private void Raise(MachineAlarmEnum MachineAlarmType, bool value)
        {
            // Repeated writes of the same value are filtered out. For example, setting true, true,
            // false raises two events: first true, then false.
            if (flags[(int)MachineAlarmType] != value)
            {
                if (AlarmChange != null)
                {
                    // The handlers run before the store below. A handler that reads the property
                    // therefore still sees the old value. If a handler throws, the flag is not
                    // stored, so the next write of the same value raises the event again.
                    AlarmChange(AlarmEnum.OtherAlarm, MachineAlarmType, MachineNo, value);//报警触发和恢复
                }
                flags[(int)MachineAlarmType] = value;
            }
        }
    }
}
