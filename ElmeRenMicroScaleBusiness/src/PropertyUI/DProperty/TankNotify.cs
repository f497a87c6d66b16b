/*
 * Live mirror of one bucket channel: its identity, material and work order, status flags, motor
 * figures, per-stage speed, angle, time and inertia settings, and the recipe's manual inching
 * values. Every setter routes through Change from DNotify with the property's own name.
 * MeasuringFlag is the one setter with side effects: when Change reports a change, it stamps
 * RunStartTime on the rising edge and raises MeasuringFlagChange with the flag, the bucket number
 * and the tank itself. TanksNotify subscribes to that event for all its tanks. DataClear resets
 * only the manual inching times.
 */
using System;

namespace ElmeRen.MicroScale.Business.PropertyUI.DProperty
{
    /// <summary>
    /// 一个料桶(通道)的实时映射
    /// </summary>
    public partial class TankNotify : DNotify
    {
        /// <summary>
        /// 计量旗标改变(旗标,桶号,本桶)
        /// </summary>
        public event Action<bool, int, TankNotify> MeasuringFlagChange;

        /// <summary>
        /// Writes the fields directly, bypassing Change, so construction makes no Change calls.
        /// ChannelNo is derived only here, so a later BucketNo assignment leaves ChannelNo as it
        /// was.
        /// </summary>
        public TankNotify(int bucketNo)
        {
            _BucketNo = bucketNo;
            // The 00 format pads to two digits: bucket 7 gives NO.07 and 48 gives NO.48, while 100
            // would print all three digits as NO.100.
            _ChannelNo = string.Format("NO.{0:00}", bucketNo);
        }

        /// <summary>通道号(NO.xx)</summary>
        private string _ChannelNo = "";
        public string ChannelNo { get { return _ChannelNo; } set { Change(ref _ChannelNo, value, "ChannelNo"); } }

        /// <summary>桶号</summary>
        private int _BucketNo;
        /// <summary>
        /// Read at the moment MeasuringFlagChange is raised, so handlers see the current value, not
        /// the one given to the constructor.
        /// </summary>
        public int BucketNo { get { return _BucketNo; } set { Change(ref _BucketNo, value, "BucketNo"); } }

        /// <summary>原料编号</summary>
        private string _MaterialNo = "";
        public string MaterialNo { get { return _MaterialNo; } set { Change(ref _MaterialNo, value, "MaterialNo"); } }

        /// <summary>库存量(显示文字)</summary>
        private string _BucketNoStock = "";
        /// <summary>
        /// Held as display text, so nothing in this class compares or totals it.
        /// </summary>
        public string BucketNoStock { get { return _BucketNoStock; } set { Change(ref _BucketNoStock, value, "BucketNoStock"); } }

        /// <summary>当前计量工单</summary>
        private string _WorkOrderNO = "";
        public string WorkOrderNO { get { return _WorkOrderNO; } set { Change(ref _WorkOrderNO, value, "WorkOrderNO"); } }

        /// <summary>当前计量批次</summary>
        private int _Batch;
        public int Batch { get { return _Batch; } set { Change(ref _Batch, value, "Batch"); } }

        /// <summary>桶解锁(扫码放行)</summary>
        private bool _BucketNoLock;
        public bool BucketNoLock { get { return _BucketNoLock; } set { Change(ref _BucketNoLock, value, "BucketNoLock"); } }

        /// <summary>低于低液位</summary>
        private bool _LowLevel;
        public bool LowLevel { get { return _LowLevel; } set { Change(ref _LowLevel, value, "LowLevel"); } }

        /// <summary>桶类型</summary>
        private bool _BucketType;
        public bool BucketType { get { return _BucketType; } set { Change(ref _BucketType, value, "BucketType"); } }

        /// <summary>智能模式</summary>
        private bool _IntelligentFlag;
        public bool IntelligentFlag { get { return _IntelligentFlag; } set { Change(ref _IntelligentFlag, value, "IntelligentFlag"); } }

        /// <summary>计量超差</summary>
        private bool _MeteringOverproof;
        public bool MeteringOverproof { get { return _MeteringOverproof; } set { Change(ref _MeteringOverproof, value, "MeteringOverproof"); } }

        /// <summary>实时速度</summary>
        private int _Speed;
        public int Speed { get { return _Speed; } set { Change(ref _Speed, value, "Speed"); } }

        /// <summary>大电机转速</summary>
        private int _BigMotorRPM;
        /// <summary>
        /// The motor figures are whole numbers held as int, while the stage speeds, angles, times
        /// and inertias below are decimal, so mapping a fractional source value onto these needs a
        /// rounding choice by the caller.
        /// </summary>
        public int BigMotorRPM { get { return _BigMotorRPM; } set { Change(ref _BigMotorRPM, value, "BigMotorRPM"); } }

        /// <summary>大电机高频</summary>
        private int _BigMotorHighFreouency;
        public int BigMotorHighFreouency { get { return _BigMotorHighFreouency; } set { Change(ref _BigMotorHighFreouency, value, "BigMotorHighFreouency"); } }

        /// <summary>大电机低频</summary>
        private int _BigMotorLowFreouency;
        public int BigMotorLowFreouency { get { return _BigMotorLowFreouency; } set { Change(ref _BigMotorLowFreouency, value, "BigMotorLowFreouency"); } }

        /// <summary>大电机减速比</summary>
        private int _BigMotorReductionRatio;
        public int BigMotorReductionRatio { get { return _BigMotorReductionRatio; } set { Change(ref _BigMotorReductionRatio, value, "BigMotorReductionRatio"); } }

        /// <summary>小电机转速</summary>
        private int _SmallMotorRPM;
        public int SmallMotorRPM { get { return _SmallMotorRPM; } set { Change(ref _SmallMotorRPM, value, "SmallMotorRPM"); } }

        /// <summary>小电机频率</summary>
        private int _SmallMotorFreouency;
        public int SmallMotorFreouency { get { return _SmallMotorFreouency; } set { Change(ref _SmallMotorFreouency, value, "SmallMotorFreouency"); } }

        /// <summary>小电机减速比</summary>
        private int _SmallMotorReductionRatio;
        public int SmallMotorReductionRatio { get { return _SmallMotorReductionRatio; } set { Change(ref _SmallMotorReductionRatio, value, "SmallMotorReductionRatio"); } }

        /// <summary>大电机角度</summary>
        private decimal _BigMotorAngle;
        public decimal BigMotorAngle { get { return _BigMotorAngle; } set { Change(ref _BigMotorAngle, value, "BigMotorAngle"); } }

        /// <summary>一段速</summary>
        private decimal _FirstSpeed;
        /// <summary>
        /// The three stages and inching each have a speed and an inertia. Only stages two, three
        /// and inching have a time, and only stages one to three have an angle.
        /// </summary>
        public decimal FirstSpeed { get { return _FirstSpeed; } set { Change(ref _FirstSpeed, value, "FirstSpeed"); } }

        /// <summary>二段速</summary>
        private decimal _SecondSpeed;
        public decimal SecondSpeed { get { return _SecondSpeed; } set { Change(ref _SecondSpeed, value, "SecondSpeed"); } }

        /// <summary>三段速</summary>
        private decimal _ThirdSpeed;
        public decimal ThirdSpeed { get { return _ThirdSpeed; } set { Change(ref _ThirdSpeed, value, "ThirdSpeed"); } }

        /// <summary>寸动速度</summary>
        private decimal _InchingSpeed;
        public decimal InchingSpeed { get { return _InchingSpeed; } set { Change(ref _InchingSpeed, value, "InchingSpeed"); } }

        /// <summary>上次寸动流量</summary>
        private decimal _PrevInchingSpeed;
        /// <summary>
        /// Nothing in this class copies InchingSpeed into it, so whoever updates the inching speed
        /// must store the earlier value here in a separate assignment.
        /// </summary>
        public decimal PrevInchingSpeed { get { return _PrevInchingSpeed; } set { Change(ref _PrevInchingSpeed, value, "PrevInchingSpeed"); } }

        /// <summary>一段角度</summary>
        private decimal _FirstAngle;
        /// <summary>
        /// The TanksNotify constructor that takes an InertiaSetting gives every tank the same three
        /// angles; per-tank values are expected to overwrite them later.
        /// </summary>
        public decimal FirstAngle { get { return _FirstAngle; } set { Change(ref _FirstAngle, value, "FirstAngle"); } }

        /// <summary>二段角度</summary>
        private decimal _SecondAngle;
        public decimal SecondAngle { get { return _SecondAngle; } set { Change(ref _SecondAngle, value, "SecondAngle"); } }

        /// <summary>三段角度</summary>
        private decimal _ThirdAngle;
        public decimal ThirdAngle { get { return _ThirdAngle; } set { Change(ref _ThirdAngle, value, "ThirdAngle"); } }

        /// <summary>二段时间</summary>
        private decimal _SecondTime;
        public decimal SecondTime { get { return _SecondTime; } set { Change(ref _SecondTime, value, "SecondTime"); } }

        /// <summary>三段时间</summary>
        private decimal _ThirdTime;
        public decimal ThirdTime { get { return _ThirdTime; } set { Change(ref _ThirdTime, value, "ThirdTime"); } }

        /// <summary>寸动时间</summary>
        private decimal _InchingTime;
        public decimal InchingTime { get { return _InchingTime; } set { Change(ref _InchingTime, value, "InchingTime"); } }

        /// <summary>一段惯量</summary>
        private decimal _FirstInertia;
        /// <summary>
        /// Speed1Inertia to Speed3Inertia read these three live. They have no field or setter, so
        /// their names never reach Change, and they always equal the current stage inertias.
        /// </summary>
        public decimal FirstInertia { get { return _FirstInertia; } set { Change(ref _FirstInertia, value, "FirstInertia"); } }

        /// <summary>二段惯量</summary>
        private decimal _SecondInertia;
        public decimal SecondInertia { get { return _SecondInertia; } set { Change(ref _SecondInertia, value, "SecondInertia"); } }

        /// <summary>三段惯量</summary>
        private decimal _ThirdInertia;
        public decimal ThirdInertia { get { return _ThirdInertia; } set { Change(ref _ThirdInertia, value, "ThirdInertia"); } }

        /// <summary>寸动惯量</summary>
        private decimal _InchingInertia;
        public decimal InchingInertia { get { return _InchingInertia; } set { Change(ref _InchingInertia, value, "InchingInertia"); } }

        /// <summary>一段落差(即一段惯量)</summary>
        public decimal Speed1Inertia { get { return FirstInertia; } }

        /// <summary>二段落差(即二段惯量)</summary>
        public decimal Speed2Inertia { get { return SecondInertia; } }

        /// <summary>三段落差(即三段惯量)</summary>
        public decimal Speed3Inertia { get { return ThirdInertia; } }

        /// <summary>固定寸动速度有效(Inertia.ini)</summary>
        private bool _UWInch;
        /// <summary>
        /// Only stores the flag; this class does not substitute UInchFixSpeed for InchingSpeed on
        /// its own.
        /// </summary>
        public bool UWInch { get { return _UWInch; } set { Change(ref _UWInch, value, "UWInch"); } }

        /// <summary>固定寸动速度</summary>
        private decimal _UInchFixSpeed;
        public decimal UInchFixSpeed { get { return _UInchFixSpeed; } set { Change(ref _UInchFixSpeed, value, "UInchFixSpeed"); } }

        /// <summary>配方二段量</summary>
        private decimal _Speed2;
        /// <summary>
        /// Speed2, Speed3, Inch, Drop and Tolerance share names with the FormulaDetailModel values
        /// the manual window edits, but no code here copies between the two.
        /// </summary>
        public decimal Speed2 { get { return _Speed2; } set { Change(ref _Speed2, value, "Speed2"); } }

        /// <summary>配方三段量</summary>
        private decimal _Speed3;
        public decimal Speed3 { get { return _Speed3; } set { Change(ref _Speed3, value, "Speed3"); } }

        /// <summary>配方寸动量</summary>
        private decimal _Inch;
        public decimal Inch { get { return _Inch; } set { Change(ref _Inch, value, "Inch"); } }

        /// <summary>落差</summary>
        private decimal _Drop;
        public decimal Drop { get { return _Drop; } set { Change(ref _Drop, value, "Drop"); } }

        /// <summary>公差</summary>
        private decimal _Tolerance;
        public decimal Tolerance { get { return _Tolerance; } set { Change(ref _Tolerance, value, "Tolerance"); } }

        /// <summary>寸动开时间</summary>
        private decimal _InchOn;
        /// <summary>
        /// InchOn and InchOff are the only two values DataClear resets to zero.
        /// </summary>
        public decimal InchOn { get { return _InchOn; } set { Change(ref _InchOn, value, "InchOn"); } }

        /// <summary>寸动关时间</summary>
        private decimal _InchOff;
        public decimal InchOff { get { return _InchOff; } set { Change(ref _InchOff, value, "InchOff"); } }

        /// <summary>二段有效</summary>
        private bool _Speed2M;
        /// <summary>
        /// Speed2M, Speed3M and InchM are plain flags; nothing here disables the matching stage
        /// values when they are false.
        /// </summary>
        public bool Speed2M { get { return _Speed2M; } set { Change(ref _Speed2M, value, "Speed2M"); } }

        /// <summary>三段有效</summary>
        private bool _Speed3M;
        public bool Speed3M { get { return _Speed3M; } set { Change(ref _Speed3M, value, "Speed3M"); } }

        /// <summary>寸动模式</summary>
        private bool _InchM;
        public bool InchM { get { return _InchM; } set { Change(ref _InchM, value, "InchM"); } }

        /// <summary>
        /// Starts at creation time, so it is never the default DateTime. With no public setter,
        /// only the MeasuringFlag setter moves it, and it writes the field directly, so no Change
        /// call names RunStartTime.
        /// </summary>
        private DateTime _RunStartTime = DateTime.Now;
        /// <summary>
        /// 本次计量开始时间(计量旗标ON时记下)
        /// </summary>
        public DateTime RunStartTime { get { return _RunStartTime; } }

        private bool _MeasuringFlag;
        /// <summary>
        /// 计量中旗标;ON时记下开始时间,改变时通知所属TanksNotify
        /// </summary>
        public bool MeasuringFlag
        {
            get { return _MeasuringFlag; }
            set
            {
                // Both the timestamp and the event sit behind Change's return value, so any
                // assignment for which Change returns false does neither.
                if (Change(ref _MeasuringFlag, value, "MeasuringFlag"))
                {
                    // Only the rising edge stamps the time. Turning the flag off leaves
                    // RunStartTime at the start of the last measurement, so the elapsed time can
                    // still be read after it ends.
                    if (value)
                    {
                        _RunStartTime = DateTime.Now;
                    }
                    // TanksNotify subscribes each tank it creates, so those tanks always have a
                    // handler; a TankNotify built elsewhere may have none.
                    if (MeasuringFlagChange != null)
                    {
                        // Sends the tank itself as well as its number, so one handler can serve
                        // every tank.
                        MeasuringFlagChange(value, BucketNo, this);
                    }
                }
            }
        }

        /// <summary>
        /// 手动寸动数据写出后清除
        /// </summary>
        public void DataClear()
        {
            // Goes through the properties, so each zeroing runs Change like any other assignment;
            // all other manual values are kept.
            InchOn = 0;
            InchOff = 0;
        }
    }
}
