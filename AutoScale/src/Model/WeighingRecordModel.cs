/*
 * Data carried when batches are weighed and labelled. WeighingRecordModel is one weighed line.
 * WorkOrderCompletionBarcodeModel is the label of one finished batch and holds that batch's
 * records in two lists, one from the scales and one from the manual scale; both lists stay null
 * until assigned. The barcode class is partial, so fields declared in its other parts belong to
 * the same class. No member has logic, and every value is whatever the filling code assigns.
 */
using System;
using System.Collections.Generic;

namespace AutoScale.Model
{
    /// <summary>
    /// 一笔称量记录(一通道一原料一批次)
    /// </summary>
    public class WeighingRecordModel
    {
        public string WorkOrderNo { get; set; }
        public int Batch { get; set; }
        public string ChannelNo { get; set; }
        /// <summary>
        /// 通道排序(投料顺序)
        /// </summary>
        public int ChannelNo_Sort { get; set; }
        public string BucketNo { get; set; }
        public string MaterialNo { get; set; }
        public string MaterialName { get; set; }
        public decimal SetValue { get; set; }
        /// <summary>
        /// SetValue is the target and WeighingValue the measured amount; IsError is stored as given
        /// and is not computed here from their difference.
        /// </summary>
        public decimal WeighingValue { get; set; }
        /// <summary>
        /// 0 正常, 1 超差, 2 关键超差
        /// </summary>
        public int IsError { get; set; }
        /// <summary>
        /// 条码上的异常标记: 0 正常, 1 超差, 2 关键超差
        /// </summary>
        public int PrintError { get; set; }
        public string BarcodeNo { get; set; }
        public string KeeperNo { get; set; }
        public string StationNo { get; set; }
        public string ScaleStationNo { get; set; }
        public string RawMaterialNumber { get; set; }
        public string RawMaterialName { get; set; }
        public int RawMeterialSortNo { get; set; }
        public decimal CommandValue { get; set; }
        public decimal DeviationValue { get; set; }
        public decimal DeviationRange { get; set; }
        public decimal RecipeRatio { get; set; }
        public decimal SpareDecimal { get; set; }
        public int WeighingState { get; set; }
        /// <summary>
        /// The DateTime fields are not nullable, so one that is never set reads as
        /// DateTime.MinValue, not as empty.
        /// </summary>
        public DateTime CreateDateTime { get; set; }
        public DateTime WorkOrderStartTime { get; set; }
        public DateTime WorkOrderEndTime { get; set; }
        public DateTime BatchStartTime { get; set; }
        public DateTime BatchEndTime { get; set; }

        // 实时称量记录(CustomScale 模板): 配料批次, 标签与各阶段时间
        public string FormulaNo { get; set; }
        /// <summary>
        /// CurrentBatch sits next to Batch; the two are separate fields, and nothing here keeps
        /// them equal.
        /// </summary>
        public int CurrentBatch { get; set; }
        public int BatchOut { get; set; }
        public string UnitNo { get; set; }
        public string MarkCode { get; set; }
        public int MarkCodeNullity { get; set; }
        public int SerialNumber { get; set; }
        public string TypeSignCode { get; set; }
        public int BarcodeType { get; set; }
        public int BarcodeTypeOperate { get; set; }
        public string ModifiedManualBarcode { get; set; }
        /// <summary>
        /// Gross and Net are stored as given; nothing here derives one from the other or from
        /// WeighingValue.
        /// </summary>
        public decimal Gross { get; set; }
        public decimal Net { get; set; }
        /// <summary>
        /// The Is... flags are ints rather than bools and hold whatever number is assigned.
        /// </summary>
        public int IsManualBarcode { get; set; }
        public int IsManualWeigh { get; set; }
        public int IsManualOperate { get; set; }
        public int IsArtificialCancel { get; set; }
        public DateTime WeighingTime { get; set; }
        public DateTime BatchCompleteTime { get; set; }
        public DateTime ArtificialTime { get; set; }
        public DateTime AddMaterialTime { get; set; }
        public DateTime PickMaterialTime { get; set; }
        public DateTime AddMaterialOKTime { get; set; }
        public DateTime ManualOperateTime { get; set; }
        public DateTime SmallMaterialTime { get; set; }
        public DateTime ArtificialCancelTime { get; set; }
    }

    /// <summary>
    /// 批次完成条码: 条码内容与本批次的称量记录
    /// </summary>
    public partial class WorkOrderCompletionBarcodeModel
    {
        public string WorkOrderNo { get; set; }
        public string ProductNo { get; set; }
        public int Batch { get; set; }
        public int CurrentBatch { get; set; }
        /// <summary>
        /// Batch, CurrentBatch and FinishBatch are independent counters, and isComplete is set
        /// separately rather than derived from them.
        /// </summary>
        public int FinishBatch { get; set; }
        public string Barcode { get; set; }
        public string BarcodeNo { get; set; }
        /// <summary>
        /// 0 正常, 1 超差
        /// </summary>
        public int AlarmType { get; set; }
        /// <summary>
        /// 超差的通道, 如 "[3,5]"
        /// </summary>
        public string AlarmStation { get; set; }
        public string OperatorID { get; set; }
        public string KeeperNo { get; set; }
        /// <summary>
        /// 工单最后一批
        /// </summary>
        public bool isComplete { get; set; }
        public DateTime MixtureTime { get; set; }
        public DateTime BatchStartTime { get; set; }
        public DateTime WorkOrderStartTime { get; set; }
        /// <summary>
        /// 标签流水号与标签码(CustomScale 模板)
        /// </summary>
        public int SerialNumber { get; set; }
        public string MarkCode { get; set; }
        /// <summary>
        /// 秤的称量记录
        /// </summary>
        public List<WeighingRecordModel> listWeighingRecordModels { get; set; }
        /// <summary>
        /// 手工磅(外称)的称量记录
        /// </summary>
        public List<WeighingRecordModel> listOutsideWeighingRecordModels { get; set; }
        /// <summary>
        /// 产品机型与汇总批号(安全物料另存时取得)
        /// </summary>
        public string ProductModelNo { get; set; }
        public string BatchNo { get; set; }
        /// <summary>
        /// 料箱号, 作业单号, 称重单号(单闸门机台)
        /// </summary>
        public string boxNumber { get; set; }
        /// <summary>
        /// WorkTaskNo and workOrderListNo join boxNumber as identifiers for the single-gate
        /// machine; they are plain text with no format check.
        /// </summary>
        public string WorkTaskNo { get; set; }
        public string workOrderListNo { get; set; }
    }
}
