/*
 * Holds the machine-wide live status as flags and figures. Each value sits in a private field
 * behind a property whose setter passes the field, the new value and the property's own name to
 * the inherited Change method. The manual-mode window binds MachineStateGrid to one instance.
 * TanksNotify reads Auto from the instance it was given to decide whether a tank that starts
 * measuring also needs a vibrate request.
 */
using System;

namespace ElmeRen.MicroScale.Business.PropertyUI.DProperty
{
    /// <summary>
    /// 机台实时状态
    /// </summary>
    public class MachineNotify : DNotify
    {
        /// <summary>
        /// TanksNotify reads this flag when a tank's measuring flag turns on, and raises its
        /// vibrate request only while this is true.
        /// </summary>
        private bool _Auto;
        /// <summary>
        /// 自动
        /// </summary>
        public bool Auto { get { return _Auto; } set { Change(ref _Auto, value, "Auto"); } }

        private bool _Manual;
        /// <summary>
        /// 手动
        /// </summary>
        public bool Manual { get { return _Manual; } set { Change(ref _Manual, value, "Manual"); } }

        private bool _Pause;
        /// <summary>
        /// 暂停
        /// </summary>
        public bool Pause { get { return _Pause; } set { Change(ref _Pause, value, "Pause"); } }

        private bool _Ready;
        /// <summary>
        /// 准备好
        /// </summary>
        public bool Ready { get { return _Ready; } set { Change(ref _Ready, value, "Ready"); } }

        private bool _Measurement;
        /// <summary>
        /// 计量中
        /// </summary>
        public bool Measurement { get { return _Measurement; } set { Change(ref _Measurement, value, "Measurement"); } }

        private bool _ManualMeasurement;
        /// <summary>
        /// 手动计量中
        /// </summary>
        public bool ManualMeasurement { get { return _ManualMeasurement; } set { Change(ref _ManualMeasurement, value, "ManualMeasurement"); } }

        private bool _PLCError;
        /// <summary>
        /// PLC通讯异常
        /// </summary>
        public bool PLCError { get { return _PLCError; } set { Change(ref _PLCError, value, "PLCError"); } }

        private bool _PCError;
        /// <summary>
        /// PC通讯异常
        /// </summary>
        public bool PCError { get { return _PCError; } set { Change(ref _PCError, value, "PCError"); } }

        private bool _PlatformUp;
        /// <summary>
        /// 平台上升到位
        /// </summary>
        public bool PlatformUp { get { return _PlatformUp; } set { Change(ref _PlatformUp, value, "PlatformUp"); } }

        private bool _PlatformDn;
        /// <summary>
        /// 平台下降到位
        /// </summary>
        public bool PlatformDn { get { return _PlatformDn; } set { Change(ref _PlatformDn, value, "PlatformDn"); } }

        private bool _ConveyorJogLight;
        /// <summary>
        /// 输送链点动灯
        /// </summary>
        public bool ConveyorJogLight { get { return _ConveyorJogLight; } set { Change(ref _ConveyorJogLight, value, "ConveyorJogLight"); } }

        private bool _UNBlockCylinder;
        /// <summary>
        /// 挡桶气缸松开
        /// </summary>
        public bool UNBlockCylinder { get { return _UNBlockCylinder; } set { Change(ref _UNBlockCylinder, value, "UNBlockCylinder"); } }

        /// <summary>
        /// Starts true, while every other flag here starts false, so the run button counts as
        /// usable before any status has been written.
        /// </summary>
        private bool _rEnable = true;
        /// <summary>
        /// 运行按钮可用
        /// </summary>
        public bool rEnable { get { return _rEnable; } set { Change(ref _rEnable, value, "rEnable"); } }

        private decimal _MachineSpeed;
        /// <summary>
        /// 平均每批秒数
        /// </summary>
        public decimal MachineSpeed { get { return _MachineSpeed; } set { Change(ref _MachineSpeed, value, "MachineSpeed"); } }

        /// <summary>
        /// Meant to lie in 0 to 1, but the setter does not clamp it, so a caller must scale a
        /// percentage first, e.g. 45% stored as 0.45.
        /// </summary>
        private decimal _WorkOrderPercent;
        /// <summary>
        /// 工单完成比例(0~1)
        /// </summary>
        public decimal WorkOrderPercent { get { return _WorkOrderPercent; } set { Change(ref _WorkOrderPercent, value, "WorkOrderPercent"); } }

        /// <summary>
        /// Seeded with the local time at which the object is created, so it holds a value before
        /// any run start is written.
        /// </summary>
        private DateTime _RunningTime = DateTime.Now;
        /// <summary>
        /// 本次运行开始时间
        /// </summary>
        public DateTime RunningTime { get { return _RunningTime; } set { Change(ref _RunningTime, value, "RunningTime"); } }
    }
}
