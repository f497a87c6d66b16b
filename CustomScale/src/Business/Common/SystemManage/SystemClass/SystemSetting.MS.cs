namespace CustomScale.Business.Common.SystemManage.SystemClass
{
    /// <summary>
    /// The online manual scale settings the line window with the manual station (AutoMachine_MS) hands to its machine.
    /// </summary>
    public partial class SystemSetting
    {
        /// <summary>在线手工磅类型: 0 无, 1 虚拟手工磅, 2 及以上有在线手工磅 (2 批次完成后称量, 3 批次进线时称量)</summary>
        public int OnLineManualScaleType { get; set; }

        /// <summary>true 时桶外料为 "MT." 溜槽的原料(M秤), 否则为无溜槽的原料</summary>
        public bool MSBucket { get; set; }
    }
}
