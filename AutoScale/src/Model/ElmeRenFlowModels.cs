using System;

namespace AutoScale.Model
{
    /// <summary>
    /// 料仓一次寸动补粉的记录(ElmeRen/Melvirix 秤): 寸动开/关时间, 寸动前后重量与次数, 求得的每次寸动量, 经 B_Flow 写入
    /// </summary>
    public class InchFlowHistoryModel
    {
        public string ChannelNo { get; set; }
        public decimal InchOn { get; set; }
        public decimal InchOff { get; set; }
        public decimal BeforeInching { get; set; }
        public decimal AfterInching { get; set; }
        public decimal InchTimes { get; set; }
        public decimal EachInching { get; set; }
    }

    /// <summary>
    /// 工单称取进度: 一桶完成记一笔(超偏差/校秤报警的桶不计入统计), 按开机时间 CreateTime 起查进度与速度
    /// </summary>
    public class WorkOrderPercentModel
    {
        public string WorkOrderNo { get; set; }
        public int Batch { get; set; }
        public bool IsValid { get; set; }
        public bool IsStatistics { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
