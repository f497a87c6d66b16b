/*
 * Adds the weighing unit name and the work order id to the completion barcode model.
 */
namespace AutoScale.Model
{
    /// <summary>
    /// 在线手工磅(MicroScalePCMS)的装箱状态所用: 称量单元名与工单识别
    /// </summary>
    public partial class WorkOrderCompletionBarcodeModel
    {
        public string srName { get; set; }
        public string WorkOrderId { get; set; }
    }
}
