/*
 * Plain property holders passed between the shift, group, material, stock, barcode, scale-check
 * and report screens and the business layer. They hold no logic and check nothing, so every rule
 * about their values lies with the code that fills or reads them.
 */
namespace AutoScale.Model
{
    /// <summary>
    /// 班次
    /// </summary>
    public class ShiftsModel
    {
        public string GUID { get; set; }
        public string ShiftNo { get; set; }
        public string Notes { get; set; }
    }

    /// <summary>
    /// 班次时段
    /// </summary>
    public class ShiftsEntryModel
    {
        public int ID { get; set; }
        public string ShiftGuid { get; set; }
        public string ShiftName { get; set; }
        public string GroupNo { get; set; }
        /// <summary>
        /// "HH:mm"
        /// </summary>
        public string StartTime { get; set; }
        /// <summary>
        /// A plain string; nothing here checks it against the HH:mm form of StartTime.
        /// </summary>
        public string EndTime { get; set; }
        /// <summary>
        /// 自 0 点起的分钟数
        /// </summary>
        public int StartTimeMinutes { get; set; }
        /// <summary>
        /// Counted from midnight like StartTimeMinutes, e.g. 22:30 gives 22 × 60 + 30 = 1350. For a
        /// slot from 22:00 to 06:00, EndTimeMinutes 360 is below StartTimeMinutes 1320, the case
        /// IsMorrow marks. Nothing here keeps these minutes in step with the string times.
        /// </summary>
        public int EndTimeMinutes { get; set; }
        /// <summary>
        /// 结束时间在次日
        /// </summary>
        public bool IsMorrow { get; set; }
    }

    /// <summary>
    /// 班组
    /// </summary>
    public class GroupsModel
    {
        public string GroupNo { get; set; }
        public string Notes { get; set; }
    }

    /// <summary>
    /// 物料
    /// </summary>
    public class PartsModel
    {
        public string PartNo { get; set; }
        public string PartName { get; set; }
        public string PartClass { get; set; }
        public string Units { get; set; }
        public string BarcodeFormat { get; set; }
        /// <summary>
        /// Both unit weights are decimals with no unit fixed by this class.
        /// </summary>
        public decimal UnitBagWeight { get; set; }
        public decimal UnitBarcodeWeight { get; set; }
        /// <summary>
        /// 有效期(天)
        /// </summary>
        public int UsefulLife { get; set; }
        public string Notes { get; set; }
    }

    /// <summary>
    /// 料桶库存调整: AdjustFlag -1 减少, 1 增加
    /// </summary>
    public class BucketStockAdjustmentModel
    {
        public string BucketNo { get; set; }
        public string MaterialNo { get; set; }
        /// <summary>
        /// frm_TankStorageAdd stores grams divided by 1000 here, e.g. 2500 g as 2.5.
        /// </summary>
        public decimal Qty { get; set; }
        /// <summary>
        /// frm_TankStorageAdd always sets 1. Being an int, the field itself accepts values other
        /// than -1 and 1.
        /// </summary>
        public int AdjustFlag { get; set; }
    }

    /// <summary>
    /// 扫描的原料条码
    /// </summary>
    public class MaterialBarcodeModel
    {
        /// <summary>
        /// frm_MaterialBarcode fills this with the trimmed scan, and op1 with the logged-in user
        /// name.
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string op1 { get; set; }
    }

    /// <summary>
    /// 校秤记录
    /// </summary>
    public class ScaleCheckModel
    {
        public string ScaleNo { get; set; }
        /// <summary>
        /// Tolerance, StandardValue and RealValue are strings, so any numeric comparison has to
        /// parse them first.
        /// </summary>
        public string Tolerance { get; set; }
        public string StandardValue { get; set; }
        public string RealValue { get; set; }
        public System.DateTime StartTime { get; set; }
        public System.DateTime EndTime { get; set; }
    }

    /// <summary>
    /// 报表查询条件
    /// </summary>
    public class ReportsModel
    {
        public string WorkOrderNo { get; set; }
        public string FormulaCode { get; set; }
        public int Batch { get; set; }
        /// <summary>
        /// "yyyy-MM-dd HH:mm"
        /// </summary>
        public string DateFrom { get; set; }
        /// <summary>
        /// A string like DateFrom, so no type checks its format.
        /// </summary>
        public string DateTo { get; set; }
    }

    /// <summary>
    /// 工单报表(RDLC)参数
    /// </summary>
    public class RdlcParametersWOModel
    {
        /// <summary>
        /// Every parameter is a string, so numbers and times must be formatted before they are set.
        /// </summary>
        public string WorkOrderNo { get; set; }
        public string WorkOrderDate { get; set; }
        public string FormulaCode { get; set; }
        public string FormulaName { get; set; }
        public string FormulaCreateTime { get; set; }
        public string FormulaWeight { get; set; }
        public string BatchSetValue { get; set; }
        public string BatchCompleted { get; set; }
        public string WOWeightSetValue { get; set; }
        public string WOWeightCompleted { get; set; }
        public string WOBeginTime { get; set; }
        public string WOFinishTime { get; set; }
        public string MachineID { get; set; }
        public string LoginUser { get; set; }
        public string PrintTime { get; set; }
    }

    /// <summary>
    /// 批次报表(RDLC)参数
    /// </summary>
    public class RdlcParametersBatchModel
    {
        /// <summary>
        /// As in the work order parameters, batch number, weights and times are all held as text.
        /// </summary>
        public string WorkOrderNo { get; set; }
        public string FormulaCode { get; set; }
        public string FormulaName { get; set; }
        public string FormulaWeight { get; set; }
        public string Batch { get; set; }
        public string Barcode { get; set; }
        public string ActualWeight { get; set; }
        public string BatchStartTime { get; set; }
        public string BatchFinishTime { get; set; }
        /// <summary>
        /// 批次用时(秒)
        /// </summary>
        public string BatchUseTime { get; set; }
        public string Operator { get; set; }
        public string MachineID { get; set; }
        public string LoginUser { get; set; }
        public string PrintTime { get; set; }
    }
}
