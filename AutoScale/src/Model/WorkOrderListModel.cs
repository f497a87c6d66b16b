/*
 * One weighing list: its work order, the pick result as one "|"-separated string, the actual total
 * and the fault tolerance.
 */
namespace AutoScale.Model
{
    /// <summary>
    /// 称重单: 拣料结果("A|B|C"), 实际总量与容差
    /// </summary>
    public class WorkOrderListModel
    {
        public string ListNo { get; set; }
        public string WorkOrderNo { get; set; }
        public string PickCommodityResult { get; set; }
        public decimal realTotal { get; set; }
        public decimal FaultToleranceValue { get; set; }
    }
}
