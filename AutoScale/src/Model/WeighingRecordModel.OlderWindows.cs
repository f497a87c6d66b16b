/*
 * Adds the single material's number and name to the completion barcode model.
 */
namespace AutoScale.Model
{
    /// <summary>
    /// 批次完成条码: 单一原料的秤站(ManualAutoScale)在标签上印的原料
    /// </summary>
    public partial class WorkOrderCompletionBarcodeModel
    {
        public string MaterialNo { get; set; }
        public string MaterialName { get; set; }
    }
}
