namespace AutoScale.Model
{
    /// <summary>
    /// 称重类型: 配方称重时, 微量秤把每批的批记录交出(MicroScale.AddWeighingRecord)
    /// </summary>
    public class WeighingTypeModel
    {
        public enum WeighingTyep
        {
            formula,
            manual
        }

        public WeighingTyep WeighingType { get; set; }
    }

    /// <summary>
    /// 标为安全物料的物料; 批记录交出前另存, 取得汇总批号(SummaryBatchIdBLL)
    /// </summary>
    public class SafeMaterialModel
    {
        public string MaterialNo { get; set; }
        public string MaterialName { get; set; }
        public bool IsSafeMaterial { get; set; }
    }

    /// <summary>
    /// 工单状态(表 t_WorkOrder 的 OrderState): 0 新, 1 未完工, 2 计量中, 3 完工
    /// </summary>
    public class WorkOrderStateModel
    {
        public enum State
        {
            newly = 0,
            unfinished = 1,
            metering = 2,
            completed = 3
        }
    }
}
