/*
 * Holds one real-time reading for a culture tank: work order, batch and channel identifiers,
 * agitator speed, feeding interval, the measured value, a disturbance flag, calibration slope and
 * intercept, and a creation time. Every property reads and writes its own backing field directly,
 * with no validation and no change notification, so values are stored exactly as assigned.
 */
using System;
namespace ElmeRen.MicroScale.Business.PropertyUI.DProperty
{
    public class TankRealTimeValues
    {
        /// <summary>
        /// The parameterless constructor leaves every field at its initializer, so an instance can
        /// be created empty and then filled one property at a time.
        /// </summary>
        public TankRealTimeValues() { }
        /// <summary>
        /// _id has no initializer, so ID is 0 until it is assigned.
        /// </summary>
        private long _id;

        public long ID
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// The string fields start as empty strings rather than null, so HGroup, WorkOrderNo and
        /// ChannelNo read as "" before they are set.
        /// </summary>
        private string _hgroup = "";
        /// <summary>
        /// 细胞系
        /// </summary>
        public string HGroup
        {
            get { return _hgroup; }
            set { _hgroup = value; }
        }
        private string _workorderno = "";
        /// <summary>
        /// 工单号
        /// </summary>
        public string WorkOrderNo
        {
            get { return _workorderno; }
            set { _workorderno = value; }
        }
        private int _batch = 0;
        /// <summary>
        /// 批次
        /// </summary>
        public int Batch
        {
            get { return _batch; }
            set { _batch = value; }
        }
        private string _channelno = "";
        /// <summary>
        /// 台位号
        /// </summary>
        public string ChannelNo
        {
            get { return _channelno; }
            set { _channelno = value; }
        }
        /// <summary>
        /// Speed and Batch are whole numbers, while the measured and calibration values below are
        /// decimals.
        /// </summary>
        private int _speed = 0;
        /// <summary>
        /// 搅拌器转速
        /// </summary>
        public int Speed
        {
            get { return _speed; }
            set { _speed = value; }
        }
        /// <summary>
        /// The decimal type stores base-10 values exactly, so values such as 0.1 are kept without
        /// binary rounding.
        /// </summary>
        private decimal _intervalsecond = 0M;
        /// <summary>
        /// 饲喂间隔时间
        /// </summary>
        public decimal IntervalSecond
        {
            get { return _intervalsecond; }
            set { _intervalsecond = value; }
        }
        private decimal _realtimevalue = 0M;
        /// <summary>
        /// 实时测定值
        /// </summary>
        public decimal RealTimeValue
        {
            get { return _realtimevalue; }
            set { _realtimevalue = value; }
        }
        /// <summary>
        /// Disturb starts false and is only set through the property.
        /// </summary>
        private bool _disturb = false;
        /// <summary>
        /// 培养罐是否被扰动过
        /// </summary>
        public bool Disturb
        {
            get { return _disturb; }
            set { _disturb = value; }
        }
        private decimal _intercept = 0M;
        /// <summary>
        /// 标定截距
        /// </summary>
        public decimal Intercept
        {
            get { return _intercept; }
            set { _intercept = value; }
        }
        private decimal _slope = 0M;
        /// <summary>
        /// 标定斜率
        /// </summary>
        public decimal Slope
        {
            get { return _slope; }
            set { _slope = value; }
        }
        /// <summary>
        /// The initializer runs when the object is constructed, so CreateTime defaults to the local
        /// time of construction, not the time of saving; assign it explicitly to record another
        /// time.
        /// </summary>
        private DateTime _createtime = DateTime.Now;
        /// <summary>
        /// 生成时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return _createtime; }
            set { _createtime = value; }
        }
    }
}
