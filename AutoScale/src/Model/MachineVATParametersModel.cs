/*
 * Holds per-channel machine settings: the feed parameters that frm_MachineVATParameters builds
 * from a grid row and relays through SaveParams, a channel's default weighing parameters, and an
 * IO setting with its update time.
 */
namespace AutoScale.Model
{
    /// <summary>
    /// 料仓下料(变频/角度)参数, 一通道一笔
    /// </summary>
    public class MachineVATParametersModel
    {
        public string Corp { get; set; }
        public int MachineID { get; set; }
        public int MachineCode { get; set; }
        public string ChannelNo { get; set; }
        /// <summary>
        /// 料仓类型(ccTank.BucketType)
        /// </summary>
        public bool buckeType { get; set; }
        /// <summary>
        /// Motor figures are whole numbers, while the speeds, angles, times and inertias below are
        /// decimals.
        /// </summary>
        public int BigMotorRPM { get; set; }
        public int BigMotorHighFreouency { get; set; }
        public int BigMotorLowFreouency { get; set; }
        public int BigMotorReductionRatio { get; set; }
        public decimal BigMotorAngle { get; set; }
        public int SmallMotorRPM { get; set; }
        public int SmallMotorFreouency { get; set; }
        public int SmallMotorReductionRatio { get; set; }
        /// <summary>
        /// The speed, angle, time and inertia groups line up by stage. There is no InchingAngle and
        /// no FirstTime.
        /// </summary>
        public decimal FirstSpeed { get; set; }
        public decimal SecondSpeed { get; set; }
        public decimal ThirdSpeed { get; set; }
        public decimal InchingSpeed { get; set; }
        public decimal FirstAngle { get; set; }
        public decimal SecondAngle { get; set; }
        public decimal ThirdAngle { get; set; }
        public decimal SecondTime { get; set; }
        public decimal ThirdTime { get; set; }
        public decimal InchingTime { get; set; }
        public decimal FirstInertia { get; set; }
        public decimal SecondInertia { get; set; }
        public decimal ThirdInertia { get; set; }
        public decimal InchingInertia { get; set; }
        /// <summary>
        /// 寸动用固定速度(Inertia.ini [Manual])
        /// </summary>
        public bool UWInch { get; set; }
        /// <summary>
        /// Read together with UWInch above.
        /// </summary>
        public decimal InchFixSpeed { get; set; }
    }

    /// <summary>
    /// 机台参数(一通道的默认下料参数)
    /// </summary>
    public class MachineParametersModel
    {
        /// <summary>
        /// Shares Speed2, Speed3, Inching, DropDiff and Tolerance with FormulaEntryParamModel but
        /// has no Speed1.
        /// </summary>
        public int id { get; set; }
        public decimal Speed2 { get; set; }
        public decimal Speed3 { get; set; }
        public decimal Inching { get; set; }
        public decimal DropDiff { get; set; }
        public decimal Tolerance { get; set; }
    }

    /// <summary>
    /// IO 设定
    /// </summary>
    public class IOConfigModel
    {
        public int id { get; set; }
        /// <summary>
        /// An on/off value, with UpdateTime recording when it was set.
        /// </summary>
        public bool IOValue { get; set; }
        public System.DateTime UpdateTime { get; set; }
    }
}
