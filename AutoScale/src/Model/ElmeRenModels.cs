namespace AutoScale.Model
{
    /// <summary>
    /// 工单下料过程记录(ElmeRen/Melvirix 秤): 一个料仓一次下料(HGroup = 通道-开始时间)的各段量测值, 经 B_Flow 写入
    /// </summary>
    public class WorkOrderElmeRenModel
    {
        public string HGroup { get; set; }
        public string WorkOrderNo { get; set; }
        public int Batch { get; set; }
        public string ChannelNo { get; set; }
        /// <summary>
        /// 段别代码(如 1104 寸动量测值, 1204 是否采用)
        /// </summary>
        public int Speed { get; set; }
        public decimal RealTimeValue { get; set; }
    }

    /// <summary>
    /// 料仓下料参数的历史量测值(每转寸动流量等), 供求平均
    /// </summary>
    public class SpeedElmeRenHistoryModel
    {
        public string ChannelNo { get; set; }
        public int ParameterType { get; set; }
        public int Speed { get; set; }
        public decimal ParameterData { get; set; }
        public bool ValidFlag { get; set; }
    }
}
