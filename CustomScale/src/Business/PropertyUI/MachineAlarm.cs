/*
 * Holds fifteen on/off alarm states for one machine and turns each change of state into an
 * AlarmChange event. Every property reports under AlarmEnum.OtherAlarm and names its alarm by the
 * MachineAlarmEnum value of the same name, along with MachineNo and the new flag. A setter that
 * receives the value it already holds does nothing, so callers can write the same state repeatedly
 * and handlers see only transitions. Handlers are invoked before the backing field is updated.
 */
using SystemEnum = CustomScale.Business.Common.SystemManage.SystemEnum;

namespace CustomScale.Business.PropertyUI
{
    public class MachineAlarm
    {
        /// <summary>
        /// Handler signature: AlarmType is always OtherAlarm in this class, MachineAlarmType names
        /// the specific alarm, MachineNo identifies the machine, and AlarmFlag is the newly
        /// assigned state (true when raised, false when cleared).
        /// </summary>
        public delegate void AlarmChangeEventArgs(SystemEnum.AlarmEnum AlarmType,SystemEnum.MachineAlarmEnum MachineAlarmType, int MachineNo,bool AlarmFlag);//会报报警触发和恢复
        /// <summary>
        /// Having no subscribers is allowed; every setter checks for null and then just stores the
        /// value.
        /// </summary>
        public event AlarmChangeEventArgs AlarmChange;

        /// <summary>
        /// Copied into every AlarmChange call. The constructor sets it, but it stays publicly
        /// writable, and a later change alters which machine future events name.
        /// </summary>
        private int _MachineNo;
        /// <summary>
        /// 故障料桶
        /// </summary>
        private bool _FailureBarrel = false;
        /// <summary>
        /// 紧急停车
        /// </summary>
        private bool _EmergencyStop = false;
        /// <summary>
        /// 料桶升降异常
        /// </summary>
        private bool _AbnormalLifting = false;
        /// <summary>
        /// 与PL的通信异常
        /// </summary>
        private bool _PLC_Communication_PLC = false;
        /// <summary>
        /// 电机过载
        /// </summary>
        private bool _MotorOverload = false;
        /// <summary>
        /// 料桶不足
        /// </summary>
        private bool _BarrelInsufficient = false;
        /// <summary>
        /// 料桶排放
        /// </summary>
        private bool _BarrelDischarge = false;
        /// <summary>
        /// 配送地址
        /// </summary>
        private bool _DeliveryLocation = false;
        /// <summary>
        /// 手动模式非法
        /// </summary>
        private bool _ManualIllegal = false;
        /// <summary>
        /// 输送带过载
        /// </summary>
        private bool _ConveyorOverload = false;
        /// <summary>
        /// 滚柱输送机电机过载
        /// </summary>
        private bool _RollerConveyorOverload = false;
        /// <summary>
        /// 异物过滚柱输送机电机过载
        /// </summary>
        private bool _AbnormalRollerConveyorOverload = false;
        /// <summary>
        /// 整机总重超重(多个料仓重量总和阈值)
        /// </summary>
        private bool _TotalWeightOverproof = false;
        /// <summary>
        /// 顶杆气缸故障
        /// </summary>
        private bool _TroubleshootingPushRodCylinder = false;
        /// <summary>
        /// 机台叠桶超时
        /// </summary>
        private bool _StackingTimeout = false;

        /// <summary>
        /// Only stores the number; no alarm starts active and no handler is attached yet.
        /// </summary>
        public MachineAlarm(int MachineNo)
        {
            this.MachineNo = MachineNo;
        }
        public int MachineNo { get => _MachineNo; set => _MachineNo = value; }

        #region 机器报警
        /// <summary>
        /// 故障料桶
        /// </summary>
        public bool FailureBarrel
        {
            get
            {
                return this._FailureBarrel;
            }
            set
            {
                // Example: FailureBarrel is false and true is assigned, so handlers get
                // (OtherAlarm, FailureBarrel, MachineNo, true) and then the field becomes true;
                // assigning true again raises nothing.
                if (_FailureBarrel != value)
                {
                    if (AlarmChange != null)
                    {
                        AlarmChange(SystemEnum.AlarmEnum.OtherAlarm, SystemEnum.MachineAlarmEnum.FailureBarrel, MachineNo, value);//报警触发和恢复
                    }
                    _FailureBarrel = value;
                }
            }
        }
        /// <summary>
        /// 紧急停车
        /// </summary>
        public bool EmergencyStop
        {
            get
            {
                return this._EmergencyStop;
            }
            set
            {
                if (_EmergencyStop != value)
                {
                    // Handlers that read EmergencyStop during the call still see the previous
                    // value, because the field is written after the event returns.
                    if (AlarmChange != null)
                    {
                        AlarmChange(SystemEnum.AlarmEnum.OtherAlarm, SystemEnum.MachineAlarmEnum.EmergencyStop, MachineNo, value);//报警触发和恢复
                    }
                    _EmergencyStop = value;
                }
            }
        }
        /// <summary>
        /// 料桶升降异常
        /// </summary>
        public bool AbnormalLifting
        {
            get
            {
                return this._AbnormalLifting;
            }
            set
            {
                if (_AbnormalLifting != value)
                {
                    // If a handler throws, the exception leaves the setter before the field is
                    // written, so AbnormalLifting keeps its old value and the next identical
                    // assignment raises the event again.
                    if (AlarmChange != null)
                    {
                        AlarmChange(SystemEnum.AlarmEnum.OtherAlarm, SystemEnum.MachineAlarmEnum.AbnormalLifting, MachineNo, value);//报警触发和恢复
                    }
                    _AbnormalLifting = value;
                }
            }
        }
        /// <summary>
        /// 与PL的通信异常
        /// </summary>
        public bool PLC_Communication_PLC
        {
            get
            {
                return this._PLC_Communication_PLC;
            }
            set
            {
                if (_PLC_Communication_PLC != value)
                {
                    // Reports MachineAlarmEnum.PLC_Communication_PLC under the same
                    // transition-only rule, so a flag assigned on every polling cycle produces one
                    // event per transition.
                    if (AlarmChange != null)
                    {
                        AlarmChange(SystemEnum.AlarmEnum.OtherAlarm, SystemEnum.MachineAlarmEnum.PLC_Communication_PLC, MachineNo, value);//报警触发和恢复
                    }
                    _PLC_Communication_PLC = value;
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
                    // This is the machine-level motor flag, reported under OtherAlarm with
                    // MachineAlarmEnum.MotorOverload; ScaleAlarm has its own MotorOverload that
                    // uses a different AlarmEnum value.
                    if (AlarmChange != null)
                    {
                        AlarmChange(SystemEnum.AlarmEnum.OtherAlarm, SystemEnum.MachineAlarmEnum.MotorOverload, MachineNo, value);//报警触发和恢复
                    }
                    _MotorOverload = value;
                }
            }
        }
        /// <summary>
        /// 料桶不足
        /// </summary>
        public bool BarrelInsufficient
        {
            get
            {
                return this._BarrelInsufficient;
            }
            set
            {
                if (_BarrelInsufficient != value)
                {
                    // Raising and clearing use the same event, and subscribers can tell them apart
                    // only by the last argument.
                    if (AlarmChange != null)
                    {
                        AlarmChange(SystemEnum.AlarmEnum.OtherAlarm, SystemEnum.MachineAlarmEnum.BarrelInsufficient, MachineNo, value);//报警触发和恢复
                    }
                    _BarrelInsufficient = value;
                }
            }
        }
        /// <summary>
        /// 料桶排放
        /// </summary>
        public bool BarrelDischarge
        {
            get
            {
                return this._BarrelDischarge;
            }
            set
            {
                if (_BarrelDischarge != value)
                {
                    // Each transition is reported once: true after false raises (OtherAlarm,
                    // BarrelDischarge, MachineNo, true), and the reverse raises the same call with
                    // false.
                    if (AlarmChange != null)
                    {
                        AlarmChange(SystemEnum.AlarmEnum.OtherAlarm, SystemEnum.MachineAlarmEnum.BarrelDischarge, MachineNo, value);//报警触发和恢复
                    }
                    _BarrelDischarge = value;
                }
            }
        }
        /// <summary>
        /// 配送地址
        /// </summary>
        public bool DeliveryLocation
        {
            get
            {
                return this._DeliveryLocation;
            }
            set
            {
                if (_DeliveryLocation != value)
                {
                    // With no subscribers the setter still records the new state, so the property
                    // stays readable even when nothing listens.
                    if (AlarmChange != null)
                    {
                        AlarmChange(SystemEnum.AlarmEnum.OtherAlarm, SystemEnum.MachineAlarmEnum.DeliveryLocation, MachineNo, value);//报警触发和恢复
                    }
                    _DeliveryLocation = value;
                }
            }
        }
        /// <summary>
        /// 手动模式非法
        /// </summary>
        public bool ManualIllegal
        {
            get
            {
                return this._ManualIllegal;
            }
            set
            {
                if (_ManualIllegal != value)
                {
                    // Handlers receive the machine number as it is when the event is raised, not
                    // as it was at construction.
                    if (AlarmChange != null)
                    {
                        AlarmChange(SystemEnum.AlarmEnum.OtherAlarm, SystemEnum.MachineAlarmEnum.ManualIllegal, MachineNo, value);//报警触发和恢复
                    }
                    _ManualIllegal = value;
                }
            }
        }
        /// <summary>
        /// 输送带过载
        /// </summary>
        public bool ConveyorOverload
        {
            get
            {
                return this._ConveyorOverload;
            }
            set
            {
                if (_ConveyorOverload != value)
                {
                    // Reports MachineAlarmEnum.ConveyorOverload. It is a separate flag from the
                    // two roller-conveyor overloads below, and each one raises its own events.
                    if (AlarmChange != null)
                    {
                        AlarmChange(SystemEnum.AlarmEnum.OtherAlarm, SystemEnum.MachineAlarmEnum.ConveyorOverload, MachineNo, value);//报警触发和恢复
                    }
                    _ConveyorOverload = value;
                }
            }
        }
        /// <summary>
        /// 滚柱输送机电机过载
        /// </summary>
        public bool RollerConveyorOverload
        {
            get
            {
                return this._RollerConveyorOverload;
            }
            set
            {
                if (_RollerConveyorOverload != value)
                {
                    // Independent of AbnormalRollerConveyorOverload; setting one never changes or
                    // reports the other.
                    if (AlarmChange != null)
                    {
                        AlarmChange(SystemEnum.AlarmEnum.OtherAlarm, SystemEnum.MachineAlarmEnum.RollerConveyorOverload, MachineNo, value);//报警触发和恢复
                    }
                    _RollerConveyorOverload = value;
                }
            }
        }
        /// <summary>
        /// 异物过滚柱输送机电机过载
        /// </summary>
        public bool AbnormalRollerConveyorOverload
        {
            get
            {
                return this._AbnormalRollerConveyorOverload;
            }
            set
            {
                if (_AbnormalRollerConveyorOverload != value)
                {
                    // Reports MachineAlarmEnum.AbnormalRollerConveyorOverload under OtherAlarm
                    // when the stored state changes.
                    if (AlarmChange != null)
                    {
                        AlarmChange(SystemEnum.AlarmEnum.OtherAlarm, SystemEnum.MachineAlarmEnum.AbnormalRollerConveyorOverload, MachineNo, value);//报警触发和恢复
                    }
                    _AbnormalRollerConveyorOverload = value;
                }
            }
        }
        /// <summary>
        /// 整机总重超重(多个料仓重量总和阈值)
        /// </summary>
        public bool TotalWeightOverproof
        {
            get
            {
                return this._TotalWeightOverproof;
            }
            set
            {
                if (_TotalWeightOverproof != value)
                {
                    // The flag only carries the result. No weight is summed or compared here, so
                    // the code that sets it decides when the threshold is crossed.
                    if (AlarmChange != null)
                    {
                        AlarmChange(SystemEnum.AlarmEnum.OtherAlarm, SystemEnum.MachineAlarmEnum.TotalWeightOverproof, MachineNo, value);//报警触发和恢复
                    }
                    _TotalWeightOverproof = value;
                }
            }
        }
        /// <summary>
        /// 顶杆气缸故障
        /// </summary>
        public bool TroubleshootingPushRodCylinder
        {
            get
            {
                return this._TroubleshootingPushRodCylinder;
            }
            set
            {
                if (_TroubleshootingPushRodCylinder != value)
                {
                    // Same pattern as the other setters: the handler call comes first, then the
                    // field write, and nothing happens when the value is unchanged.
                    if (AlarmChange != null)
                    {
                        AlarmChange(SystemEnum.AlarmEnum.OtherAlarm, SystemEnum.MachineAlarmEnum.TroubleshootingPushRodCylinder, MachineNo, value);//报警触发和恢复
                    }
                    _TroubleshootingPushRodCylinder = value;
                }
            }
        }
        /// <summary>
        /// 机台叠桶超时
        /// </summary>
        public bool StackingTimeout
        {
            get
            {
                return this._StackingTimeout;
            }
            set
            {
                if (_StackingTimeout != value)
                {
                    // As with every flag here, the timeout itself is not measured in this class;
                    // the property only turns a new true or false into one event.
                    if (AlarmChange != null)
                    {
                        AlarmChange(SystemEnum.AlarmEnum.OtherAlarm, SystemEnum.MachineAlarmEnum.StackingTimeout, MachineNo, value);//报警触发和恢复
                    }
                    _StackingTimeout = value;
                }
            } 
        }
        #endregion

    }

}
