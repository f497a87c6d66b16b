/*
 * Shared parameters for StableTimesClass: the caller updates the weight, limits, time and flag,
 * and the timer thread reads them while polling.
 */
namespace PCManualScale
{
    /// <summary>
    /// 稳定时间参数: 调用方按每次读数是否在上下限内设定 StableTimesFlag, 持续 StableTimes 毫秒即为稳定
    /// </summary>
    public class StableTimesModel
    {
        public decimal RealWeight { get; set; }//当前重量
        public decimal WeightLowerLimit { get; set; }//重量下限
        public decimal WeightUpperLimit { get; set; }//重量上限
        public int StableTimes { get; set; }//稳定时间(毫秒)
        public bool StableTimesFlag { get; set; }//条件满足标志(调用方按每次读数设定)
    }
}
