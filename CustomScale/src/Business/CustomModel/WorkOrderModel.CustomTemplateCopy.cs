using System.Data;

namespace CustomScale.Business.CustomModel
{
    /// <summary>
    /// The machine's material stock the all-in-one line control (CustomTemplateCopy.GetMaterialStock)
    /// keeps on its current order.
    /// </summary>
    public partial class WorkOrderModel
    {
        /// <summary>
        /// 物料库存(MaterialStock.GetMaterialStockModel: 表0 列 BucketNo, Qty)
        /// </summary>
        public DataSet materialStockModel;
    }
}
